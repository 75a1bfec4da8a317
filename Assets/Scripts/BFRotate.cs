/*
 * Rocks the object between its start rotation plus and minus deltarot, easing in from rest after
 * each reversal, and holds still while M.pause is 2 or more.
 */
using UnityEngine;

[System.Serializable]
public class BFRotate : MonoBehaviour
{
	public Vector3 deltarot;
	public float speedup = 1;
	public float swingstart = 0.5f;
	Quaternion rot1;
	Quaternion rot2;
	public Quaternion destrot;
	int flag;
	float spd;
	public virtual void Start()
	{
		// The net rotation is zero. rot1 is sampled at +deltarot and rot2 at -deltarot, and the
		// object ends back where it started.
		transform.Rotate(deltarot);
		rot1 = transform.rotation;
		transform.Rotate(deltarot * (-1));
		transform.Rotate(deltarot * (-1));
		rot2 = transform.rotation;
		transform.Rotate(deltarot);
		destrot = rot1;
	}
	
	public virtual void Update()
	{
		if(M.pause>=2) return;
		float diff = 0;
		float diffy = Mathf.DeltaAngle(destrot.eulerAngles.y,transform.eulerAngles.y);
		if(diffy<0)
			diffy = diffy * -1;
		float diffx = Mathf.DeltaAngle(destrot.eulerAngles.x,transform.eulerAngles.x);
		if(diffx<0)
			diffx = diffx * -1;
		float diffz = Mathf.DeltaAngle(destrot.eulerAngles.z,transform.eulerAngles.z);
		if(diffz<0)
			diffz = diffz * -1;
		diff = diffy + diffx + diffz;
		transform.rotation = Quaternion.Slerp(transform.rotation,destrot,2*Time.deltaTime*spd*speedup);
		// Within 8 degrees in total, destrot flips to the other end and spd drops to 0, so each
		// swing starts slowly. Setting diff to 100 keeps the next check from flipping it straight
		// back.
		if(diff<=8&&destrot==rot1)
		{
			destrot = rot2;
			diff = 100;
			spd = 0;
		}
		if(diff<=8&&destrot==rot2)
		{
			destrot = rot1;
			diff = 100;
			spd = 0;
		}
		if(spd<1)
			spd += Time.deltaTime*speedup*swingstart;
	}
}
