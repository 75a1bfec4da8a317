/*
 * Drives a hopping enemy each frame. After a short delay from level load, it measures its distance
 * to the player and to the fatty, turns its local forward and up speeds into a world move
 * direction for its CharacterMotor, and uses line casts to push itself out of walls and ceilings.
 * The ai1 timer runs an idle, wind-up, jump and land cycle, and a negative mov switches it to a
 * hurt state that can end in Destro. Contact checks let the player or the fatty hurt it, or let it
 * hurt the player. orig1 and orig2 hold a squash factor that Update eases back to 1 and LateUpdate
 * applies to the model's scale.
 */
using System;
using UnityEngine;

[Serializable]
public class ENJumpsy : MonoBehaviour
{
	public void Start()
	{
		// Caches the CharacterMotor on this object; Update and FrontFree use it directly, so the
		// component must be present.
		this.mot = (CharacterMotor) base.transform.GetComponent(typeof(CharacterMotor));
		// A factor of 1 means no squash; hits set other values and Update eases them back.
		this.orig1 = 1f;
		this.orig2 = 1f;
	}

	/// <summary>
	/// Nothing runs for the first 0.3 seconds after level load. The order of steps matters: the
	/// line casts set grnd before the AI states read it, and the contact checks run after the AI,
	/// so a hit overrides the state chosen this frame.
	/// </summary>
	public void Update()
	{
		// anim
		if (Time.timeSinceLevelLoad >= 0.3f)
		{
			// pause anim
			if (M.pause < 2) {base.animation.enabled = true;}
			// The else pairs with this test, so the rest of Update runs only while M.pause is
			// below 2.
			if (M.pause >= 2) {base.animation.enabled = false;}
			// if not paused
			else
			{
				// distance to player
				this.dist1 = Vector3.Distance(base.transform.position, M.player.transform.position);
				// The enemy is raised 1.1 units only to measure dist2 and is lowered back straight
				// after, so dist2 is taken from about head height; the stomp check uses it.
				base.transform.position = new Vector3
				(
					base.transform.position.x,
					base.transform.position.y + 1.1f,
					base.transform.position.z
				);

				// raised distance to player
				this.dist2 = Vector3.Distance(base.transform.position, M.player.transform.position);
				base.transform.position = new Vector3
				(
					base.transform.position.x,
					base.transform.position.y - 1.1f,
					base.transform.position.z
				);

				// by fatty
				this.dist3 = Vector3.Distance(base.transform.position, M.fatty.transform.position);

				// Get movev
				this.movv = base.transform.position;
				// Translate works in local space, so moving by (0, ys, xs) and measuring the
				// change gives the world vector of those speeds. For example, facing +X with xs
				// 0.04 and ys 0 gives movv (0.04, 0, 0). The next line moves back, so the
				// transform is left unchanged.
				base.transform.Translate(0f, this.ys, this.xs);
				this.movv = base.transform.position - this.movv;
				base.transform.Translate(0f, this.ys * -1f, this.xs * -1f);
				// The motor does the actual moving from this direction.
				this.mot.inputMoveDirection = this.movv;

				// on ground
				this.grnd = 0;

				// layer fix
				this.layerwas = M.player.gameObject.layer;
				// Layer 2 is Unity's Ignore Raycast layer, so the line casts pass through the
				// player until its saved layer is restored after the head check.
				M.player.gameObject.layer = 2;

				// sides
				if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + this.pushyoff, base.transform.position.z), new Vector3(base.transform.position.x + this.push, base.transform.position.y + this.pushyoff, base.transform.position.z), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9)
				{
					// A hit within push units on the +X side sets the enemy exactly push units
					// from the hit point. For example, push 0.5 and a wall at x 10.2 give x 9.7.
					// Hits on its own collider or on layer 9 are ignored.
					base.transform.position = new Vector3
					(
						this.hit.point.x - this.push,
						base.transform.position.y,
						base.transform.position.z
					);
				}
				// The same push-out repeats for -X, +Z and -Z in turn, and each cast starts from
				// wherever the previous one left the enemy.
				if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + this.pushyoff, base.transform.position.z), new Vector3(base.transform.position.x - this.push, base.transform.position.y + this.pushyoff, base.transform.position.z), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9)
				{
					base.transform.position = new Vector3
					(
						this.hit.point.x + this.push,
						base.transform.position.y,
						base.transform.position.z
					);
				}
				if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + this.pushyoff, base.transform.position.z), new Vector3(base.transform.position.x, base.transform.position.y + this.pushyoff, base.transform.position.z + this.push), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9)
				{
					base.transform.position = new Vector3
					(
						base.transform.position.x,
						base.transform.position.y,
						this.hit.point.z - this.push
					);
				}
				if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + this.pushyoff, base.transform.position.z), new Vector3(base.transform.position.x, base.transform.position.y + this.pushyoff, base.transform.position.z - this.push), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9)
				{
					base.transform.position = new Vector3
					(
						base.transform.position.x,
						base.transform.position.y,
						this.hit.point.z + this.push
					);
				}
				// bottom
				if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + 0.5f, base.transform.position.z), new Vector3(base.transform.position.x, base.transform.position.y - 0.09f + this.grndyend, base.transform.position.z), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9)
				{this.grnd = 1;}
				// top
				if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + 0.5f, base.transform.position.z), new Vector3(base.transform.position.x, base.transform.position.y + 1.2f, base.transform.position.z), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9)
				{
					// The ground cast before this sets grnd using a line from 0.5 above the origin
					// to 0.29 below it with the default grndyend. A hit between 0.5 and 1.2 above
					// the origin is a ceiling, and the enemy is lowered so that its top, 1.2 above
					// the origin, meets it.
					base.transform.position = new Vector3
					(
						base.transform.position.x,
						this.hit.point.y - 1.2f,
						base.transform.position.z
					);
				}

				// layer fix
				M.player.gameObject.layer = this.layerwas;

				// death by fall
				if (this.ydie != 0)
				{
					// A ydie of 0 turns the fall check off. The return keeps the rest of Update
					// from running on the removed object.
					if (base.transform.position.y < this.ydie)
					{
						M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z), "star1");
						M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z), "smack1");
						M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z), "cloud1");
						this.Destro();
						return;
					}
				}
				// idle
				if (this.mov == 0)
				{
					// mov 0 is the idle state. While ai1 is below 1 it only counts up when the
					// player or the fatty is within jumpdist, at 5 per second times overallspeed.
					if (this.ai1 < 100) {this.xs = 0f;}
					// proper distance
					if (this.dist1 < this.jumpdist || this.dist3 < this.jumpdist)
					{
						// player near: count up towards the jump
						if (this.ai1 < 1) {this.ai1 = this.ai1 + 5f * Time.deltaTime * this.overallspeed;}
					}



					// standoff
					if (this.ai1 < 100) {this.xs = 0f;}
					// From 1 upward ai1 keeps counting whatever the distance. Between 1 and 8 the
					// enemy turns toward M.focon, past 5 it plays prep, and past 8 it jumps. At
					// overallspeed 1, going from 1 to 8 takes 1.4 seconds.
					if (this.ai1 >= 1)
					{
						if (this.ai1 < 8 && this.ai1 > 1) {M.TurnTo(base.transform, M.focon, 2.5f * this.overallspeed);}
						this.ai1 = this.ai1 + 5f * Time.deltaTime * this.overallspeed;
						if (this.ai1 > 5 && this.ai1 < 8)
						{
							this.ani = 1;
							this.goani = "prep";
						}
						if (this.ai1 > 8 && this.ai1 < 100)
						{
							M.PlaySound(base.transform, M.sfxboing2);
							// Setting ai1 to 100 skips the wind-up ranges. Steering and landing
							// start once ai1 passes 101, which takes 0.2 seconds at overallspeed
							// 1.
							this.ai1 = 100;
							this.ani = 0;
							this.goani = "jumping";
							// With the default jumpspeed of 0.2 this is 0.04 forward.
							this.xs = 0.2f * this.jumpspeed;
							this.mot.jumping.jumping = true;
							this.mot.grounded = false;
							// Clearing grounded and setting the vertical velocity makes the motor
							// launch the jump at jumpheight, 20 by default.
							this.mot.movement.velocity.y = this.jumpheight;
						}
					}
					if (this.ai1 > 101) {M.TurnTo(base.transform, M.focon, 0.50f * this.overallspeed);}
					// A landing counts only while falling and grounded. ai1 then restarts between
					// -4 and -2.5, so the next wind-up waits 0.7 to 1 second while a target stays
					// in range.
					if (this.ai1 > 101 && this.mot.movement.velocity.y < 0 && this.grnd >= 1)
					{
						this.ai1 = UnityEngine.Random.Range(-4f, -2.5f);
						this.ani = 0;
						this.xs = 0f;
					}
					// turn
					if (this.turn > 0 && this.grnd >= 1)
					{
						// Each frame with turn left and ground below uses one count, holding still
						// and turning toward turnx, turnz at the enemy's own height.
						this.turn--;
						this.xs = 0f;
						M.TurnToXY(base.transform, new Vector3(this.turnx, base.transform.position.y, this.turnz), 1f);
					}
				}
				// hurt
				if (this.mov <= -1)
				{
					// mov -1 or below is the hurt state. When grounded with a negative ys, xs
					// steps 0.01 per frame toward zero.
					if (this.grnd == 1 && this.xs < 0 && this.ys < 0) {this.xs = this.xs + 0.01f;}
					if (this.grnd == 1 && this.xs > 0 && this.ys < 0) {this.xs = this.xs - 0.01f;}
					this.ani = -1;
					this.goani = "ouch";
					// Here ai1 counts at 40 per second with no overallspeed factor. Past 25, about
					// 0.63 seconds, a grounded enemy rising slower than 1 that still has hp
					// returns to idle.
					this.ai1 = this.ai1 + 40f * Time.deltaTime;
					if (this.ai1 > 25 && this.grnd == 1 && this.mot.movement.velocity.y < 1 && this.hpis > 0)
					{
						this.ai1 = 0f;
						this.mov = 0;
						this.ani = 0;
						this.dir = 0;
					}
					// death
					if (this.hpis <= 0)
					{
						// At zero hp, hittimer is held at 10 each frame, so no further contact
						// hits register.
						this.mot.movement.velocity.y = 0;
						this.hittimer = 10;
					}
					if (this.hpis <= 0 && this.ai1 > 10)
					{
						// A dead enemy is removed once ai1 passes 10 and it is grounded, or once
						// ai1 reaches 50, which is 1.25 seconds at 40 per second.
						if (this.grnd >= 1 || this.ai1 >= 50)
						{
							M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z), "star1");
							M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z), "smack1");
							M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z), "cloud1");
							M.PlaySound(M.player, M.sfxouch2);
							this.Destro();
							return;
						}
					}
				}

				// auto-dead by explosion
				if (M.exptimer > 0)
				{
					// There is no return here, so the rest of this frame still runs; Unity removes
					// the object at the end of the frame.
					if (Vector3.Distance(base.transform.position, M.exppos) <= M.exprange)
					{
						M.PlaySound(M.player, M.sfxouch2);
						this.Destro();
					}
				}



				// reset timer
				if (this.hittimer > 0) {this.hittimer--;}
				// player ss
				if (this.dist1 <= 1.6f * this.distmulti)
				{
				// Player state 6 within 1.6 times distmulti hurts the enemy only if the Player's
				// buttimer is at least 100. The hit costs 3 hp, launches the enemy at 8 and turns
				// buttangle around by 180.
				if (M.mov == 6 && M.mot.movement.velocity.y < 2)
				{
					if (this.mov >= -1 && this.hittimer <= 0)
					{
						this.psc = (Player) M.player.GetComponent(typeof(Player));
						if (this.psc.buttimer >= 100)
						{
						this.psc.buttangle = this.psc.buttangle + 180;
						this.hittimer = 20;
						this.mov = -1;
						this.mot.jumping.jumping = true;
						this.mot.grounded = false;
						this.xs = -0.4f;
						this.mot.movement.velocity.y = 8;
						// Widens and flattens the model. Easing at 2 per second brings orig1 back
						// to 1 in 0.5 seconds and orig2 in 0.25 seconds.
						this.orig1 = 2f;
						this.orig2 = 0.5f;
						this.ani = -1;
						this.goani = "ouch";
						M.TurnToFixed(base.transform, M.player.transform, 200);
						M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.7f, base.transform.position.z), "smack1");
						M.PlaySound(M.player, M.sfxouch1);
						this.hpis = this.hpis - 3;
						}
					}
				}
				}
				// fatty ss
				if (this.dist3 <= 3 * this.distmulti)
				{
				if (this.mov >= -1 && this.hittimer <= 0)
				{
					this.psf = (FattyKitty) M.fatty.transform.GetComponent(typeof(FattyKitty));
					// The fatty hurts the enemy when its vel is at least 1.1 or its vertical speed
					// is above 0.8 in either direction. The 10 hp cost is well over the default of
					// 2.
					if (this.psf.vel >= 1.1f || M.fatty.rigidbody.velocity.y > 0.8f || M.fatty.rigidbody.velocity.y < -0.8f)
					{
					this.hittimer = 20;
					this.mov = -1;
					this.orig1 = 2f;
					this.orig2 = 0.5f;
					this.ani = -1;
					this.goani = "ouch";
					M.TurnToFixed(base.transform, M.fatty.transform, 200);
					M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.7f, base.transform.position.z), "smack1");
					M.PlaySound(M.fatty, M.sfxouch1);
					this.hpis = this.hpis - 10;
					}
				}
				}



				// player hit
				if (this.dist2 <= 1.3f * this.distmulti)
				{
				// A stomp is player state 0 or 5, within reach of the raised point, rising slower
				// than 3. It costs 1 hp and bounces the player at 10.
				if (M.mov == 0 || M.mov == 5)
				{
				if (M.mot.movement.velocity.y < 3 && this.mov >= -1 && this.hittimer <= 0)
				{
					M.Eff(new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z), "smack1");
					M.PlaySound(M.player, M.sfxouch1);
					this.hpis--;
					this.hittimer = 20;
					M.mot.jumping.jumping = true;
					M.mot.grounded = false;
					M.mot.movement.velocity.y = 10;
					this.psc = (Player) M.player.GetComponent(typeof(Player));

					// ss-ed
					if (M.mov == 5)
					{
						// In state 5 the stomp costs one more hp, drops the player to state 0,
						// clears buttimer and bounces it at 20 instead.
						this.hpis--;
						M.mov = 0;
						M.ani = 0;
						M.dir = 0;
						this.psc.buttimer = 0;
						M.mot.movement.velocity.y = 20;
					}
					
					// reset
					this.psc.glide = 0;
					this.psc.glidet = 0;
					M.inputangle = -10000;
					M.point.position = new Vector3(-100000, M.point.position.y, M.point.position.z);
					M.placedat = null;

					// player keeps its facing and slows down; the enemy is hurt
					this.psc.jumptoangle = M.mod.transform.rotation.eulerAngles.y;
					M.mdist = 0.4f;
					this.psc.spd = 0.1f;
					// This is the opposite squash, narrower and taller. Zeroing ai1 and xs starts
					// the hurt timer from rest.
					this.orig1 = 0.5f;
					this.orig2 = 2f;
					this.mov = -1;
					this.ai1 = 0f;
					this.ai2 = 0f;
					this.ai3 = 0f;
					this.ai4 = 0f;
					this.xs = 0f;
				}
				}
				}



				// damage player
				if (this.dist1 < 1.4f * this.distmulti)
				{
				// Runs after the hits, so an enemy hurt this frame, with mov set to -1, no longer
				// sets M.ouch.
				if (this.mov >= 0 && M.mov != 6)
				{
					M.ouch = 1;
				}
				}
				// anim
				if (this.orig1 < 1) {this.orig1 = this.orig1 + 2f * Time.deltaTime;}
				// Each factor moves toward 1 at 2 per second from whichever side it is on.
				if (this.orig2 > 1) {this.orig2 = this.orig2 - 2f * Time.deltaTime;}
				if (this.orig1 > 1) {this.orig1 = this.orig1 - 2f * Time.deltaTime;}
				if (this.orig2 < 1) {this.orig2 = this.orig2 + 2f * Time.deltaTime;}
				// With ani 0, ground contact and vertical velocity pick the clip. prep and ouch
				// set ani to 1 or -1 so that their clip name is kept.
				if (this.ani == 0)
				{
					if (this.grnd >= 1) {this.goani = "stopped";}
					if (this.grnd <= 0 && this.mot.movement.velocity.y > 0) {this.goani = "jumping";}
					if (this.grnd <= 0 && this.mot.movement.velocity.y <= 0) {this.goani = "falling";}
				}
				// prep
				if (this.goani == "prep")
				{
					// Each clip name maps to its own playback speed and crossfade time.
					base.animation["prep"].speed = 0.2f;
					base.animation.CrossFade("prep", 0.3f);
				}
				// stopped
				if (this.goani == "stopped")
				{
					base.animation["stopped"].speed = 0.2f;
					base.animation.CrossFade("stopped", 0.3f);
				}
				// jumping
				if (this.goani == "jumping")
				{
					base.animation["jumping"].speed = 0.3f;
					base.animation.CrossFade("jumping", 0.3f);
				}
				// falling
				if (this.goani == "falling")
				{
					base.animation["falling"].speed = 0.3f;
					base.animation.CrossFade("falling", 0.3f);
				}
				// ouch
				if (this.goani == "ouch")
				{
					base.animation["ouch"].speed = 0.5f;
					base.animation.CrossFade("ouch", 0.2f);
				}
			}
		}
	}

	/// <summary>
	/// Spawns the held item only when contains is set and id is 0 or more, so the default id of -1
	/// drops nothing. A name containing Coin or Orb decides which component receives flyto and id.
	/// Both tests run, so a name containing both spawns two items.
	/// </summary>
	public virtual void Destro()
	{
		// coin
		if (this.contains != null && this.id >= 0)
		{
			if (this.contains.name.Contains("Coin"))
			{
				Transform spcoin = (Transform) Instantiate(this.contains);
				spcoin.position = base.transform.position;
				spcoin.position = new Vector3(spcoin.position.x, spcoin.position.y + 0.7f, spcoin.position.z);
				GetCoin cset = (GetCoin) spcoin.GetComponent(typeof(GetCoin));
				cset.flyto = this.flyto;
				cset.id = this.id;
			}
			if (this.contains.name.Contains("Orb"))
			{
				Transform sporb = (Transform) Instantiate(this.contains, base.transform.position, Quaternion.Euler(0f, -180f, 90f));
				sporb.position = new Vector3(sporb.position.x, sporb.position.y + 0.7f, sporb.position.z);
				GetOrb oset = (GetOrb) sporb.GetComponent(typeof(GetOrb));
				oset.flyto = this.flyto;
				oset.id = this.id;
			}
		}
		Destroy(base.gameObject);
	}

	/// <summary>
	/// Probes ahead in local space and returns 1 when both front corners, 0.3 to each side and 0.9
	/// forward, have floor within 0.6 below. It returns 0 when either corner misses, and -1 when a
	/// line rising 0.5 over 0.8 forward from 0.3 up is blocked. Every Translate is undone by the
	/// end. Enemy-tagged objects, layer 9 and its own collider are ignored.
	/// </summary>
	public virtual int FrontFree()
	{
		// fix layer
		this.layerwas = M.player.gameObject.layer;
		M.player.gameObject.layer = 2;

		// sides
		this.frontfree = 0;
		base.transform.Translate(0.3f, 0f, 0.9f);
		if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + 0.5f, base.transform.position.z), new Vector3(base.transform.position.x, base.transform.position.y - 0.6f, base.transform.position.z), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9 && !this.hit.transform.CompareTag("Enemy"))
		{this.frontfree = this.frontfree + 1;}
		base.transform.Translate(-0.3f, 0f, -0.9f);
		base.transform.Translate(-0.3f, 0f, 0.9f);
		if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + 0.5f, base.transform.position.z), new Vector3(base.transform.position.x, base.transform.position.y - 0.6f, base.transform.position.z), out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9 && !this.hit.transform.CompareTag("Enemy"))
		{this.frontfree = this.frontfree + 1;}
		base.transform.Translate(0.3f, 0f, -0.9f);
		// Maps two floor hits to 1 and one or none to 0.
		if (this.frontfree == 1) {this.frontfree = 0;}
		if (this.frontfree == 2) {this.frontfree = 1;}
		base.transform.Translate(0f, 0.3f, 0f);
		// bottom
		this.movv = base.transform.position;
		base.transform.Translate(0, 0.5f, 0.8f);
		if (Physics.Linecast(this.movv, base.transform.position, out this.hit) && this.hit.collider != base.collider && this.hit.collider.gameObject.layer != 9 && !this.hit.transform.CompareTag("Enemy"))
		{this.frontfree = -1;}
		base.transform.Translate(0f, -0.8f, -0.8f);

		// restore layer
		M.player.gameObject.layer = this.layerwas;

		return this.frontfree;
	}

	/// <summary>
	/// LateUpdate runs after animation, so the squash multiplies the animated scale: orig1 on X and
	/// orig2 on Y and Z, with 1 leaving it unchanged.
	/// </summary>
	public void LateUpdate()
	{
		// reset
		this.mod.transform.localScale = new Vector3(this.mod.transform.localScale.x, this.mod.transform.localScale.y * this.orig2, this.mod.transform.localScale.z);
		this.mod.transform.localScale = new Vector3(this.mod.transform.localScale.x * this.orig1, this.mod.transform.localScale.y, this.mod.transform.localScale.z);
		this.mod.transform.localScale = new Vector3(this.mod.transform.localScale.x, this.mod.transform.localScale.y, this.mod.transform.localScale.z * this.orig2);
	}

	/// <summary>
	/// Default values. With hpis 2, a player side hit (3) or a fatty hit (10) brings hp to zero at
	/// once, while a plain stomp removes 1.
	/// </summary>
	public ENJumpsy()
	{
		this.id = -1;
		this.flyto = new Vector3(0f, 0f, 0f);
		this.distmulti = 1f;
		this.goani = string.Empty;
		this.pushyoff = 0.15f;
		this.push = 0.5f;
		this.grndystart = 0.3f;
		this.grndyend = -0.2f;
		this.hpis = 2;
		this.jumpheight = 20f;
		this.jumpspeed = 0.2f;
		this.overallspeed = 1f;
		this.jumpdist = 8f;
	}

	
	/// <summary>
	/// Prefab spawned by Destro; its name decides coin or orb handling.
	/// </summary>
	public Transform contains;

	public int id;

	public Vector3 flyto;

	public float distmulti;

	public float ydie;

	/// <summary>
	/// Local forward speed, turned into the motor direction through Translate; ys is the local up
	/// part.
	/// </summary>
	public float xs;

	public float ys;

	/// <summary>
	/// 1 when the ground cast hit this frame, otherwise 0.
	/// </summary>
	public int grnd;

	public string goani;

	public float pushyoff;

	public float push;

	public Transform mod;

	public float grndystart;

	public float grndyend;

	/// <summary>
	/// Phase timer shared by the idle cycle and the hurt state; its range picks the step.
	/// </summary>
	public float ai1;

	public float ai2;

	public float ai3;

	public float ai4;

	private float turndir;

	/// <summary>
	/// 0 is idle; -1 or below is hurt.
	/// </summary>
	public float mov;

	public float ani;

	public float dir;

	private Player psc;

	public CharacterMotor mot;

	private int frontfree;

	private float turn;

	private float turnx;

	private float turnz;

	private float orig1;

	private float orig2;

	public int hpis;

	/// <summary>
	/// Frames left during which contact hits are ignored; set to 20 after a hit.
	/// </summary>
	public int hittimer;

	public float jumpheight;

	public float jumpspeed;

	public float overallspeed;

	public float jumpdist;

	private RaycastHit hit;

	private int layerwas;

	private Vector3 movv;

	/// <summary>
	/// Distance to the player from the origin; dist2 is measured from 1.1 above, dist3 to the
	/// fatty.
	/// </summary>
	private float dist1;

	private float dist2;

	private float dist3;

	private FattyKitty psf;
}
