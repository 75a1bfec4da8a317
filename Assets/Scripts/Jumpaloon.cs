/*
 * Two catch behaviours share catchdist. In FixedUpdate, when M.focon is M.fatty and within range,
 * M.fattyrig gets an upward kick of 0.8 × jheight, and wait counts down from 8 at 5 per second to
 * give a 1.6 s cooldown. In Update, a player entering range is held at this object for a charge,
 * then launched at jheight. ignore blocks a new catch until the player leaves range. Pausing also
 * disables the animation component.
 */
using System;
using UnityEngine;

[Serializable]
public class Jumpaloon : MonoBehaviour
{

	public float catchdist;

	float holdtimer;

	float ignore;

	Player psc;

	float wait;

	public float jheight;

	public Jumpaloon()
	{
		catchdist = 2;
		jheight = 30;
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		if (M.pause >= 2) {
			return;
		}
		if (!(Time.timeSinceLevelLoad >= 0.3f)) {
			return;
		}
		if (M.focon == M.fatty) {
			if (!(wait <= 0)) {
				wait -= 5 * Time.deltaTime;
			}
			if (!(Vector3.Distance(M.focon.position, transform.position) >= catchdist)) {
				if (!(wait > 0)) {
					gameObject.animation.CrossFade("bounce", 0.1f);
					var velocity = M.fattyrig.velocity;
					velocity.y = jheight * 0.8f;
					M.fattyrig.velocity = velocity;
					M.PlaySound(M.fatty, M.sfxboing2);
					wait = 8;
				}
			}
			if (!(animation["bounce"].normalizedTime <= 0.35f)) {
				gameObject.animation.CrossFade("stopped", 0.25f);
			}
		}
	}

	public virtual void Update()
	{
		if (M.pause < 2) {
			animation.enabled = true;
		}
		if (M.pause >= 2) {
			animation.enabled = false;
		}
		else {
			if (!(Vector3.Distance(M.player.position, transform.position) >= catchdist)) {
				if (!(holdtimer > 0) && ignore == 0 && M.mov >= 0) {
					// Starting at 20 and falling at 30 per second, holdtimer gives about 0.67 s of
					// hold before launch.
					holdtimer = 20;
					M.point.transform.position = transform.position;
					if (M.mov >= 0) {
						M.mov = 0;
						M.ani = 0;
						M.dir = 0;
					}
				}
			}
			if (M.mov < 0) {
				holdtimer = 0;
			}
			if (!(Vector3.Distance(M.player.position, transform.position) <= catchdist + 0.1f)) {
				if (!(holdtimer > 0)) {
					ignore = 0;
				}
			}
			// Beyond catchdist + 1, a hold that is still running winds down at 55 per second.
			if (!(Vector3.Distance(M.player.position, transform.position) <= catchdist + 1)) {
				if (!(holdtimer < 0)) {
					holdtimer -= 55 * Time.deltaTime;
				}
			}
			if (!(holdtimer > 0)) {
				if (!(animation["bounce"].normalizedTime <= 0.3f)) {
					gameObject.animation.CrossFade("stopped", 0.3f);
				}
			}
			if (!(holdtimer <= 0)) {
				if (M.mov >= 0) {
					M.mov = 0;
					M.dir = 0;
					M.ani = 0;
					psc = (Player)M.player.GetComponent(typeof(Player));
					psc.didbutt = 0;
					psc.glide = 0;
					psc.glidet = 0;
					gameObject.animation.CrossFade("bounce", 0.1f);
					if (!(animation["bounce"].normalizedTime <= 0.05f)) {
						// The bounce animation is held almost still until holdtimer drops below 2,
						// so the spring releases at the launch moment.
						if (!(holdtimer <= 2)) {
							animation["bounce"].speed = 0.0001f;
						}
					}
					if (!(holdtimer >= 2)) {
						animation["bounce"].speed = 1;
					}
					M.mot.movement.velocity.y = 1;
					M.mot.grounded = false;
					M.mot.jumping.jumping = true;
					// A value of 1000 keeps the M.mov >= 0 test passing on later frames, while a
					// negative M.mov cancels the hold.
					M.mov = 1000;
					holdtimer -= 30 * Time.deltaTime;
					M.player.position = Vector3.Slerp(M.player.position, transform.position, 40 * Time.deltaTime);
					if (!(holdtimer > 0)) {
						M.mov = 0;
						holdtimer = 0;
						ignore = 1;
						M.mot.grounded = false;
						M.mot.jumping.jumping = true;
						M.mot.movement.velocity.y = jheight;
						M.PlaySound(M.player, M.sfxboing2);
						psc.jumptoangle = M.mod.transform.rotation.eulerAngles.y;
						if (M.nogoal == 1) {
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
