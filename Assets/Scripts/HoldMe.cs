/*
 * Lets the player latch onto this object. While within catchdist, or while M.holding already
 * points here, the player is snapped each frame to a spot just below and behind it, turned to face
 * the same way, and put into hold state. Fire1, or an M.mtap value from 1 to 6, releases the hold
 * into a jump with 16 upward speed. ignore then blocks a new catch until it decays from 1 to 0,
 * which takes about half a second.
 */
using System;
using UnityEngine;

[Serializable]
public class HoldMe : MonoBehaviour
{

	public float catchdist;

	float holdtimer;

	float ignore;

	Player psc;

	public HoldMe()
	{
		catchdist = 2;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (M.pause >= 2) {
			return;
		}
		if (!(ignore <= 0)) {
			ignore -= 1.9f * Time.deltaTime;
		}
		if (Vector3.Distance(M.player.position, transform.position) < catchdist || M.holding == transform) {
			if (holdtimer == 0 & !(ignore > 0)) {
				M.holding = transform;
				M.mot.movement.velocity = new Vector3(0, 0, 0);
				psc = (Player)M.player.GetComponent(typeof(Player));
				// The object is shifted only to locate the hold spot, then moved back, so the
				// object itself does not drift.
				transform.Translate(0, -0.5f, -0.5f);
				M.player.position = transform.position;
				var faceangle = transform.rotation.eulerAngles.y;
				var quaternion = M.mod.rotation;
				Vector3 eulerAngles = quaternion.eulerAngles;
				eulerAngles.y = faceangle;
				quaternion.eulerAngles = eulerAngles;
				M.mod.rotation = quaternion;
				transform.Translate(0, 0.5f, 0.5f);
				M.mov = 3;
				M.ani = 3;
				M.dir = 3;
				psc.goani = "hold";
				if (Input.GetButtonDown("Fire1") || !(M.mtap <= 0) && !(M.mtap > 6)) {
					M.mov = 0;
					M.ani = 0;
					M.dir = 0;
					holdtimer = 0;
					ignore = 1;
					psc.didbutt = 0;
					if (!(M.mtap <= 0)) {
						M.mtap = -1;
					}
					// Release uses a deeper offset of 0.9 behind, so the jump starts farther out
					// than the hold spot.
					transform.Translate(0, -0.5f, -0.9f);
					M.player.position = transform.position;
					faceangle = transform.rotation.eulerAngles.y;
					quaternion = M.mod.rotation;
					eulerAngles = quaternion.eulerAngles;
					eulerAngles.y = faceangle;
					quaternion.eulerAngles = eulerAngles;
					M.mod.rotation = quaternion;
					transform.Translate(0, 0.5f, 0.9f);
					M.holding = null;
					// Unless M.mtap is -1, the release also clears the goal data and parks M.point
					// far away.
					if (M.mtap != -1) {
						M.placedat = null;
						psc.jumptoangle = -1000;
						M.inputangle = -1000;
						M.nogoal = 1;
						M.mdist = 0;
						Vector3 position2 = M.point.position;
						position2.y = 1000000;
						M.point.position = position2;
						position2 = M.point.position;
						position2.x = -1000000;
						M.point.position = position2;
					}
					M.PlaySound(M.player, M.sfxjump);
					M.mot.grounded = false;
					M.mot.jumping.jumping = true;
					M.mot.movement.velocity.y = 16;
					if (M.mtap == -1) {
						// For a tap release aimed at an M.point more than 2 below the player, with
						// M.placedat set, the jump speed is lowered to 7.
						if (!(M.point.position.y >= M.player.position.y - 2)) {
							if (M.placedat != null) {
								M.mot.movement.velocity.y = 7;
							}
						}
					}
					psc.jumptoangle = M.mod.transform.rotation.eulerAngles.y;
					if (M.nogoal == 1) {
						if (M.mtap == -1) {
							psc.jumptoangle = M.jangle - 90 + Camera.main.transform.eulerAngles.y;
						}
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
