/*
 * Freezes the rigidbody while M.pause is 2 or more, then restores its pre-pause velocity and
 * gravity.
 */
using UnityEngine;

[System.Serializable]
public class PausePhys : MonoBehaviour
{
	int waspaused;
	Vector3 wasvel;
	public virtual void Start()
	{
	}
	
	public virtual void FixedUpdate()
	{
		if(Time.timeSinceLevelLoad<0.2f) return;
		if(waspaused>=1)
		{
			waspaused--;
			rigidbody.useGravity = true;
			rigidbody.velocity = wasvel;
		}
		if(M.pause<2)
			wasvel = rigidbody.velocity;
		if(M.pause>=2)
		{
			// The 2 makes the saved velocity get reapplied on two physics steps after unpausing.
			waspaused = 2;
			rigidbody.velocity = new Vector3(0,0,0);
			rigidbody.angularVelocity = new Vector3(0,0,0);
			rigidbody.useGravity = false;
		}
	}
}
