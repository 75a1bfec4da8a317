/*
 * Runs a boss fight as a per-frame state machine in LateUpdate. Once the player passes an x
 * threshold, a one-time trigger fires and the fight waits for M.PendingNames to empty before it
 * starts. Each frame after that applies falling and forward motion, then runs the attack state
 * held in ai1. ai2 is that state's timer, and ai3 and ai4 are scratch values for the state. Player
 * hits landed while M.mov is 6 lower M.moonhp, and reaching zero starts a defeat sequence that
 * ends by loading another level. At the end of each frame, the animation named in goani is
 * cross-faded in.
 */
using UnityEngine;
using System; 
[System.Serializable]
public class Bossmoon : MonoBehaviour
{
	public Transform mod;
	public Transform arena;

	public Transform hand1;
	public Transform hand2;
	public Transform torso;
	public Transform head;
	public Transform nose;
	/// <summary>
	/// Fight stage: 0 before the trigger, 1 once it has fired, 2 while the fight runs. LateUpdate
	/// stops early while this is 1 or less.
	/// </summary>
	int go;
	/// <summary>
	/// Floor height, taken from the spawn position. The body is clamped to it and counts as
	/// grounded there.
	/// </summary>
	float ymin;
	/// <summary>
	/// States: 0 roams, 1 to 6 are attacks, -1 is stunned after a nose hit, and -2 is defeated.
	/// </summary>
	float ai1; // battle ai 
	float ai2; // battle timer 
	float ai3; // battle targeter 
	float ai4; // battle float utility 
	/// <summary>
	/// Forward speed along local z, applied by the Translate at the top of the fight code.
	/// </summary>
	float mov;
	/// <summary>
	/// Downward speed. Negative values lift the body. It recovers toward 12 at 10 per second.
	/// </summary>
	float grav;
	/// <summary>
	/// Set to 1 when the body ends the frame's move at or below ymin.
	/// </summary>
	int grnd = 1;
	/// <summary>
	/// Animation chosen by the current state. Only names matched at the end of LateUpdate are
	/// played.
	/// </summary>
	string goani = "stopped";
	int hpis = 3;
	/// <summary>
	/// Cached on the first frame the player is past the x threshold. State 4 reads and writes it.
	/// </summary>
	Player psc;
	public Transform shootball;
	Transform sb;
	ShootForw sbs;
	Quaternion arot;
	Vector3 apos;
	public Transform edino;
	ENDino edinos;
	Transform cr;
	CharacterMotor mot;
	public Transform fallball;
	FallBall fbs;
	/// <summary>
	/// Throttle for the head-hit check. It is set to 2.5 and drains at 5 per second, so checks come
	/// about half a second apart.
	/// </summary>
	float waity;
	int a;
	public Transform rend;
	/// <summary>
	/// Grace time in which body contact neither bounces nor hurts the player. It drains at 30 per
	/// second.
	/// </summary>
	float nohurt;
	/// <summary>
	/// Horizontal distance from the arena centre. Roaming uses it to choose between facing the
	/// player and heading back.
	/// </summary>
	float cdist;
	public Transform part;
	/// <summary>
	/// Next attack state to pick. It cycles 1 to 5; for example, 5 is picked and then wraps to 1.
	/// If it starts at 0, the first pick keeps roaming for another round.
	/// </summary>
	public float goatk;

	void Start ()
	{
		M.PlayAni (mod,"stopped",0.3f,0.2f);
		
		// Spawn height becomes the floor for the whole fight.
		ymin = transform.position.y; 
		arot = arena.rotation;  
		apos = arena.position;
	}
	
