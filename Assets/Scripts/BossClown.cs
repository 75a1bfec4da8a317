/*
 * Runs a boss fight as a per-frame state machine. Once the player passes z 17 it triggers "boss1"
 * and waits for M.PendingNames to empty before fighting. ai1 selects the state: 0 walks toward the
 * player, then starts the next attack in the cycle 1, 2, 3 (hops, spin, slam with falling balls),
 * and -1 is the hurt spin. After three hits the boss shrinks away, spawns two GetOrb copies of
 * contains and moves scene objects. goani picks the clip crossfaded at the end.
 */
using UnityEngine; using System.Collections;

[System.Serializable]
public class BossClown : MonoBehaviour {
       private int boss1;
       private float ymin;
       private float ai1;
       private float ai2;
       private float ai3;
       private float ai4;
       private float mov; 
       private float grav;
       private int grnd =1;
       private string goani ="stopped";
       public Transform hurthim;
       public Transform hand1;
       public Transform hand2;
       private int hpis=3;
       public Transform fallball;
       public void Start () {
		ymin=transform.position.y;
		transform.animation["stopped"].speed=0.2f;
		
	}
	public Transform contains;
	public int orb1id =2;
	public int orb2id =3;
	private Player psc;
	public int domove=1;
	public void Update () {
		if (M.pause<2) animation.enabled=true;
		if (M.pause>=2) {animation.enabled=false;return;}
		
		if (M.player.position.z>17) if (boss1==0) {
		M.goplay=M.mnothing;
		boss1=1;
		M.RunTrigger("boss1");
		}
		
		if (boss1==1) if (M.PendingNames.length<=0) {M.goplay=M.mmus7;boss1=2;}
		
		
		grnd=0;
		
		if (!(boss1>=2)) return;
		
		// Moves down by grav per second in local space, so negative grav lifts; grav rises 10 per
		// second to 12, so a jump at -12 climbs for 1.2 s.
		transform.Translate(0,grav*Time.deltaTime*-1,mov*Time.deltaTime);
		if (transform.position.y<ymin) {Vector3 yp=transform.position;yp.y=ymin;transform.position=yp;}if (transform.position.y<=ymin) grnd=1;
		if (grav<12) grav=grav+10*Time.deltaTime;
		if (grav>12) grav=12;		
		
		// ai2 grows 5 per second: walk from 1 to 27, then past 28 (about 5.6 s) start attack
		// domove and advance it 1, 2, 3, 1.
		if (ai1==0) {
			ai2=ai2 + 5*Time.deltaTime;
			mov=0;
			if (ai2>1 && ai2<27) {M.TurnTo(transform,M.player,2);mov=2;}
			if (grnd==1 && mov==0) goani="stopped";
			if (grnd==1 && mov!=0) goani="walking";
			if (grnd==0 && grav<=-1) goani="jumping";
			if (grnd==0 && grav>-1) goani="falling";
			if (ai2>28) {ai1=domove;domove++;if (domove>=4) domove=1;ai2=0;ai3=0;ai4=0;}
		}
		
		if (ai1==-1) {
			grav=0;
			mov=0;
			goani="ouch";
			ai2=ai2 + 5*Time.deltaTime;
			transform.Rotate(0,500*Time.deltaTime,0);
			// About ten smack1 per second; integer Random.Range gives x and z offsets from -2 to
			// 1.
			ai3=ai3 + 10*Time.deltaTime;if (ai3>1) {ai3=0;M.Eff(new Vector3(transform.position.x+Random.Range(-2,2),transform.position.y+Random.Range(-0.5f,8.5f),transform.position.z+Random.Range(-2,2)),"smack1");}
			if (ai2>10 && hpis>0) {ai1=0;ai2=0;ai3=0;ai4=0;}
			
			// Runs once, since ai2 is set to 15; shrinking starts past 16.
			if (ai2>12 && ai2<15 && hpis<=0) {
			GameObject.Find("closeouch").SetActive(false);
			ai2=15;
			M.SayBG(transform,"Hell Clown","Borf!! Hell Clown abides!");}
			
			// Scale drops 2.2 per second per axis; once x is below 1 the defeat steps run and the
			// boss is destroyed.
			if (ai2>16) transform.localScale=transform.localScale-new Vector3(2,2,2)*Time.deltaTime*1.1f;
			if (ai2>16) if (transform.localScale.x<1) {M.goplay=M.mmus8;
			float heightis=100000;
			Vector3 yx=GameObject.Find("cylborder2").transform.position;
			yx.y=heightis;
			GameObject.Find("cylborder2").transform.position=yx;
			M.Eff(transform.position,"cloud1");
			
			Vector3 tp;
			Transform todost=Instantiate(contains,transform.position,Quaternion.Euler(0,-180,90)) as Transform;
			tp=todost.position;tp.y=tp.y+0.7f;todost.position=tp;GetOrb plcs=todost.GetComponent<GetOrb>();plcs.flyto=new Vector3(60,39,30);plcs.id=orb1id;
			todost=Instantiate(contains,transform.position,Quaternion.Euler(0,-180,90)) as Transform;
			tp=todost.position;tp.y=tp.y+0.7f;todost.position=tp;plcs=todost.GetComponent<GetOrb>();plcs.flyto=new Vector3(69,39,30);plcs.id=orb2id;
			heightis=38.39f;
			Vector3 y=GameObject.Find("BackShootyDir").transform.position;
			y.y=heightis;
			GameObject.Find("BackShootyDir").transform.position=y;
			M.Eff(GameObject.Find("BackShootyDir").transform.position,"cloud1");
			
			Destroy(gameObject);
			}
		}
		
		if (ai1==1) {
		// Counts only while landed and falling: 2 s on the ground, then a jump at grav -12 and
		// speed 4; the third jump's landing returns to walking.
		if (grnd==1 && grav>0) {
		ai2=ai2 + 5*Time.deltaTime;
		M.TurnTo(transform,M.player,2.2f);
		mov=0;
		}
		if (ai2>10) {grav=-12;ai2=0;mov=4;M.PlaySound(M.player,M.sfxboing2);ai3=ai3+1;}
		M.TurnTo(transform,M.player,0.5f);
		if (grav<=-1) goani="jumping";
		if (grav>-1) goani="falling";
		if (grnd==1) goani="pause";
		if (ai3>=3 && grav>0 && grnd==1) {ai1=0;ai2=0;ai3=0;ai4=0;}
		}
				
		if (ai1==2) {
		ai2=ai2 + 4*Time.deltaTime;
		goani="prep1";
		if (ai2<10) transform.Rotate(0,50*Time.deltaTime,0);
		// After 2.5 s of slow turning it spins back at 500 degrees per second, setting M.ouch
		// while the player is within 2.8 of either hand, until ai2 passes 20.
		if (ai2>10) {
		ai3=ai3 + 7*Time.deltaTime;
		if (ai3>1) {
		ai3=0;
		M.Eff(hand1.position,"smack1");
		M.Eff(hand2.position,"smack1");
		M.PlaySound(M.player,M.sfxouch2);
		}
		}
		if (ai2>10 && Vector3.Distance(M.player.position,hand1.position)<2.8f) M.ouch=1;
		if (ai2>10 && Vector3.Distance(M.player.position,hand2.position)<2.8f) M.ouch=1;
		if (ai2>10) transform.Rotate(0,-500*Time.deltaTime,0);
		if (ai2>20) {ai1=0;ai2=0;ai3=0;ai4=0;}
		}
		// falling
		if (ai1==3) {
		ai2=ai2 + 4*Time.deltaTime;
		goani="jumping";
		// Rises for the first 2.5 s while below 47, chasing at 3.5; the 0.3 speed applies only
		// afterwards.
		if (transform.position.y<47 && ai2<10) grav=-8;
		M.TurnTo(transform,M.player,0.2f);mov=0.3f;
		if (ai2<10) {
		ai4=ai4 + 15*Time.deltaTime;
		if (ai4>1) {
		ai4=0;
		M.Eff(transform.position,"cloud1");
		}
		}
		if (ai2<10) {M.TurnTo(transform,M.player,2.2f);mov=3.5f;}
		if (ai2>10 && grnd==0) {Vector3 dp=transform.position;dp.y=dp.y-8*Time.deltaTime;transform.position=dp;if (transform.position.y<ymin) {dp=transform.position;dp.y=ymin;transform.position=dp;}}
		if (ai2>12 && grnd==1) {
		if (grnd==1) goani="pause";
		if (ai3==0) M.PlaySound(M.player,M.sfxbam1);
		M.shake=5;
		ai3=ai3 + 5*Time.deltaTime;
		// Snapping ai3 to 2, 6 and 9 spawns each fallball once as ai3 passes 1, 5 and 8, at
		// integer offsets -8 to 7 around a fixed point; the state ends past ai3 30.
		if (ai3>1 && ai3< 2) {ai3=2;Instantiate(fallball,new Vector3(64.5f + Random.Range(-8,8),50,29.5f + Random.Range(-8,8)),transform.rotation);}
		if (ai3>5 && ai3< 6) {ai3=6;Instantiate(fallball,new Vector3(64.5f + Random.Range(-8,8),50,29.5f + Random.Range(-8,8)),transform.rotation);}
		if (ai3>8 && ai3< 9) {ai3=9;Instantiate(fallball,new Vector3(64.5f + Random.Range(-8,8),50,29.5f + Random.Range(-8,8)),transform.rotation);}
		}
		if (ai2>12 && grnd==1 && ai3>30) {ai1=0;ai2=0;ai3=0;ai4=0;}	
		}
		
		
		
		// A hit needs an attack, M.mov 6, the player within 2.8 of hurthim and buttimer of at
		// least 100; it costs one of 3 hp and enters -1, where no further hit lands.
		if (ai1>0) if (M.mov==6) if (Vector3.Distance(hurthim.position,M.player.position)<2.8f) {
		psc=M.player.GetComponent<Player>();
		if (psc.buttimer>=100) {
		hpis--;
		ai1=-1;ai2=0;ai3=0;ai4=0;
		psc.buttangle=psc.buttangle+180;
		M.Eff(new Vector3(hurthim.position.x,hurthim.position.y+0.3f,hurthim.position.z),"smack1");
		M.PlaySound(M.player,M.sfxouch1);
		}		
		}
		
		// goani persists across frames, so states that do not set it keep the previous clip.
		if (goani=="stopped") {transform.animation["stopped"].speed=0.2f;transform.animation.CrossFade("stopped",0.2f);}
		if (goani=="walking") {transform.animation["walking"].speed=0.3f;transform.animation.CrossFade("walking",0.4f);}
		if (goani=="falling") {transform.animation["falling"].speed=0.3f;transform.animation.CrossFade("falling",0.55f);}
		if (goani=="jumping") {transform.animation["jumping"].speed=0.3f;transform.animation.CrossFade("jumping",0.2f);}
		if (goani=="ouch") {transform.animation["ouch"].speed=0.3f;transform.animation.CrossFade("ouch",0.2f);}
		if (goani=="prep1") {transform.animation["prep1"].speed=0.1f;transform.animation.CrossFade("prep1",0.2f);}
		if (goani=="turn") {transform.animation["turn"].speed=0.25f;transform.animation.CrossFade("turn",0.2f);}
		if (goani=="bash") {transform.animation["bash"].speed=0.3f;transform.animation.CrossFade("bash",0.2f);}
		if (goani=="pause") {transform.animation["pause"].speed=0.2f;transform.animation.CrossFade("pause",0.2f);}
		
	}
	
}
