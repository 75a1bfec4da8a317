/*
 * Bounces the player who stands on this object. In LateUpdate, if M.onobj is this transform,
 * upward speed is at most 5, and the player is grounded, the player is lifted 0.2 and launched at
 * jheight. FixedUpdate then plays a dip: donk 1 sinks the object, donk 2 raises it back, and donk
 * 0 leaves it still.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpOn : MonoBehaviour
{

	public float jheight;

	Player psc;

	public float donk;

	public float diff;

	public bool makesound;

	public JumpOn()
	{
		jheight = 18;
		makesound = true;
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		if (M.pause >= 2) {
			return;
		}
		if (donk == 1) {
			diff -= 0.02f;
		}
		if (donk == 2) {
			diff += 0.02f;
		}
		if (!(diff >= -0.1f)) {
			if (donk == 1) {
				diff = 0;
				donk = 2;
			}
		}
		if (!(diff <= 0.1f)) {
			if (donk == 2) {
				diff = 0;
				donk = 0;
			}
		}
		var position = transform.position;
		// diff is added on every step, so 0.02 increments sink the object by about 0.3 over five
		// steps and raise it by about the same amount.
		position.y += diff;
		transform.position = position;
	}

	public virtual void LateUpdate()
	{
		if (M.pause >= 2) {
			return;
		}
		if (M.mov == 0 || M.mov == 5) {
			if (M.onobj == transform) {
				if (psc == null) {
					psc = (Player)M.player.GetComponent(typeof(Player));
				}
				if (!(M.mot.movement.velocity.y > 5)) {
					if (M.mot.grounded || psc.grnd >= 1) {
						var position = M.player.position;
						position.y += 0.2f;
						M.player.position = position;
						psc.buttimer = 0;
						M.ani = 0;
						M.dir = 0;
						M.mov = 0;
						M.mot.movement.velocity.y = jheight;
						M.mot.grounded = false;
						M.mot.jumping.jumping = true;
						if (makesound) {
							M.PlaySound(M.player, M.sfxboing2);
						}
						psc.glidet = 0;
						if (!(donk > 0)) {
							donk = 1;
							diff = 0;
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
