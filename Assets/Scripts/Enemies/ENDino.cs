/*
 * Runs a dinosaur enemy each frame. Update measures its distance to M.player and M.fatty, turns
 * the local step (xs, ys) into a world direction for the CharacterMotor, and pushes the body off
 * nearby walls. It then runs either the wandering state (mov 0) or the knocked-back state (mov -1
 * or below). After that it settles hits from the player and the fatty, bounces the player off its
 * head and picks an animation. FrontFree probes ahead for ground and walls to start turns. Destro
 * drops the contained pickup and destroys the object, and LateUpdate applies the orig1/orig2
 * squash that Update eases back to 1.
 */
using UnityEngine;

[System.Serializable]
public class ENDino : MonoBehaviour {
	public Transform contains;
	public int id=-1;
	public Vector3 flyto=new Vector3(0,0,0);
	public float xs;
	public float ys;
	public int grnd;
	public string goani="";
	public int speedstart;
	public float pushyoff=.15f;
	public float push=.5f;
	public Transform mod;
	public float grndystart=.3f;
	public float grndyend=-.2f;
	/// <summary>
	/// ai1 is the state timer: it counts up slowly while wandering and fast while knocked back; ai2
	/// to ai4 are only ever reset.
	/// </summary>
	public float ai1;
	public float ai2;
	public float ai3;
	public float ai4;
	private float turndir;
	/// <summary>
	/// 0 wanders; -1 is knocked back or airborne after a hit; hit checks require mov &gt;= -1.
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
	/// Squash factors: orig1 scales x and orig2 scales y and z in LateUpdate; 1 means no squash.
	/// </summary>
	private float orig1=1;
	private float orig2=1;
	/// <summary>
	/// Hit points: a player hit takes 3, a fatty hit 10, a bounce 1 or 2, so one player hit on the
	/// default 2 leaves -1, which is dead.
	/// </summary>
	public int hpis=2;
	public int hittimer;
	private RaycastHit hit;
	private int layerwas;
	private Vector3 movv;
	private float dist1;
	private float dist2;
	private float dist3;
	private FattyKitty psf;
	public void Start () {
		//look for Charactermotor
		mot=transform.GetComponent<CharacterMotor>();
		orig1=1;
		orig2=1;
	}
	public void Update () {
		// Skips the first 0.3 s after a level loads.
		if(Time.timeSinceLevelLoad<0.3f)return;
		
		if(M.pause<2){
		animation.enabled=true;
		}
		// At pause level 2 or higher the animation freezes and all logic is skipped.
		if(M.pause>=2){animation.enabled=false;return;}
			
		// dist2 is measured from a point 1.1 above the body, so it detects the player near its
		// head; the position is shifted and restored within this frame.
		dist1=Vector3.Distance(transform.position, M.player.position);
		transform.position=new Vector3(transform.position.x,transform.position.y+1.1f,transform.position.z);
		dist2=Vector3.Distance(transform.position, M.player.position);
		transform.position=new Vector3(transform.position.x,transform.position.y-1.1f,transform.position.z);
		dist3=Vector3.Distance(transform.position, M.fatty.position);
		//make it move
	movv=transform.position;
	transform.Translate(0,ys,xs);
	movv=transform.position-movv;
	transform.Translate(0,ys*(-1),xs*(-1));
	mot.inputMoveDirection=movv;
// Cleared each frame and set only by the ground linecast below.
grnd=0;

//dont touch player


layerwas=M.player.gameObject.layer;
// Layer 2 is Unity's Ignore Raycast layer, so these default-mask linecasts pass through the player
// until the layer is restored.
M.player.gameObject.layer=2;
	//hit side of he ssbox
		if(Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x+push,transform.position.y+pushyoff,transform.position.z),out hit) &&hit.collider!=this.collider&&hit.collider.gameObject.layer!=9){
		
		// Snaps back so a wall found within push stays exactly push away; with push 0.5 and a hit
		// at x 10, x becomes 9.5.
		transform.position=new Vector3(hit.point.x-push,transform.position.y,transform.position.z);
		}
		if(Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x-push,transform.position.y+pushyoff,transform.position.z),out hit)&&hit.collider!=this.collider&&hit.collider.gameObject.layer!=9){
		
		transform.position=new Vector3(hit.point.x+push,transform.position.y,transform.position.z);
		}
		if(Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z+push),out hit)&&hit.collider!=this.collider&&hit.collider.gameObject.layer!=9){
		
		transform.position=new Vector3(transform.position.x,transform.position.y,hit.point.z-push);
		}
		if(Physics.Linecast(new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z),new Vector3(transform.position.x,transform.position.y+pushyoff,transform.position.z-push),out hit)&&hit.collider!=this.collider&&hit.collider.gameObject.layer!=9){
		
		transform.position=new Vector3(transform.position.x,transform.position.y,hit.point.z+push);
		}
		// Ground check from 0.5 above to 0.09 below the pivot.
		if(Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),new Vector3(transform.position.x,transform.position.y-0.09f,transform.position.z),out hit)&&hit.collider!=this.collider&&hit.collider.gameObject.layer!=9){
		grnd=1;
		
		}
		
		//set player back
		M.player.gameObject.layer=layerwas;
		
