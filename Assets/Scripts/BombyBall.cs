/*
 * Moves a kickable ball that explodes on a timer. Each physics step it freezes while M.pause is 2
 * or more, applies startvel once, adds extra downward force and ground friction. While gobomb is
 * set it counts t2 toward a blast that fills M's exp fields and destroys the ball.
 */
using UnityEngine; using System.Collections;

[System.Serializable]
public class BombyBall : MonoBehaviour {
       public float ai;
       private int waspaused;
       private Vector3 wasvel;
       private int t1;
       public float jheight=8;
       public Transform model;
       public float kickdist=1.5f;
       public float range=3f;
       public bool gobomb=true;
       public Transform lighted;
       private float distToGround;
       private int btimer;
       public int bouncetimes=3;
       public Vector3 startvel=new Vector3(0,0,0);
       private int didvel;
       private Quaternion rotwas;
       private Vector3 kickvel;
       public int t2;
       public void Start () {
		distToGround = collider.bounds.extents.y + 0.3f;
		lighted.renderer.enabled=false;
	}
	public void FixedUpdate () {
	if (Time.timeSinceLevelLoad<0.3f) return;
		
		// Restores the pre-pause velocity on two steps (waspaused 2, then 1); the save below
		// re-records that same value in between.
		if (waspaused>=1) {waspaused--;rigidbody.useGravity=true;rigidbody.velocity=wasvel;}	
		if (M.pause<2) wasvel=rigidbody.velocity;
		if (M.pause>=2) {waspaused=2;
		rigidbody.velocity=new Vector3(0,0,0);
		rigidbody.angularVelocity=new Vector3(0,0,0);
		rigidbody.useGravity=false;
		return;}
		if (didvel<=0) {didvel++;rigidbody.AddForce(startvel,ForceMode.VelocityChange);}
		rigidbody.AddForce(new Vector3(0, -0.2f, 0),ForceMode.Impulse);
		
	if (IsGrounded()==true) {
	Vector3 v;
	// Friction: x and z each move 0.15 toward zero, then values within ±0.15 snap to zero; e.g.
	// 0.25 becomes 0.10, then 0.
	if (rigidbody.velocity.x>0) {v=rigidbody.velocity;v.x=v.x-0.15f;rigidbody.velocity=v;}
	if (rigidbody.velocity.x<0) {v=rigidbody.velocity;v.x=v.x+0.15f;rigidbody.velocity=v;}
	if (rigidbody.velocity.z>0) {v=rigidbody.velocity;v.z=v.z-0.15f;rigidbody.velocity=v;}
	if (rigidbody.velocity.z<0) {v=rigidbody.velocity;v.z=v.z+0.15f;rigidbody.velocity=v;}
	

	if (rigidbody.velocity.x>-0.15f && rigidbody.velocity.x<0.15f) {v=rigidbody.velocity;v.x=0;rigidbody.velocity=v;}
	if (rigidbody.velocity.z>-0.15f && rigidbody.velocity.z<0.15f) {v=rigidbody.velocity;v.z=0;rigidbody.velocity=v;}
	
        }
	if (gobomb==true && !lighted.renderer.enabled) lighted.renderer.enabled=true;
	if (gobomb==true) t2++;
	// While M.exptimer is above zero the blast waits; t2 keeps rising, so the blast fires on the
	// first step that is allowed.
	if (t2>200) if (M.exptimer<=0) {
	M.exptimer=10;
	M.exppos=transform.position;
	M.exprange=range;
	int f2;
	int f2b=0;
	for (f2=0;f2<20;f2++) {
	f2b++;
	// f2b alternates 1, 0, so cloud1 spawns on 10 of the 20 passes.
	if (f2b==2) f2b=0;
	M.Eff(new Vector3(transform.position.x+Random.Range(range*-0.5f,range*0.5f),transform.position.y+Random.Range(range*-0.5f,range*0.5f),transform.position.z+Random.Range(range*-0.5f,range*0.5f)),"smack1");
	M.Eff(new Vector3(transform.position.x+Random.Range(range*-1,range),transform.position.y+Random.Range(range*-1,range),transform.position.z+Random.Range(range*-1,range)),"star1");
	if (f2b==1) M.Eff(new Vector3(transform.position.x+Random.Range(range*-1,range),transform.position.y+Random.Range(range*-1,range),transform.position.z+Random.Range(range*-1,range)),"cloud1");
	}
	M.PlaySound(M.player,M.sfxbam1);
	Destroy(gameObject);}
	if (M.mot.movement.velocity.x!=0||M.mot.movement.velocity.y!=0||M.mot.movement.velocity.z!=0) if (Vector3.Distance(M.player.position,transform.position)<kickdist) if (M.kick<=0) if (M.player.position.y<transform.position.y) {
	rotwas=M.mod.rotation;
	M.mod.LookAt(transform);
	// Yaw gap between the model's facing and the direction to the ball; under 80 degrees kicks,
	// otherwise the facing is just restored.
	float f=Mathf.Abs(Mathf.DeltaAngle(M.mod.eulerAngles.y,rotwas.eulerAngles.y));
	if (f<80) {
	gobomb=true;
	M.mod.rotation=rotwas;
	M.kick=10; 
	
	// Borrowing the model's rotation and stepping 2 forward turns its facing into a vector; facing
	// +z gives (0,0,2), then y=2 and ×4 make velocity (0,8,8).
	rotwas=transform.rotation;
	transform.rotation=M.mod.rotation;
	kickvel=transform.position;
	transform.Translate(0,0,2);
	kickvel=transform.position-kickvel;
	transform.Translate(0,0,-2);
	transform.rotation=rotwas;
	kickvel.y=2;
	rigidbody.velocity=kickvel*4;
	M.mod.Translate(0,0.5f,0.5f);
	M.Eff(transform.position,"smack1");
	M.PlaySound(M.player,M.sfxouch1);
	M.mod.Translate(0,-0.5f,-0.5f);
	}
	if (f>=80) M.mod.rotation=rotwas;
	}
		
	if (t2==130) {model.animation["explode"].speed=0.9f;model.animation.CrossFade("explode",0.3f);}
		
		
	}
	public bool IsGrounded() {
		bool h=false;
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, distToGround + 0.1f)) {
        h=true;
        // Only the nearest hit is checked; a layer 9 hit reads as not grounded even with ground
        // below it.
        if (hit.transform.gameObject.layer==9) h=false;}
        return h;
    	}
}
