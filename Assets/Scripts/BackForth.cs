/*
 * Glides the object back and forth between p1 and p2. Its lerp factor gspd ramps up from 0 after
 * each arrival, and the object holds still while M.pause is 2 or more.
 */
using UnityEngine;

[System.Serializable]
public class BackForth : MonoBehaviour
{
	public Vector3 p1;
	public Vector3 p2;
	public bool p1objpos = true;
	public bool p2isoffset = true;
	public float spd = 5.0f;
	public int moveto;
	public float spdinc = 0.4f;
	public float gspd;
	public float enddist = 0.5f;
	public int setted;
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(M.pause>=2) return;
		// On the first update p1 may be taken from the current position, and p2 may be turned from
		// an offset into a point. If moveto stays 0, nothing moves.
		if(setted==0)
		{
			setted = 1;
			if(p1objpos)
			{
				p1 = transform.position;
				moveto = 2;
			}
			if(p2isoffset)
				p2 = p1 + p2;
		}
		if(gspd<spd)
			gspd += spdinc*Time.deltaTime;
		if(Vector3.Distance(transform.position,p1)>enddist&&moveto==1)
		{
			transform.position = Vector3.Lerp(transform.position,p1,gspd*Time.deltaTime);
		}
		if(Vector3.Distance(transform.position,p1)<=enddist&&moveto==1)
		{
			moveto = 2;
			gspd = 0;
		}
		if(Vector3.Distance(transform.position,p2)>enddist&&moveto==2)
		{
			transform.position = Vector3.Lerp(transform.position,p2,gspd*Time.deltaTime);
		}
		if(Vector3.Distance(transform.position,p2)<=enddist&&moveto==2)
		{
			moveto = 1;
			gspd = 0;
		}
	}
	
	/// <summary>
	/// Restarts travel toward p1 from rest. This is the only shown way to set moveto to 1 when
	/// p1objpos is off.
	/// </summary>
	public virtual void Main()
	{
		moveto = 1;
		gspd = 0;
	}
}