//automatic movement
		if(mov==0){
		// At 5 per second: below 25 it walks and rolls turndir each frame, from 25 to 28.5 it
		// stops and turns at 40°/s, and above 30 it restarts at a random -20..9.
		ai1=ai1+5*Time.deltaTime;
		
		

		if(ai1>30)ai1=Random.Range(-20,10);
		// Walks only while the player or the fatty is within 70.
		if(dist1<70||dist3<70)xs=0.15f;
		if(dist1>=70&&dist3>=70)xs=0;
		if(ai1<25)turndir=Random.Range(-1,2);
		if(ai1>25){
		xs=0;
		if(ai1<28.5f){
		if(turndir>0)transform.Rotate(0, 40*Time.deltaTime, 0);
		if(turndir<0)transform.Rotate(0, -40*Time.deltaTime, 0);
		}
		}
		
		//player loses track
		if(dist1<6)if(Vector2.Distance(new Vector2(transform.position.x,transform.position.z),new Vector2(M.player.position.x,M.player.position.z))>0.5f){
		// Within 6 of the player it chases, unless it stands almost exactly under or over the
		// player.
		M.TurnTo(transform,M.player, 1.7f);
		xs=0.15f;
		}
		
		//turn around
		if(grnd>=1)speedstart=0;
		// FrontFree 0 (a ledge) or -1 (a wall) starts a one-second turn (30 at 30 per second)
		// toward a random point within ±1000, with xs held at 0.
		if(grnd>=1&&turn<=0&&xs>0&&FrontFree()<=0){
		turn=30;
		turnx=Random.Range(-1000, 1000);
		turnz=Random.Range(-1000, 1000);
		}
		if(turn>0&&grnd>=1){
		turn=turn-30*Time.deltaTime;
		xs=0;
		M.TurnToXY(transform, new Vector3(turnx,transform.position.y,turnz), 2);
		}
		
		//random update speed
		if(speedstart>0)xs=0.36f;
		
		
		}
		

//flying movement
		if(mov<=-1){
		//turn
		if(grnd==1&&xs<0&&ys<0)xs=xs+0.01f;
		// While grounded with a negative ys, xs is pulled toward zero by 0.01 per frame.
		if(grnd==1&&xs>0&&ys<0)xs=xs-0.01f;
		//go home
		ai1=ai1+40*Time.deltaTime;
		
		// At 40 per second ai1 passes 25 about 0.63 s after a hit; once it is landed, not rising
		// and alive, it returns to wandering.
		if(ai1>25&&grnd==1&&mot.movement.velocity.y<1&&hpis>0){
		ai1=0;
		mov=0;
		ani=0;
		dir=0;
		}
		// A dead enemy stops rising, and hittimer is held at 10 so no new hit can register.
		if(hpis<=0){
		mot.movement.velocity.y=0;
		hittimer=10;
		}
		//die
		if(hpis<=0&&ai1>15)if(grnd>=1||ai1>=50){
		// It dies once ai1 passes 15 and it has landed, or after ai1 reaches 50 in any case; the
		// return avoids running on after destruction.
		M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z), "star1");
		M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z), "smack1");
		M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z), "cloud1");
		M.PlaySound(M.player, M.sfxouch2);
		Destro();
		return;
		}
		}//end of bat ai
		if(M.exptimer>0&&Vector3.Distance(transform.position,M.exppos)<=M.exprange){
		M.PlaySound(M.player, M.sfxouch2);
		Destro();
		}


