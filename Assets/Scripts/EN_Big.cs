/*
 * Drives a ground enemy that wanders, turns back at ledges and walls, chases the player when near,
 * and can be hit by the player or by the fatty character. Each Update measures distances, turns
 * the local speeds xs and ys into a world direction for the CharacterMotor, corrects the position
 * with short linecasts, then runs the state chosen by mov (0 roaming, -1 or below hurt) and picks
 * an animation. The squash factors orig1 and orig2 set in Update are applied to the model in
 * LateUpdate. Destro spawns any carried pickup before removing the enemy.
 */
using UnityEngine;

[System.Serializable]
public class EN_Big : MonoBehaviour
{
	/// <summary>
	/// Prefab spawned by Destro; its name must contain Coin or Orb to spawn anything, and id must
	/// be 0 or more.
	/// </summary>
	public Transform contains;
	public int id = -1;
	public Vector3 flyto = new Vector3(0,0,0);
	/// <summary>
	/// Per-frame speed along local z (xs) and local y (ys), used to build the motor's input
	/// direction; the AI rewrites xs every frame.
	/// </summary>
	public float xs;
	public float ys;
	public int grnd;
	/// <summary>
	/// Clip to cross-fade to; the movement-based picker only sets it while ani is 0.
	/// </summary>
	public string goani = "";
	/// <summary>
	/// pushyoff is the height of the four side probes; push is both their length and the gap kept
	/// from any wall they hit.
	/// </summary>
	public float pushyoff = 0.15f;
	public float push = 0.5f;
	public Transform mod;
	public float grndystart = 0.3f;
	public float grndyend = -0.2f;
	/// <summary>
	/// ai1 is the timer for both the roaming and the hurt state.
	/// </summary>
	public float ai1;
	public float ai2;
	public float ai3;
	public float ai4;
	private float turndir;
	/// <summary>
	/// mov 0 roams and -1 or below is hurt; ani 0 lets Update choose the clip, and -1 holds the one
	/// set by a hit.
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
	/// <summary>
	/// orig1 scales the model's x, orig2 its y and z; 1 means no stretch.
	/// </summary>
	private float orig1;
	private float orig2;
	/// <summary>
	/// A player hit removes 1, so the default 2 takes two hits; a fatty hit removes 10.
	/// </summary>
	public int hpis = 2;
	/// <summary>
	/// Counts frames, not seconds.
	/// </summary>
	public int hittimer;
	private RaycastHit hit;
	private int layerwas;
	private Vector3 movv;
	private float dist1;
	private float dist2;
	private float dist3;

	private FattyKitty psf;

	public void Start()
	{
		mot = transform.GetComponent<CharacterMotor>();

		orig1 = 1;
		orig2 = 1;
		return;
	}

