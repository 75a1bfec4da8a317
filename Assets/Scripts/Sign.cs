/*
 * Shows a sign message when the player is within dist of looker and the player model's rotation is
 * within minangle degrees of looker's. It sets the dialogue text, the speaker name and the
 * speaker, and holds M.bgtimer at 5.
 */
using UnityEngine;

[System.Serializable]
public class Sign : MonoBehaviour {
	public Transform looker;
	public float minangle;
	public float dist;
	public string title;
	public string signtext;
	float angledist;
	public Sign() {
	minangle=60;
	dist=2;
	title="Sign";
	signtext="Hey Hey this is Mr. Sign!";
	angledist=360;
	}
	
	public void Start () {
	
	}
	
	public void Update () {
    if (Vector3.Distance(M.player.position, looker.position)<=dist) {
    	angledist=Quaternion.Angle(M.mod.rotation, looker.rotation);
    	if (angledist<=minangle && M.bgtimer<=5) {
    		M.dtext=signtext;
    		M.speakername=title;
    		M.speaker=this.transform;
    		M.bgtimer=5;
    	}
    }
	}
	
	public void Main () {
	}
	}