//get hit by player
if(hittimer>0)hittimer--;
// The player hits it only in mode 6 with upward speed below 2, and only after psc.buttimer reaches
// 100; hittimer then blocks repeats for 20 frames.
if(dist1<=1.6f){
if(M.mov==6&&M.mot.movement.velocity.y<2){
if(mov>=-1){
if(hittimer<=0){
psc=M.player.GetComponent<Player>();
if(psc.buttimer>=100){
psc.buttangle=psc.buttangle+180;
hittimer=20;
mov=-1;
mot.jumping.jumping=true;
mot.grounded=false;
xs=-0.4f;
mot.movement.velocity.y=8;
orig1=2;
orig2=0.5f;
ani=-1;
goani="ouch";
M.TurnToFixed(transform, M.player.transform, 200);
M.Eff(new Vector3(transform.position.x,transform.position.y+0.7f,transform.position.z), "smack1");
M.PlaySound(M.player, M.sfxouch1);
//minus three hp
hpis=hpis-3;
}
}
}
}
}

if(dist3<=3&&mov>=-1){
if(hittimer<=0){
psf=M.fatty.transform.GetComponent<FattyKitty>();
if(psf.vel>=1.1f||M.fatty.rigidbody.velocity.y>0.8f||M.fatty.rigidbody.velocity.y<-0.8f){
hittimer=20;
mov=-1;
orig1=2;
orig2=0.5f;
ani=-1;
goani="ouch";
M.TurnToFixed(transform, M.fatty.transform, 200);
M.Eff(new Vector3(transform.position.x,transform.position.y+0.7f,transform.position.z), "smack1");
M.PlaySound(M.fatty, M.sfxouch1);
//minus ten hp
hpis=hpis-10;
}
}
}



//kill player
if(dist2<=1.2f){
// Bounce on the head: in mode 0 the player is launched at 10 and it loses 1 hp. In mode 5 the
// launch is 20, the player's mode resets and it loses 2 hp, so a dino with 2 hp dies in one
// bounce.
if(M.mov==0||M.mov==5){
if(M.mot.movement.velocity.y<3){
if(mov>=-1)if(hittimer<=0){
//effect
M.Eff(new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z), "smack1");
M.PlaySound(M.player, M.sfxouch1);
//minus one hp
hpis--;
hittimer=20;
M.mot.jumping.jumping=true;
M.mot.grounded=false;
M.mot.movement.velocity.y=10;
psc=M.player.GetComponent<Player>();
if(M.mov==5){
hpis--;
M.mov=0;
M.ani=0;
M.dir=0;
psc.buttimer=0;
M.mot.movement.velocity.y=20;
}
psc.glide=0;
psc.glidet=0;
M.inputangle=-10000;
M.point.position=new Vector3(-100000,M.point.position.y,M.point.position.z);
M.placedat=null;

psc.jumptoangle=M.mod.transform.rotation.eulerAngles.y;
M.mdist=0.4f;
psc.spd=0.1f;
// A bounce squashes it tall and thin (0.5, 2); a hit from the player or the fatty squashes it wide
// (2, 0.5).
orig1=0.5f;
orig2=2;
mov=-1;
ai1=0;ai2=0;ai3=0;ai4=0;
xs=0;
}
}


}
}




//punich
if(dist1<1.2f&&mov>=0&&M.mov!=6)M.ouch=1;


//squash effect
if(orig1<1)orig1=orig1+2*Time.deltaTime;
// Each factor eases toward 1 at 2 per second, so 2 returns to 1 in about 0.5 s.
if(orig2>1)orig2=orig2-2*Time.deltaTime;
if(orig1>1)orig1=orig1-2*Time.deltaTime;
if(orig2<1)orig2=orig2+2*Time.deltaTime;
//ANIMATE

if(ani==0){
// The animation is chosen from movement only while ani is 0; ani -1 keeps "ouch" playing.
if(xs!=0&&grnd>=1)goani="walking";
if(xs==0&&grnd>=1)goani="stopped";
if(grnd<=0&&mot.movement.velocity.y>0)goani="jumping";
if(grnd<=0&&mot.movement.velocity.y<=0)goani="falling";
}