	void LateUpdate (){ 
		// Nothing runs during the first 0.3 seconds after the level loads.
		if ( Time.timeSinceLevelLoad < 0.3f ) return;
		// pause 
		if ( M.pause < 2 ) mod.animation.enabled = true;
		// At pause level 2 or higher, animation stops and no timer advances.
		if ( M.pause >= 2 ) {
			mod.animation.enabled = false;
			return;
		}


		if ( M.player.position.x > 456 )
		{
			if ( psc == null ) psc = (Player) M.player.GetComponent(typeof(Player)); 
			// Setting the value before running the trigger makes it fire only once, even while the
			// player stays past the threshold.
			if ( M.GetVal("lastboss") <= 0 )
			{
				M.SetVal("lastboss",1);
				M.RunTrigger("lastboss");
				go = 1;
			}
		}
		
		// Starting the fight sets the music, the battle flag and 100 hit points, or 1 in debug
		// mode.
		if ( go == 1 && M.PendingNames.length <= 0 )
		{
			M.goplay = M.mmus7;
			go = 2;
			M.moonbattle = 1;
			M.moonhp = 100;
			if ( M.debug == 1 ) M.moonhp = 1;
		}
		if ( go <= 1 ) return;

		// Clamping happens before the grounded test, so a body that sinks below ymin lands exactly
		// on it and counts as grounded.
		transform.Translate(0,grav*Time.deltaTime*-1,mov*Time.deltaTime);
		grnd = 0;
		if ( transform.position.y < ymin ) transform.position = new Vector3(transform.position.x,ymin,transform.position.z);
		if ( transform.position.y <= ymin ) grnd = 1; 
		// Example: from -8, grav climbs back to 12 in 2 seconds.
		if ( grav < 12 ) grav += 10*Time.deltaTime;
		if ( grav > 12 ) grav = 12; 

		cdist = Vector2.Distance(new Vector2(transform.position.x,transform.position.z),new Vector2(arena.position.x,arena.position.z));
		
		// attack select 
		if ( ai1 == 0 )
		{ // moving to one of attacking spaces
			if ( ai2 == 0 ) goani = "stopped";
			// Roaming timer grows at 5 per second. An attack is picked after 3 seconds above 33
			// hp, or after 2 seconds at 33 or less.
			ai2 += 5*Time.deltaTime;
			// Within 18 units of the arena centre the boss faces the player; otherwise it walks
			// back toward the centre at speed 3.
			if ( cdist < 18 ) M.TurnToXY(transform,M.player.position,1); 
			if ( cdist >= 18 ) M.TurnToXY(transform,arena.position,1); 
			
			mov = 3;

			if ( ( ai2 > 15 && M.moonhp > 33 ) || ( ai2 >= 10 && M.moonhp <= 33 ) )
			{
				ai1 = goatk;
				goatk += 1; 
				if ( goatk >= 6 ) goatk = 1; 
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
				mov = 0;
			}
		}

		
		// shoot the player multiple times 
		if ( ai1 == 1 )
		{ 
			mov = 0;
			M.TurnToXY(transform,M.player.position,0.5f);
			goani = "atk4";
			// Timer grows at 4 per second here. Each shot window pushes ai2 to its upper edge, so
			// every window fires exactly once. The four shots grow in scale (0.4, 0.6, 0.8, 1) and
			// the attack ends after ai2 passes 16, about 4 seconds.
			ai2 += 4*Time.deltaTime;
			if ( ai2 > 5 && ai2 < 6 )
			{
				sb = (Transform)Instantiate(shootball,hand1.position,hand1.rotation); 
				sbs = (ShootForw)sb.GetComponent(typeof(ShootForw));
				sbs.spd = 1.8f;
				sbs.desttimer = 15;
				sb.localScale = sb.localScale*0.4f;
				sb.LookAt(new Vector3(M.player.position.x,M.player.position.y+1,M.player.position.z));
				ai2 = 6;
				M.PlaySound(transform,M.sfxshot1);
			}
			if ( ai2 > 8 && ai2 < 9 )
			{
				// Shots from hand2 start from hand1's rotation, but LookAt then aims them at the
				// player anyway.
				sb = (Transform)Instantiate(shootball,hand2.position,hand1.rotation); 
				sbs = (ShootForw)sb.GetComponent(typeof(ShootForw));
				sbs.spd = 1.8f;
				sbs.desttimer = 15;
				sb.localScale = sb.localScale*0.6f;
				sb.LookAt(new Vector3(M.player.position.x,M.player.position.y+1,M.player.position.z));
				
				ai2 = 9;
				M.PlaySound(transform,M.sfxshot1);
			}
			if ( ai2 > 10 && ai2 < 11 )
			{
				sb = (Transform)Instantiate(shootball,hand1.position,hand1.rotation); 
				sbs = (ShootForw)sb.GetComponent(typeof(ShootForw));
				sbs.spd = 1.8f;
				sbs.desttimer = 15;
				sb.localScale = sb.localScale*0.8f;
				
				sb.LookAt(new Vector3(M.player.position.x,M.player.position.y+1,M.player.position.z));
				ai2 = 11;
				M.PlaySound(transform,M.sfxshot1);
			}
			if ( ai2 > 12 && ai2 < 13 )
			{
				sb = (Transform)Instantiate(shootball,hand2.position,hand1.rotation); 
				sbs = (ShootForw)sb.GetComponent(typeof(ShootForw));
				sbs.spd = 1.8f;
				sbs.desttimer = 15;
				sb.localScale = sb.localScale*1;
				
				sb.LookAt(new Vector3(M.player.position.x,M.player.position.y+1,M.player.position.z));
				ai2 = 13;
				M.PlaySound(transform,M.sfxshot1);
			}
			
			if ( ai2 > 16 )
			{
				ai1 = 0;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
			}
		}

		
		// spin and summon a dino, or rotate the arena and drop balls 
		if ( ai1 == 2 )
		{ 
			// Spins at 50 degrees per second and puts a star effect at hand1 every fifth of a
			// second.
			transform.Rotate(0,50*Time.deltaTime,0);
			mov = 0;
			goani = "atk1";
			ai2 += 5*Time.deltaTime;
			ai4 += 5*Time.deltaTime;
			if ( ai4 > 1 )
			{
				ai4 = 0;
				M.Eff(hand1.transform.position,"star1"); 
			}
			if ( ai2 > 5 && ai2 < 6 )
			{
				// Range with int bounds yields 0 to 3. So 0 to 2 summons a dino (3 in 4) and 3
				// spins the arena; two or more E_Dino1 enemies force the arena spin.
				ai3 = UnityEngine.Random.Range(0,4);
				GameObject[] ggg = GameObject.FindGameObjectsWithTag("Enemy"); 
				int dinos = 0;
				for ( a = 0; a < ggg.Length; a++ ) { if ( ggg[a].name.Contains("E_Dino1") ) { dinos += 1; } }
				if ( dinos >= 2 ) ai3 = 3;
				ai2 = 6; 
			}

			if ( ai2 > 6 && ai2 < 7 && ai3 <= 2 )
			{
				M.PlaySound(transform,M.sfxshot1);
				ai2 = 7;
				// Summoned dino is launched upward at 14 and marked airborne.
				cr = (Transform)Instantiate(edino,new Vector3(hand1.position.x,hand1.position.y,hand1.position.z),new Quaternion(0,0,0,0)); 
				edinos = (ENDino)cr.GetComponent(typeof(ENDino));
				mot = (CharacterMotor)cr.GetComponent(typeof(CharacterMotor));

				M.TurnToXY(cr,M.player.position,100000); 
				mot.grounded = false;
				mot.movement.velocity.y = 14; 
				mot.jumping.jumping = true;
				edinos.xs = 1;
				edinos.speedstart = 1;
			}

			// Arena branch: the screen shakes while ai2 is between 6 and 30, and the arena turns
			// at 10 degrees per second after 8. Falling balls are thrown at 12, 16 and 20 with
			// different sideways velocities.
			if ( ai2 > 6 && ai2 < 30 && ai3 > 2 )
			{
				M.shake = 5;
				if ( ai2 > 8 ) arena.transform.Rotate(0,10*Time.deltaTime,0);
				
				if ( ai2 > 12 && ai2 < 13 )
				{
					M.PlaySound(transform,M.sfxshot1);
					ai2 = 13;
					cr = (Transform)Instantiate(fallball,new Vector3(hand1.position.x,hand1.position.y,hand1.position.z),new Quaternion(0,0,0,0)); 
					fbs = (FallBall)cr.GetComponent(typeof(FallBall));
					fbs.fallimmediate = true;
					cr.rigidbody.velocity = new Vector3(-2,10,-2);
					fbs.followspeed = 0.05f;
				}
				if ( ai2 > 16 && ai2 < 17 )
				{
					M.PlaySound(transform,M.sfxshot1);
					ai2 = 17;
					cr = (Transform)Instantiate(fallball,new Vector3(hand1.position.x,hand1.position.y,hand1.position.z),new Quaternion(0,0,0,0)); 
					fbs = (FallBall)cr.GetComponent(typeof(FallBall));
					fbs.fallimmediate = true;
					cr.rigidbody.velocity = new Vector3(2,10,-2);
					fbs.followspeed = 0.05f;
				}
				if ( ai2 > 20 && ai2 < 21 )
				{
					M.PlaySound(transform,M.sfxshot1);
					ai2 = 21;
					cr = (Transform)Instantiate(fallball,new Vector3(hand1.position.x,hand1.position.y,hand1.position.z),new Quaternion(0,0,0,0)); 
					fbs = (FallBall)cr.GetComponent(typeof(FallBall));
					fbs.fallimmediate = true;
					cr.rigidbody.velocity = new Vector3(0,10,4);
					fbs.followspeed = 0.05f;
				}
				
			}
			// Summon branch ends about 1.2 seconds after its spawn; the arena branch ends past 35,
			// about 7 seconds in total.
			if ( ai2 > 12 && ai3 <= 2 )
			{
				ai1 = 0;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
			}
			if ( ai2 > 35 && ai3 > 2 )
			{
				ai1 = 0;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
			}
		}

		
		// smack the player around, becomes invisible and multiple hits 
		if ( ai1 == 3 )
		{ 
			// Timeline, at 5 units per second: hide at 2, teleport at 5, reappear at 12, swing at
			// 13, dash at 15, end past 25. ai4 grows at 32 per second, giving a star effect about
			// every 1/32 second while hidden.
			ai2 += 5*Time.deltaTime;
			ai4 += 32*Time.deltaTime; 
			
			if ( ai2 > 2 && ai2 < 3 ) {
				// Effect plays only on the first frame, because the renderer is then off.
				if ( rend.renderer.enabled ) M.Eff(transform.position,"smack1");
				 rend.renderer.enabled = false; 
			}

			if ( ai4 > 1 && ai2 > 2 && ai2 < 12 )
			{
				ai4 = 0;
				M.Eff(new Vector3(head.position.x + UnityEngine.Random.Range(-5,3),head.position.y+ UnityEngine.Random.Range(-5,3),head.position.z+ UnityEngine.Random.Range(-5,3)),"star1"); 
			}

			if ( ai2 > 5 && ai2 < 6 )
			{
				transform.position = M.player.position;
				
				// Standing on the player, facing a random yaw and stepping back 10 places the boss
				// 10 units from the player in a random direction.
				int ry = UnityEngine.Random.Range(0,360);
				Quaternion tq; 
				Vector3 tp; 
				tq = transform.rotation; 
				tp = tq.eulerAngles;
				tp.y = ry;
				tq.eulerAngles = tp; 
				transform.rotation = tq; 
				transform.Translate(0,0,-10);
				M.Eff(transform.position,"smack1");
				ai2 = 7;
			}

			if ( ai2 > 12 && ai2 < 13 )
			{
				rend.renderer.enabled = true;
			}
			
			if ( ai2 > 13 && ai2 < 14 ) 
			{
				// Sound plays only on the frame the animation switches to atk3.
				if ( goani != "atk3" ) M.PlaySound(transform,M.sfxwoosh);
				goani = "atk3"; 
			}
			
			
			// Dash starts at speed 15 and, from ai2 18, drains at 5 per second while above 1.
			if ( ai2 > 15 && ai2 < 16 ) mov = 15;
			if ( ai2 > 15 && ai2 < 24 ) M.TurnToXY(transform,M.player.position,1); 

			if ( ai2 > 18 && ai2 < 30 && mov > 1 ) mov -= 5*Time.deltaTime;  
			
			if ( ai2 > 25 )
			{
				ai1 = 0;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
				mov = 0;
			}

		}
		
		
		// lift the player up and shoot balls 
		if ( ai1 != 4 )  part.particleSystem.enableEmission = false;
		if ( ai1 == 4 )
		{
			ai2 += 5*Time.deltaTime;
			// Particles are started only while ai2 is at most 1, the first fifth of a second. The
			// line above turns emission off in every other state.
			if ( ai2 <= 1 )
			{
				part.particleSystem.emissionRate = 50;
				part.particleSystem.enableEmission = true;
				part.particleSystem.Play();
			}
			
			goani = "magic";
			M.TurnToXY(transform,M.player.position,1.2f); 
			
			// Below y 60 the boss rises at 8. Once above, grav recovers and it sinks again, so it
			// hovers near that height.
			if ( transform.position.y < 60 ) grav = -8; 
			if ( ai2 > 4 ) { 
				psc.glidet = 0; 
				psc.glide = 0;
			}
			// After ai2 passes 4, the player's glide is reset. When M.mov is not negative and is
			// not 5 or 6, the player is pushed upward: below 64, vertical speed gains 50 per
			// second up to 6; below 62, it is set to 9. The boss rises with the player while
			// psc.grnd is at least 1.
			if ( ai2 > 4 )
			if ( M.player.position.y < 64 && M.mov >= 0 && M.mov != 5 && M.mov != 6 ) 
			{
				if ( M.mot.movement.velocity.y < 6 ) M.mot.movement.velocity.y = M.mot.movement.velocity.y + 50*Time.deltaTime;
				M.mot.jumping.jumping = true;
				M.mot.grounded = false; 
				
				if ( psc.grnd >= 1 ) transform.position = new Vector3(transform.position.x,transform.position.y+10*Time.deltaTime,transform.position.z);
			}
			if ( ai2 > 4 )
			if ( M.player.position.y < 62 && M.mov >= 0 && M.mov != 5 && M.mov != 6 ) 
			{
				M.mot.movement.velocity.y = 9;
				M.mot.jumping.jumping = true;
				M.mot.grounded = false; 
				
				if ( psc.grnd >= 1 ) transform.position = new Vector3(transform.position.x,transform.position.y+10*Time.deltaTime,transform.position.z);
			}


			// Two shots fire, at ai2 20 and 26, and the state ends past 35.
			if ( ai2 > 20 && ai2 < 21 )
			{
				M.PlaySound(transform,M.sfxshot1);
				sb = (Transform)Instantiate(shootball,hand1.position,hand1.rotation); 
				sbs = (ShootForw)sb.GetComponent(typeof(ShootForw));
				sbs.spd = 1.8f;
				sbs.desttimer = 15;
				sb.localScale = sb.localScale*0.6f;
				sb.LookAt(new Vector3(M.player.position.x,M.player.position.y+1,M.player.position.z));
				ai2 = 21; 
			}
			
			if ( ai2 > 26 && ai2 < 27 )
			{
				M.PlaySound(transform,M.sfxshot1);
				sb = (Transform)Instantiate(shootball,hand2.position,hand2.rotation); 
				sbs = (ShootForw)sb.GetComponent(typeof(ShootForw));
				sbs.spd = 1.8f;
				sbs.desttimer = 15;
				sb.localScale = sb.localScale*0.6f;
				sb.LookAt(new Vector3(M.player.position.x,M.player.position.y+1,M.player.position.z));
				ai2 = 27; 
			}
			if ( ai2 > 35 )
			{
				ai1 = 0;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
			}
		}
		
		
		// attack multiple times spinning fast 
		if ( ai1 == 5 )
		{ 
			// Spins at 300 degrees per second. From ai2 5 to 20 it slides toward the player by 5
			// per second on x and z separately.
			ai2 += 5*Time.deltaTime;
			goani = "atk2";
			ai4 += 5*Time.deltaTime;
			transform.Rotate(0,300*Time.deltaTime,0);
			
			if ( ai2 > 5 && ai2 < 20 )
			{
				if ( transform.position.x < M.player.position.x ) transform.position = new Vector3(transform.position.x+5*Time.deltaTime,transform.position.y,transform.position.z);
				if ( transform.position.x > M.player.position.x ) transform.position = new Vector3(transform.position.x-5*Time.deltaTime,transform.position.y,transform.position.z);
				if ( transform.position.z < M.player.position.z ) transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+5*Time.deltaTime);
				if ( transform.position.z > M.player.position.z ) transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-5*Time.deltaTime);
				// Sound plays only on the first sliding frame, since grav stays at -5 afterwards.
				if ( grav >= 0 ) M.PlaySound(transform,M.sfxwoosh);
				grav = -5;
			}
			
