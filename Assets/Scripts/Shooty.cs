/*
 * A pad that catches whichever character is in focus: the player within catchdist, or the fatty
 * within 1.6 times catchdist. The caught character is pulled to the pad's centre, and a tap or
 * Fire1 launches it. Update does the catching and launching, and FixedUpdate applies the fatty's
 * launch velocity stored in physmov. ignore acts as a cooldown after each launch so the pad does
 * not recatch at once.
 */
using UnityEngine;

[System.Serializable]
public class Shooty : MonoBehaviour {
	public Transform main;
	float ignore;
	public float catchdist;
	float dist;
	Player psc;
	public float jheight;
	public float jforw;
	public float physstr;
	public float physheight;
	public Transform dot;
	Vector3 physmov;
	public bool turnfatty;
	public bool turnnormal;
	float t1;
	public Shooty() {
	catchdist=1.5f;
	jheight=30;
	jforw=1;
	physstr=6;
	physheight=6;
	physmov=new Vector3(0, 0, 0);
	}
	
	public void Start () {
	
	}
	
	public void FixedUpdate () {
	    Transform newobject;
		// physmov is filled in Update and applied here once, then cleared, so the launch velocity
		// lands on a physics step.
		if (physmov!=new Vector3(0, 0, 0)) {
			M.fatty.rigidbody.velocity=physmov;
			physmov=new Vector3(0, 0, 0);
			}
		
		if (Time.timeSinceLevelLoad<0.2f) return;
		
		
		if (dist<catchdist*0.8f && M.mov>=0 && ignore<=0) {
			// t1 counts physics steps, so a dot spawns under main on every third step while
			// something is held.
			t1+=1;
			
			if (t1>2) {
				t1=0;
			
				newobject=(Transform)Instantiate(dot, main.position, main.rotation);
				newobject.parent=main;
				}
			}
		}
	
	
	public void Update() {
	    Vector3 f;
	    Vector3 i;
	    Vector3 l;
	    Vector3 o;
	    Vector3 r;
	    Vector3 a;
	    Vector3 b;
	    Vector3 d;
	    Vector3 y;
	    Vector3 ab;
	    Vector3 ac;
	    Quaternion ad;
	    Vector3 al;

		if (Time.timeSinceLevelLoad<0.2f) return;
		if (M.pause>=2) return;
		dist=Vector3.Distance(M.player.position, this.transform.position);
		
		if (M.focon==M.fatty) dist=Vector3.Distance(M.fatty.position, this.transform.position);
			
		if (dist>50) return;
		this.transform.Rotate(0, 90*Time.deltaTime, 0);
		if (this.transform.localScale!=new Vector3(1, 1, 1)) this.transform.localScale=new Vector3(1, 1, 1);

		if (dist<catchdist*1.6f && M.mov>=0 && ignore<=0 && M.focon==M.fatty) {
			if (M.focon==M.fatty && turnnormal) {
				M.GoPlayer();
				M.focon.position=this.transform.position;
				}
			
			if (this.transform.localScale!=new Vector3(1.4f, 1.4f, 1.4f)) this.transform.localScale=new Vector3(1.4f, 1.4f, 1.4f);
				
			// Zeroes horizontal velocity and nearly all vertical velocity, holding the fatty still
			// while it is eased toward the pad.
			f=M.fatty.rigidbody.velocity;
			f.y=0.1f;
			M.fatty.rigidbody.velocity=f;
			
			i=M.fatty.rigidbody.velocity;
			i.z=0;
			M.fatty.rigidbody.velocity=i;
			
			l=M.fatty.rigidbody.velocity;
			l.x=0;
			M.fatty.rigidbody.velocity=l;
			
			// The pad is lowered by 0.1 only as the Slerp target and then raised back, so the
			// fatty settles slightly below the centre.
			o=this.transform.position;
			o.y=this.transform.position.y - 0.1f;
			this.transform.position=o;
			M.fatty.position = Vector3.Slerp(M.fatty.position, this.transform.position, 15*Time.deltaTime);
			r=this.transform.position;
			r.y=this.transform.position.y + 0.1f;
			this.transform.position=r;
		
			if (M.mtap>0 || Input.GetButtonDown("Fire1")) {
				M.PlaySound(M.fatty, M.sfxjump);
				M.Eff(this.transform.position, "smack1");
				ignore=10;
				M.mtap=0;
				// Translating main by physstr and measuring the change gives main's forward
				// direction times physstr, and main is then put back. For example, physstr 6 and
				// physheight 6 facing world +z give physmov (0,6,6).
				a=main.position;
				main.Translate(0, 0, 1*physstr);
				b=main.position;
				b-=a;
				main.position=a;
				physmov=b;
				physmov.y+=physheight;
				}
			}
		// ignore falls by 10 per second, so a value of 10 lasts about one second.
		if (ignore>0) ignore-=10*Time.deltaTime;

		if (dist<catchdist && M.mov>=0 && ignore<=0 && M.focon==M.player) {
			if (M.focon==M.player && turnfatty) {
				M.GoFatty();
				M.focon.position=this.transform.position;
				}
			
			psc=(Player)M.player.GetComponent(typeof(Player));
			
			// mov 500 marks the player as held by a pad and 510 marks a launch with forward
			// motion; both return to 0 at the end of Update once the player is grounded and not
			// rising faster than 2.
			M.mov=500; M.ani=0; M.dir=0;
			M.mot.movement.velocity.y=0;
			M.mot.movement.velocity.x=0;
			M.mot.movement.velocity.z=0;
			M.mot.grounded=false;
			M.mot.jumping.jumping=true;
				
			d=this.transform.position;
			d.y=this.transform.position.y - 0.5f;
			this.transform.position=d;
			M.player.position = Vector3.Slerp(M.player.position, this.transform.position, 15*Time.deltaTime);
			y=this.transform.position;
			y.y=this.transform.position.y + 0.5f;
			this.transform.position=y;
			

			if ((M.mtap>0 && M.mtap<6.3f) || Input.GetButtonDown("Fire1")) {
				M.PlaySound(M.player, M.sfxjump);
				M.Eff(this.transform.position, "smack1");
				ignore=10;
				M.mot.movement.velocity.y=jheight;
				M.mov=0;
				psc.jumptoangle=M.mod.transform.rotation.eulerAngles.y;
				if (M.nogoal==1) psc.jumptoangle=M.jangle-90+Camera.main.transform.eulerAngles.y;
				if (Input.GetButton("Fire1")) psc.jumptoangle=-1000;
				// The forward push is skipped when main's x rotation is 270 and this object has no
				// x or z rotation, or when the object's name contains Up.
				if (main.rotation.eulerAngles.x!=270 || (this.transform.rotation.z!=0 || this.transform.rotation.x!=0)) if (this.transform.name.Contains("Up")==false) {
					psc.grnd=0;
					M.mov=510;
					// Uses the same translate-and-restore step with jforw; the result becomes both
					// the input direction and the velocity, with vertical speed then set to
					// jheight and the model turned to main's yaw.
					ab=main.position;
					main.Translate(0, 0, 1*jforw);
					ac=main.position;
					ac-=ab;
					main.position=ab;
					psc.jumptoangle=main.rotation.eulerAngles.y;
					ad=M.mod.transform.rotation;
					al=ad.eulerAngles;
					al.y=main.rotation.eulerAngles.y;
					ad.eulerAngles=al;
					M.mod.transform.rotation=ad;
					M.mot.grounded=false;
					M.mot.inputMoveDirection=ac;
					M.mot.movement.velocity=ac;
					M.mot.movement.velocity.y=jheight;
					M.mtap=0;
					}
				}
			}
		if (M.mov==500 || M.mov==510) {
			psc=(Player)M.player.GetComponent(typeof(Player));
			if (psc.grnd==1 && M.mot.movement.velocity.y<2) {
				if (M.mov==500 || M.mov==510) M.mov=0;
				}
			}
		
		}
	
	public void Main () {
	}
	}