if(goani=="walking"){
// Walking speed follows xs: 0.15 plays at 0.49 and 0.36 at about 1.04.
animation["walking"].speed=xs*2.6f+0.1f;
animation.CrossFade("walking",0.3f);
}
if(goani=="stopped"){
animation["stopped"].speed=0.2f;
animation.CrossFade("stopped",0.3f);
}

if(goani=="jumping"){
animation["jumping"].speed=0.3f;
animation.CrossFade("jumping",0.3f);
}

if(goani=="falling"){
animation["falling"].speed=0.3f;
animation.CrossFade("falling",0.3f);
}

if(goani=="ouch"){
animation["ouch"].speed=0.3f;
animation.CrossFade("ouch",0.2f);
}







	}//end of update
	
	
	
	
	/// <summary>
	/// The pickup is spawned only when contains is set and id is 0 or higher, and its type is
	/// chosen by a name substring. It is placed 0.7 up and receives flyto and id.
	/// </summary>
	public void Destro() {
	
	
	
	//get something when dead
	if(contains!=null&&id>=0){
	
	//coins
	if(contains.name.Contains("Coin")){
	Transform spcoin = Instantiate(contains) as Transform;
	spcoin.position=transform.position;
	spcoin.position=new Vector3(spcoin.position.x,spcoin.position.y+0.7f,spcoin.position.z);
	GetCoin cset = spcoin.GetComponent<GetCoin>();
	cset.flyto=flyto;
	cset.id=id;
	}
	
	//orbs
	if(contains.name.Contains("Orb")){
	Transform sporb = Instantiate(contains, transform.position, Quaternion.Euler(0,-180,90)) as Transform;
	sporb.position=new Vector3(sporb.position.x,sporb.position.y+0.7f,sporb.position.z);
	GetOrb oset = sporb.GetComponent<GetOrb>();
	oset.flyto=flyto;
	oset.id=id;
	}
	
	}
	
	// Runs whether or not a pickup was spawned.
	Destroy(gameObject);
	}
	/// <summary>
	/// Returns 1 when ground lies under both probes 0.9 ahead and 0.3 to each side, 0 when either
	/// probe misses, and -1 when a forward-up cast hits a wall. Self, layer 9 and Enemy-tagged
	/// colliders are ignored.
	/// </summary>
	public int FrontFree () {
	//dont touch player
	layerwas=M.player.gameObject.layer;
	M.player.gameObject.layer=2;
		frontfree=0;
		transform.Translate(0.3f,0,0.9f);
		
	if( Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z), new Vector3(transform.position.x,transform.position.y-0.6f,transform.position.z),out hit)&&hit.collider!=collider&&hit.collider.gameObject.layer!=9&&!hit.transform.CompareTag("Enemy")){
		frontfree=frontfree+1;
		}
		transform.Translate(-0.3f,0,-0.9f);
		
		transform.Translate(-0.3f,0,0.9f);
		
		if( Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z), new Vector3(transform.position.x,transform.position.y-0.6f,transform.position.z),out hit)&&hit.collider!=collider&&hit.collider.gameObject.layer!=9&&!hit.transform.CompareTag("Enemy")){
		frontfree=frontfree+1;
		}
		transform.Translate(0.3f,0,-0.9f);
		if(frontfree==1)frontfree=0;
		if(frontfree==2)frontfree=1;
		
	// These three translates add up to zero height (0.3 + 0.5 - 0.8), so the body returns to where
	// it started.
	transform.Translate(0,0.3f,0);
	
	movv=transform.position;
	transform.Translate(0,0.5f,0.8f);
	if(Physics.Linecast(movv, transform.position,out hit)&&hit.collider!=this.collider&&hit.collider.gameObject.layer!=9&&!hit.transform.CompareTag("Enemy")){
	frontfree=-1;
	}
	transform.Translate(0,-0.8f,-0.8f);
	
//set player back
M.player.gameObject.layer=layerwas;
return frontfree;
	
	}
	
	public void LateUpdate(){
	// Multiplies the model's current scale by the squash factors after Update has run.
	mod.transform.localScale=new Vector3(mod.transform.localScale.x,mod.transform.localScale.y*orig2,mod.transform.localScale.z);
	mod.transform.localScale=new Vector3(mod.transform.localScale.x*orig1,mod.transform.localScale.y,mod.transform.localScale.z);
	mod.transform.localScale=new Vector3(mod.transform.localScale.x,mod.transform.localScale.y,mod.transform.localScale.z*orig2);
	}//end of late update
}
