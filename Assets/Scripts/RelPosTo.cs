/*
 * Keeps the object at the offset from par it had at Start, following par's position but not its
 * rotation.
 */
using UnityEngine;

[System.Serializable]
public class RelPosTo : MonoBehaviour
{
	public Transform par;
	Vector3 relpos;
	public virtual void Start()
	{
		relpos = transform.position - par.position;
	}
	
	public virtual void Update()
	{
		transform.position = par.position + relpos;
	}
}
