/*
 * Makes a companion spin its prop, face the player and glide to a spot near the player, shrinking
 * into the player when M.kittymon is 0.
 */
using UnityEngine;

[System.Serializable]
public class FollowMon : MonoBehaviour
{
	public Transform prop;
	public Vector3 scale;
	public float scalef = 1;

	private Quaternion oldrot;
	private Quaternion newrot;
	private Vector3 oldpos;
	private Vector3 newpos;

	public void Start()
	{
		scale = transform.localScale;
	}

	public void Update()
	{
		if (M.pause >= 2) return;

		prop.Rotate(0,0,1500*Time.deltaTime);

		M.TurnToXY(transform,M.player.position,5);

		// Finds the target by briefly placing this transform at the player with the model's
		// rotation, applying the offset, then restoring it.
		oldpos = transform.position;
		oldrot = transform.rotation;

		transform.position = M.player.position;
		transform.rotation = M.mod.rotation;

		// monfront 0 means 1.7 up and 1.5 behind; 1 means 2.2 up and 1.5 ahead.
		if (M.monfront == 0) transform.Translate(0,1.7f,-1.5f);
		if (M.monfront == 1) transform.Translate(0,2.2f,1.5f);

		newpos = transform.position;

		transform.position = oldpos;
		transform.rotation = oldrot;

		if (M.kittymon == 1 && Time.timeSinceLevelLoad > 1)
		{
			transform.position = Vector3.Slerp(transform.position,newpos,5*Time.deltaTime);
			// Full growth or shrink takes 0.2 s.
			if (scalef < 1) scalef += 5*Time.deltaTime;
			if (scalef > 1) scalef = 1;
		}
		if (M.kittymon == 0 || Time.timeSinceLevelLoad < 1)
		{
			transform.position = Vector3.Slerp(transform.position,M.player.position,20*Time.deltaTime);
			if (scalef > 0) scalef -= 5*Time.deltaTime;
			if (scalef < 0) scalef = 0;
		}

		transform.localScale = scale*scalef;
	}
}
