/*
 * Moves the player between levels. During the first 5 seconds after load, if M.goalcube names this
 * object, the player is placed on it and queued to walk toward a point 4 units ahead. After the
 * first second, coming within leavedist starts a fade whose timer loads loadlvl and passes
 * goalcube on as the arrival object. Both steps wait while M.block or M.block2 is above 0.
 */
using System;
using UnityEngine;

[Serializable]
public class EnterLeave : MonoBehaviour
{
	public void Start()
	{
		this.selfstring = gameObject.name;
	}

	public void Update()
	{
		this.distis = Vector3.Distance(transform.position, M.player.position);
		// With dist2d set, height is ignored.
		if (this.dist2d == true) {this.distis = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(M.player.position.x, M.player.position.z));}
		// spawn on base.transform
		if (Time.timeSinceLevelLoad < 5 && M.block <= 0 && M.block2 <= 0)
		{
		if (M.goalcube == this.selfstring)
		{
			Transform cube = GameObject.Find(M.goalcube).transform;
			if (cube != null)
			{
				if (this.didset <= 0)
				{
					M.player.position = cube.position;
					M.goalcube = string.Empty;

					transform.Translate(0f, 0f, 4f);
					M.QAdd("walk", M.player, M.mod, 1.5f, transform.position.x, transform.position.y, transform.position.z, 0, 1);
					transform.Translate(0f, 0f, -4f);
				}
				// didset rises after placement, so the placement cannot repeat.
				this.didset += 10f * Time.deltaTime;
			}
		}
		}
		// leave
		if (Time.timeSinceLevelLoad > 1 && M.block <= 0 && M.block2 <= 0)
		{
		if (this.distis <= this.leavedist || this.leavy > 0)
		{
			// Once started, the timer keeps running even if the player leaves, and reaches 2 in a
			// third of a second.
			this.leavy = this.leavy + 6f * Time.deltaTime;
			M.fadeout = 1;
			if (this.leavy >= 2)
			{
				M.goalcube = this.goalcube;
				M.LoadLevel(this.loadlvl);
			}
		}
		}
	}

	public EnterLeave()
	{
		this.leavedist = 1.5f;
		this.dist2d = true;
		this.loadlvl = "town1";
		this.goalcube = string.Empty;
		this.distis = 100f;
	}


	public float leavedist;

	public bool dist2d;

	public string loadlvl;

	public string goalcube;

	private string selfstring;

	private float didset;

	private float leavy;

	private float distis;
}