	public void Update()
	{
		if (Time.timeSinceLevelLoad < 0.3f) return;

		if (M.pause < 2)
			animation.enabled = true;
		if (M.pause >= 2)
		{
			animation.enabled = false;
			return;
		}

		Vector3 pos;

		// dist2 is measured with the transform shifted up 1.9 and back, so it runs from head
		// height to the player.
		dist1 = Vector3.Distance(transform.position, M.player.transform.position);
		pos = transform.position;
		pos.y = pos.y + 1.9f;
		transform.position = pos;
		dist2 = Vector3.Distance(transform.position, M.player.transform.position);
		pos = transform.position;
		pos.y = pos.y - 1.9f;
		transform.position = pos;
		dist3 = Vector3.Distance(transform.position, M.fatty.transform.position);

		// Moves by (0,ys,xs) in local space and back to get that step as a world vector; with xs
		// 0.15 and facing world +x, movv is (0.15,0,0).
		movv = transform.position;

		transform.Translate(0,ys,xs);

		movv = transform.position - movv;
		transform.Translate(0,ys*-1,xs*-1);
		mot.inputMoveDirection = movv;

		grnd = 0;
		// Layer 2 is Unity's Ignore Raycast layer, so the probes skip the player until its layer
		// is restored.
		layerwas = M.player.gameObject.layer;
		M.player.gameObject.layer = 2;
		// Level probes along world +x, -x, +z and -z; a hit puts the enemy exactly push away from
		// the hit point on that axis, ignoring its own collider and layer 9.
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x+push,transform.position.y+pushyoff,transform.position.z),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9)
		{
			pos = transform.position;
			pos.x = hit.point.x-push;
			transform.position = pos;
		}
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x-push,transform.position.y+pushyoff,transform.position.z),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9)
		{
			pos = transform.position;
			pos.x = hit.point.x+push;
			transform.position = pos;
		}
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z+push),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9)
		{
			pos = transform.position;
			pos.z = hit.point.z-push;
			transform.position = pos;
		}
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z-push),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9)
		{
			pos = transform.position;
			pos.z = hit.point.z+push;
			transform.position = pos;
		}
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),new Vector3(transform.position.x,transform.position.y-0.2f,transform.position.z),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9)
			grnd = 1;
		// A ceiling hit between 0.5 and 1.5 up moves the enemy down so a point 1.5 above its
		// position sits at the hit.
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9)
		{
			pos = transform.position;
			pos.y = hit.point.y-1.5f;
			transform.position = pos;
		}

		M.player.gameObject.layer = layerwas;

		if (mov == 0)
		{
			ai1 += 5*Time.deltaTime;
			// Random.Range with ints excludes the top value, so ai1 restarts at -20 to 9; a lower
			// restart means a longer walk.
			if (ai1 > 30) ai1 = Random.Range(-20,10);
			if (dist1 < 70 || dist3 < 70) xs = 0.15f;
			if (!(dist1 < 70) && !(dist3 < 70)) xs = 0;
			// This gives -1, 0 or 1 and is rerolled every frame until ai1 reaches 25, so the last
			// roll sets the spin.
			if (ai1 < 25) turndir = Random.Range(-1,2);
			// From 25 to 28.5 the enemy stands and spins at 40 degrees per second (0.7 s, 28
			// degrees); from 28.5 to 30 it only stands.
			if (ai1 > 25)
			{
				xs = 0;
				if (ai1 < 28.5f)
				{
					if (turndir > 0) transform.Rotate(0,40*Time.deltaTime,0);
					if (turndir < 0) transform.Rotate(0,-40*Time.deltaTime,0);
				}
			}

			// Within 10 of the player it faces them at speed 0.3, unless it is within 0.5
			// horizontally, where xs keeps its earlier value.
			if (dist1 < 10)
			{
				if (Vector2.Distance(new Vector2(transform.position.x,transform.position.z),new Vector2(M.player.position.x, M.player.position.z)) > 0.5f)
				{
					M.TurnTo(transform,M.player,1.7f);
					xs = 0.3f;
				}
			}

			// Walking on ground with FrontFree 0 or -1 starts a one-second turn toward a random
			// point within ±1000 on x and z.
			if (grnd >= 1 && turn <= 0 && xs > 0 && FrontFree() <= 0)
			{
				turn = 35;
				turnx = Random.Range(-1000,1000);
				turnz = Random.Range(-1000,1000);
			}
			if (turn > 0 && grnd >= 1)
			{
				turn -= 35*Time.deltaTime;
				xs = 0;
				M.TurnToXY(transform,new Vector3(turnx,transform.position.y,turnz),2.0f);
			}
		}

		if (mov <= -1)
		{
			// Grounded with ys below 0, xs steps 0.01 per frame toward 0.
			if (grnd == 1 && xs < 0 && ys < 0) xs += 0.01f;
			if (grnd == 1 && xs > 0 && ys < 0) xs -= 0.01f;
			// ai1 climbs 40 per second; past 25 (0.625 s from 0), if grounded, not rising fast and
			// still alive, the enemy returns to roaming.
			ai1 += 40*Time.deltaTime;
			if (ai1 > 25 && grnd == 1 && mot.movement.velocity.y < 1 && hpis > 0)
			{
				ai1 = 0;
				mov = 0;
				ani = 0;
				dir = 0;
			}

			if (hpis <= 0)
			{
				// At 0 hp hittimer stays at 10, so no further hit registers.
				mot.movement.velocity.y = 0;
				hittimer = 10;
			}

			// A defeated enemy is removed once ai1 passes 15 and it is grounded, or at 50 in any
			// case.
			if (hpis <= 0 && ai1 > 15 && (grnd >= 1 || ai1 >= 50))
			{
				M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z),"star1");
				M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z),"smack1");
				M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z),"cloud1");
				M.PlaySound(M.player,M.sfxouch2);
				Destro();
				return;
			}
		}

		// Unity's Destroy acts after the frame, so the rest of Update still runs.
		if (M.exptimer > 0 && Vector3.Distance(transform.position,M.exppos) <= M.exprange)
		{
			M.PlaySound(M.player,M.sfxouch2);
			Destro();
		}

		if (hittimer > 0) hittimer -= 1;
		// A player in state 6 within 1.9, not rising faster than 2, with buttimer at least 100, is
		// turned 180 degrees while the enemy jumps back (xs -0.4, up 8), squashes wide and loses 1
		// hp.
		if (dist1 <= 1.9f && M.mov == 6 && M.mot.movement.velocity.y < 2 && mov >= -1 && hittimer <= 0)
		{
			psc = M.player.GetComponent<Player>();
			if (psc.buttimer >= 100)
			{
				psc.buttangle = psc.buttangle + 180;
				hittimer = 20;
				mov = -1;
				mot.jumping.jumping = true;
				mot.grounded = false;
				xs = -0.4f;
				mot.movement.velocity.y = 8;
				orig1 = 2;
				orig2 = 0.5f;
				ani = -1;
				goani = "ouch";
				M.TurnToFixed(transform,M.player.transform,200);
				M.Eff(new Vector3(transform.position.x,transform.position.y+0.7f,transform.position.z),"smack1");
				M.PlaySound(M.player,M.sfxouch1);
				hpis -= 1;
			}
		}

		if (dist3 <= 3.2f && mov >= -1 && hittimer <= 0)
		{
			psf = (FattyKitty)M.fatty.transform.GetComponent(typeof(FattyKitty));
			// The fatty counts when vel is 1.1 or more or its vertical speed exceeds 0.8 either
			// way.
			if (psf.vel >= 1.1f || (M.fatty.rigidbody.velocity.y > 0.8f || M.fatty.rigidbody.velocity.y < -0.8f))
			{
				hittimer = 20;
				mov = -1;
				orig1 = 2;
				orig2 = 0.5f;
				ani = -1;
				goani = "ouch";
				M.TurnToFixed(transform,M.fatty.transform,200);
				M.Eff(new Vector3(transform.position.x,transform.position.y+0.7f,transform.position.z),"smack1");
				M.PlaySound(M.fatty,M.sfxouch1);
				hpis -= 10;
			}
		}

		// A player at head height in state 0 or 5 and not rising faster than 3 bounces up at 10,
		// or at 20 after state 5 is reset to 0.
		if (dist2 <= 1.6f)
		{
			if (M.mov == 0 || M.mov == 5)
			{
				if (M.mot.movement.velocity.y < 3 && mov >= -1 && hittimer <= 0)
				{
					M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z),"smack1");
					M.PlaySound(M.player,M.sfxouch1);
					M.mot.jumping.jumping = true;
					M.mot.grounded = false;
					M.mot.movement.velocity.y = 10;
					hittimer = 20;
					psc = M.player.GetComponent<Player>();
					if (M.mov == 5)
					{
						M.mov = 0;
						M.ani = 0;
						M.dir = 0;
						psc.buttimer = 0;
						M.mot.movement.velocity.y = 20;
					}
					// Clears glide, the input angle and the placed point (moved to x -100000),
					// then fixes the jump to the model's facing at low speed.
					psc.glide = 0;
					psc.glidet = 0;
					M.inputangle = -10000;

					pos = M.point.position;
					pos.x = -100000;
					M.point.position = pos;
					M.placedat = null;

					psc.jumptoangle = M.mod.transform.rotation.eulerAngles.y;
					M.mdist = 0.4f;
					psc.spd = 0.1f;
					orig1 = 0.5f;
					orig2 = 2;
				}
			}
		}
		if (dist1 < 1.7f && mov >= 0 && M.mov != 6)
			M.ouch = 1;

		// Each factor eases toward 1 at 2 per second: 2 returns in 0.5 s, 0.5 in 0.25 s.
		if (orig1 < 1) orig1 += 2*Time.deltaTime;
		if (orig2 > 1) orig2 -= 2*Time.deltaTime;
		if (orig1 > 1) orig1 -= 2*Time.deltaTime;
		if (orig2 < 1) orig2 += 2*Time.deltaTime;

		// A hit sets ani to -1, so ouch holds until recovery resets ani.
		if (ani == 0)
		{
			if (xs != 0 && grnd >= 1) goani = "walking";
			if (xs == 0 && grnd >= 1) goani = "stopped";
			if (grnd <= 0 && mot.movement.velocity.y > 0) goani = "jumping";
			if (grnd <= 0 && mot.movement.velocity.y <= 0) goani = "falling";
		}

		if (goani == "walking")
		{
			// Playback follows xs: 0.15 gives 0.355 and 0.3 gives 0.61.
			animation["walking"].speed = xs*1.7f+0.1f;
			animation.CrossFade("walking",0.3f);
		}
		if (goani == "stopped")
		{
			animation["stopped"].speed = 0.2f;
			animation.CrossFade("stopped",0.3f);
		}
		if (goani == "jumping")
		{
			animation["jumping"].speed = 0.3f;
			animation.CrossFade("jumping",0.3f);
		}
		if (goani == "falling")
		{
			animation["falling"].speed = 0.3f;
			animation.CrossFade("falling",0.3f);
		}
		if (goani == "ouch")
		{
			animation["ouch"].speed = 0.3f;
			animation.CrossFade("ouch",0.2f);
		}
	}

	public void Destro()
	{
		// A name with both Coin and Orb spawns both; the default id of -1 spawns nothing.
		if (contains != null && id >= 0)
		{
			if (contains.name.Contains("Coin"))
			{
				Transform cont = (Transform)Object.Instantiate(contains);
				cont.position = transform.position;
				Vector3 pos = cont.position;
				pos.y = pos.y + 0.7f;
				cont.position = pos;
				GetCoin getcoin = cont.GetComponent<GetCoin>();
				getcoin.flyto = flyto;
				getcoin.id = id;
			}
			if (contains.name.Contains("Orb"))
			{
				Transform cont = (Transform)Object.Instantiate(contains,transform.position,Quaternion.Euler(0,-180,90));
				Vector3 pos = cont.position;
				pos.y = pos.y + 0.7f;
				cont.position = pos;
				GetOrb getorb = cont.GetComponent<GetOrb>();
				getorb.flyto = flyto;
				getorb.id = id;
			}
		}

		Object.Destroy(gameObject);
	}

	/// <summary>
	/// Returns 1 when ground lies under points 1 ahead and 0.3 to either side and the way ahead is
	/// clear, 0 when either point lacks ground, and -1 when the forward line hits; enemies are
	/// ignored.
	/// </summary>
	public int FrontFree()
	{
		layerwas = M.player.gameObject.layer;
		M.player.gameObject.layer = 2;

		frontfree = 0;
		// Each Translate is undone straight after, so the transform ends where it began.
		transform.Translate(0.3f,0,1);
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),new Vector3(transform.position.x,transform.position.y-0.6f,transform.position.z),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
			frontfree += 1;
		transform.Translate(-0.3f,0,-1);
		transform.Translate(-0.3f,0,1);
		if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),new Vector3(transform.position.x,transform.position.y-0.6f,transform.position.z),out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
			frontfree += 1;
		transform.Translate(0.3f,0,-1);

		if (frontfree == 1) frontfree = 0;
		if (frontfree == 2) frontfree = 1;

		transform.Translate(0,0.3f,0);
		movv = transform.position;
		// The forward line runs from 0.3 up to 0.8 up and 0.95 ahead.
		transform.Translate(0,0.5f,0.95f);
		if (Physics.Linecast(movv,transform.position,out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
			frontfree = -1;
		transform.Translate(0,-0.8f,-0.95f);

		M.player.gameObject.layer = layerwas;

		return frontfree;
	}

	public void LateUpdate()
	{
		// After Update, x is multiplied by orig1 and y and z by orig2, so (2, 0.5) gives a wide,
		// flat model.
		Vector3 scale = mod.transform.localScale;
		scale.y = scale.y*orig2;
		mod.transform.localScale = scale;
		scale = mod.transform.localScale;
		scale.x = scale.x*orig1;
		mod.transform.localScale = scale;
		scale = mod.transform.localScale;
		scale.z = scale.z*orig2;
		mod.transform.localScale = scale;
	}
}
