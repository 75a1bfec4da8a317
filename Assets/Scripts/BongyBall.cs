/*
 * Moves a ball that bounces a few times and then disappears. Each physics step it freezes while
 * M.pause is 2 or more, applies startvel once and adds extra downward force. On the ground it
 * relaunches upward, counting down bouncetimes, and it destroys itself at zero or after 350 steps.
 */
using UnityEngine; using System.Collections;

[System.Serializable]
public class BongyBall : MonoBehaviour {
       public float ai;
       private int waspaused;
       private Vector3 wasvel;
       private int t1;
       public float jheight=8;
       private float distToGround;
       private int btimer;
       public int bouncetimes=3;
       public Vector3 startvel=new Vector3(0,0,0);
       private int didvel;
       private int t2;
       public void Start () {
		distToGround = collider.bounds.extents.y + 0.3f;
	}
	public void FixedUpdate () {
	if (Time.timeSinceLevelLoad<0.3f) return;
		if (waspaused>=1) {waspaused--;rigidbody.useGravity=true;rigidbody.velocity=wasvel;}	
		if (M.pause<2) wasvel=rigidbody.velocity;
		if (M.pause>=2) {waspaused=2;
		rigidbody.velocity=new Vector3(0,0,0);
		rigidbody.angularVelocity=new Vector3(0,0,0);
		rigidbody.useGravity=false;
		return;}
		
		if (didvel<=0) {didvel++;rigidbody.AddForce(startvel,ForceMode.VelocityChange);}	
		
		rigidbody.AddForce(new Vector3(0, -0.2f, 0),ForceMode.Impulse);
		
	// btimer counts grounded steps with upward speed at most 1 and is cleared only by a bounce, so
	// the 4th such step relaunches.
	if (IsGrounded()==true) if (rigidbody.velocity.y<=1) btimer++;
	if (btimer>3) {
		Vector3 v=rigidbody.velocity;v.y=jheight;rigidbody.velocity=v;
		btimer=0;
		// Lowered only while the effect spawns; with the default 3 bounces, smack1 shows on the
		// first two and the third ends in destruction.
		Vector3 p=transform.position;p.y=p.y-distToGround/2;transform.position=p;
		if (bouncetimes>1) M.Eff(transform.position,"smack1");
		p=transform.position;p.y=p.y+(distToGround/2);transform.position=p;
		bouncetimes--;
		M.PlaySound(transform,M.sfxbam3);
	}
	t2++;
	if (bouncetimes<=0 || t2>350) {
	M.Eff(transform.position,"smack1");
	Destroy(gameObject);
	}
}
	public bool IsGrounded() {
		bool h=false;
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, distToGround + 0.1f)) {
        h=true;
        if (hit.transform.gameObject.layer==9) h=false;}
        return h;
    	}
}
