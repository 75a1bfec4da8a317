/*
 * Sets key to 1 through M.SetVal once the player crosses any nonzero x or z bound, ignoring the
 * first 0.4 seconds after load.
 */
using UnityEngine;

[System.Serializable]
public class PosSetKeyOn : MonoBehaviour
{
	public string key = "setmeon";
	public float xmax;
	public float xmin;
	public float zmax;
	public float zmin;
	int did;
	public virtual void Start()
	{
		did = 0;
	}
	
	public virtual void Update()
	{
		if(Time.timeSinceLevelLoad<0.4f) return;
		// A bound left at 0 is skipped. did stops every later call after the first one.
		if(xmax!=0)
			if(M.player.position.x>xmax&&did<=0)
			{
				M.SetVal(key,1);
				did = 1;
				Debug.Log(key + " =1");
			}
		if(xmin!=0)
			if(M.player.position.x<xmin&&did<=0)
			{
				M.SetVal(key,1);
				did = 1;
				Debug.Log(key + " =1");
			}
		if(zmax!=0)
			if(M.player.position.z>zmax&&did<=0)
			{
				M.SetVal(key,1);
				did = 1;
				Debug.Log(key + " =1");
			}
		if(zmin!=0)
			if(M.player.position.z<zmin&&did<=0)
			{
				M.SetVal(key,1);
				did = 1;
				Debug.Log(key + " =1");
			}
	}
}
