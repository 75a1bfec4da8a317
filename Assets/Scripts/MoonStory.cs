/*
 * Moves a story figure 20 units along z and 6 below one of three frames, picked by the player's x:
 * below 180, 180 to 270, or above 270. It crossfades that frame's story clip at 0.2 speed.
 */
using UnityEngine;

[System.Serializable]
public class MoonStory : MonoBehaviour
{
	public Transform fr1;
	public Transform fr2;
	public Transform fr3;
	Vector3 gopos;
	string goani = "stopped";
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(M.pause>=2) return;
		if(M.player.position.x<180)
		{
			gopos = fr1.position;
			gopos.z = gopos.z + 20;
			gopos.y = gopos.y - 6;
			goani = "story1";
		}
		if(M.player.position.x>=180&&M.player.position.x<=270)
		{
			gopos = fr2.position;
			gopos.z = gopos.z + 20;
			gopos.y = gopos.y - 6;
			goani = "story2";
		}
		if(M.player.position.x>270)
		{
			gopos = fr3.position;
			gopos.z = gopos.z + 20;
			gopos.y = gopos.y - 6;
			goani = "story3";
		}
		transform.position = Vector3.Slerp(transform.position,gopos,2*Time.deltaTime);
		// While the figure is more than 2 units from its target, the stopped clip plays instead.
		if(Vector3.Distance(transform.position,gopos)>2)
			goani = "stopped";
		M.TurnToXY(transform,new Vector3(gopos.x,gopos.y,gopos.z-10),3);
		transform.animation[goani].speed = 0.2f;
		transform.animation.CrossFade(goani,0.4f);
	}
}
