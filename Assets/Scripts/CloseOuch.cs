/*
 * Unless M.pause is 2 or more, sets M.ouch when the player or M.fatty comes close to this object.
 */
using UnityEngine;




[System.Serializable]
public class CloseOuch : MonoBehaviour
{
	public float dist = 1;
	
	public void Start () {
	
	}
		
	public void LateUpdate () {
		if (M.pause >= 2) return;
		if (Vector3.Distance(M.player.position,new Vector3(transform.position.x,transform.position.y-.6f,transform.position.z)) < dist) M.ouch = 1;
		if (Vector3.Distance(M.fatty.position,transform.position) < (dist*1.2f)) M.ouch = 1;
		

	}
}
