/*
 * Lifts the ring 70 units at start. Once both moon challenges are done or debug is on, it slides
 * the ring back down and emits a star effect every 0.1 seconds.
 */
using UnityEngine;

[System.Serializable]
public class RingAppear : MonoBehaviour
{
	public Vector3 gpos;
	int got;
	float t1;
	public virtual void Start()
	{
		gpos = transform.position;
		Vector3 raisedpos = transform.position;
		raisedpos.y += 70;
		transform.position = raisedpos;
	}
	
	public virtual void Update()
	{
		// The challenge check runs only in the first 0.3 seconds and comes before the pause check.
		if(Time.timeSinceLevelLoad<0.3f)
			if(M.GetVal("moonchallenge1")>=1&&M.GetVal("moonchallenge2")>=1)
				got = 1;
		if(M.debug==1)
			got = 1;
		if(M.pause>=2) return;
		if(got==1)
		{
			transform.position = Vector3.Slerp(transform.position,gpos,2.5f*Time.deltaTime);
			t1 += 10*Time.deltaTime;
			if(t1>1)
			{
				t1 = 0;
				M.Eff(transform.position,"star1");
			}
		}
	}
}