			// Set after this frame's cap, so the next frame's move uses 20 before the cap lowers
			// it, and it is set to 20 again. The boss drops at 20.
			if ( ai2 > 20 ) grav = 20; 

			if ( ai4 > 1 )
			{
				ai4 = 0;
				M.Eff(transform.position,"cloud1");
			}
			
			// Landing after the slam shakes the screen and always moves to state 6.
			if ( ai2 > 20 && grnd >= 1 ) 
			{
				M.shake = 10;
				ai1 = 6;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
			}
		}

		
		// drop a ball on the player, then rest for a while 
		if ( ai1 == 6 )
		{
			// ai2 is zero only on the first frame, so one ball is spawned 11 units above the
			// player. Rest then lasts 3 seconds.
			if ( ai2 <= 0 )
			{
				cr = (Transform)Instantiate(fallball,new Vector3(M.player.position.x,M.player.position.y+11,M.player.position.z),new Quaternion(0,0,0,0)); 
				M.Eff(cr.position,"cloud1");
				M.Eff(cr.position,"smack1");
				fbs = (FallBall)cr.GetComponent(typeof(FallBall));
				fbs.fallimmediate = true;
				cr.rigidbody.velocity = new Vector3(0,2,0);
				fbs.followspeed = 0.035f;
			}
			
			ai2 += 5*Time.deltaTime;
			mov = 0;
			goani = "rest";
			
			if ( ai2 >= 15 )
			{
				ai1 = 0;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
			}
		}
		
		
		// hit by kick 
		if ( ai1 == -1 )
		{
			// Stunned spin lasts 2 seconds, with a hit effect near the head every fifth of a
			// second.
			transform.Rotate(0,500*Time.deltaTime,0);
			mov = 0;
			goani = "ouch";
			ai2 += 5*Time.deltaTime;
			ai4 += 5*Time.deltaTime;
			if ( ai4 > 1 )
			{
				ai4 = 0;
				M.Eff(new Vector3(head.position.x + UnityEngine.Random.Range(-3,3),head.position.y+ UnityEngine.Random.Range(-3,3),head.position.z+ UnityEngine.Random.Range(-3,3)),"smack1"); 
			}
			if ( ai2 > 10 )
			{
				ai1 = 0;
				ai2 = 0;
				ai3 = 0;
				ai4 = 0;
			}
		}
		
		
		// check for player attacks 
		if ( ai1 >= 0 )
		{
			// Nose hit: while M.mov is 6, within 3.5 of the nose and with buttimer at least 100,
			// it costs 15 hp (floored at 0), stuns the boss and turns buttangle by 180. Because
			// ai1 becomes -1, the head check below is skipped that frame.
			if ( M.mov == 6 )
			{
				if ( Vector3.Distance(nose.position,M.player.position) < 3.5f )
				{
					
					Player plcc;
					plcc = (Player) M.player.GetComponent(typeof(Player));
					if ( plcc.buttimer >= 100 )
					{
						M.moonhp -= 15;
						if ( M.moonhp < 0 ) M.moonhp = 0;
						ai1 = -1;
						ai2 = 0;
						ai3 = 0;
						ai4 = 0;
						plcc.buttangle += 180;
						M.Eff(new Vector3(nose.position.x,nose.position.y+0.3f,nose.position.z),"smack1");
						M.PlaySound(M.player,M.sfxouch1);
					}
				}
			}
		}
		
		if ( waity > 0 ) waity -= 5*Time.deltaTime; 
		// check for player attacks 
		if ( ai1 >= 0 )
		{
			if ( M.mov == 6 )
			{
				// Head hit, at most once per throttle period: it costs 5 hp, returns to roaming
				// and gives a short grace time.
				if ( Vector3.Distance(head.position,M.player.position) < 6 && waity <= 0 )
				{
					waity = 2.5f;
					Player plcc;
					plcc = (Player) M.player.GetComponent(typeof(Player));
					if ( plcc.buttimer >= 100 )
					{
						M.moonhp -= 5;
						if ( M.moonhp < 0 ) M.moonhp = 0; 
						nohurt = 5;
						ai1 = 0;
						ai2 = 0;
						ai3 = 0;
						ai4 = 0;
						
						plcc.buttangle += 180;
						for ( a = 0; a < 15; a++ ) M.Eff(new Vector3(head.position.x + UnityEngine.Random.Range(-3,3),head.position.y+ UnityEngine.Random.Range(-3,3),head.position.z+ UnityEngine.Random.Range(-3,3)),"smack1");
						M.PlaySound(M.player,M.sfxouch1);
					}
				}
			}
		}
		
		// Tested against -2 so the defeat setup runs only once.
		if ( M.moonhp <= 0 && ai1 > -2 )
		{
			ai1 = -2; 
			ai2 = 0;
			ai3 = 0;
			ai4 = 0;
		}
		
		if ( ai1 == -2 )
		{
			mov = 0;
			
			// First defeat frame only: music is set and every object whose name contains Dino,
			// FallBall or Shoot is destroyed with an effect.
			if ( ai2 == 0 )
			{
				M.goplay = M.mnothing;
				GameObject[] ggg = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
				for ( a = 0; a < ggg.Length; a++ )
				{
					if ( ggg[a].name.Contains("Dino") ) { M.Eff(ggg[a].transform.position,"smack1"); Destroy(ggg[a]); }
					if ( ggg[a].name.Contains("FallBall") ) { M.Eff(ggg[a].transform.position,"smack1"); Destroy(ggg[a]); } 
					if ( ggg[a].name.Contains("Shoot") ) { M.Eff(ggg[a].transform.position,"smack1"); Destroy(ggg[a]); }
				}
			} 
			
			if ( grnd >= 1 ) goani = "rest";
			ai2 += 5*Time.deltaTime;
			ai4 += 5*Time.deltaTime;
			
			// ai3 loops from 0 to 3 at 10 per second. Once ai2 passes 60, the body is hidden for
			// the first half of each 0.3-second loop, which makes it blink.
			ai3 += 10*Time.deltaTime;
			if ( ai3 > 3 ) ai3 = 0;
			if ( ai2 > 60 )
			{
				if ( ai3 < 1.5f ) rend.renderer.enabled = false;
				if ( ai3 >= 1.5f ) rend.renderer.enabled = true;
			}
			
			if ( ai4 > 1 && ai2 < 74 )
			{
				ai4 = 0;
				M.Eff(new Vector3(head.position.x + UnityEngine.Random.Range(-3,3),head.position.y+ UnityEngine.Random.Range(-3,3),head.position.z+ UnityEngine.Random.Range(-3,3)),"smack1"); 
				M.Eff(new Vector3(head.position.x + UnityEngine.Random.Range(-3,3),head.position.y+ UnityEngine.Random.Range(-3,3),head.position.z+ UnityEngine.Random.Range(-3,3)),"cloud1");
			}
			// Lines are spoken at ai2 12, 33 and 65. Each one jumps ai2 past its window so it is
			// said once.
			if ( ai2 > 12 && ai2 < 13 )
			{
				ai2 = 13;
				M.SayBG(transform,"Mr. Moon","Nooo...! I have been beaten!");
			}
			if ( ai2 > 33 && ai2 < 34 )
			{
				ai2 = 34;
				M.SayBG(transform,"Mr. Moon","I just... wanted thousands of minions. For myself. I am... The Moon.");
			}
			if ( ai2 > 65 && ai2 < 66 )
			{
				ai2 = 66;
				M.SayBG(transform,"Mr. Moon","...the moon...");
			}
			
			
			// Hidden past 75, fade past 82, then the level loads once, because ai2 jumps to 90.
			if ( ai2 > 75 ) rend.renderer.enabled = false;

			if ( ai2 > 82 )
			{
				M.fadeout = 1;
				M.moonbattle = 0;

				M.mot.movement.velocity.y = 0.05f; 
			}

			if ( ai2 > 87 && ai2 < 90 ) 
			{
				ai2 = 90; 
				M.LoadLevel("outro1"); 
			}
		}
		
		
		// A grace time of 10 lasts a third of a second.
		if ( nohurt > 0 ) nohurt -= 30*Time.deltaTime;
		// Body contact while M.mov is 6 bounces the player and starts the grace time. This runs
		// before the hurt checks below, so a bounce frame does not also hurt.
		if ( ai1 >= 0 && nohurt <= 0 && M.mov == 6 ) 
		{
			if ( Vector3.Distance(M.player.position,transform.position) < 2
			|| Vector3.Distance(M.player.position,torso.position) < 2.3f
			)
			{
				nohurt = 10;
				Player plcc;
				plcc = (Player) M.player.GetComponent(typeof(Player));
				if ( plcc.buttimer >= 100 ) plcc.buttangle += 180;
			}
		}
		
		
		// Hurt checks do not depend on M.mov, only on state, grace time and distance to the body
		// or torso.
		if ( ai1 >= 0 && nohurt <= 0 && Vector3.Distance(M.player.position,transform.position) < 2 ) M.ouch = 1;
		if ( ai1 >= 0 && nohurt <= 0 && Vector3.Distance(M.player.position,torso.position) < 2.3f ) M.ouch = 1;
		
		// Every listed animation is cross-faded at speed 0.2. A goani value not listed here leaves
		// the current animation playing.
		if ( goani == "stopped" ) {
			mod.animation["stopped"].speed = 0.2f;
			mod.animation.CrossFade("stopped",0.2f);
		} 
		if ( goani == "atk1" ) {
			mod.animation[goani].speed = 0.2f;
			mod.animation.CrossFade(goani,0.2f);
		} 
		if ( goani == "atk2" ) {
			mod.animation[goani].speed = 0.2f;
			mod.animation.CrossFade(goani,0.2f);
		} 
		if ( goani == "atk3" ) {
			mod.animation[goani].speed = 0.2f;
			mod.animation.CrossFade(goani,0.2f);
		} 
		if ( goani == "atk4" ) {
			mod.animation[goani].speed = 0.2f;
			mod.animation.CrossFade(goani,0.2f);
		} 
		if ( goani == "ouch" ) {
			mod.animation[goani].speed = 0.2f;
			mod.animation.CrossFade(goani,0.2f);
		} 
		if ( goani == "magic" ) {
			mod.animation[goani].speed = 0.2f;
			mod.animation.CrossFade(goani,0.2f);
		} 
		if ( goani == "rest" ) {
			mod.animation[goani].speed = 0.2f;
			mod.animation.CrossFade(goani,0.2f);
		} 
	} 
	
	void Main () { } 


}
