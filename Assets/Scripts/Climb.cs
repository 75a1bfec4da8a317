/*
 * Lets the player climb this object. Every frame, on() checks whether the player is inside a
 * horizontal radius and a vertical band around it. When it is and the cooldown has expired, the
 * player is pinned behind the object. Motor velocity and gravity are zeroed and replaced by
 * input-driven vertical speed, clamped near the top. A tap or Fire1 jumps off. State is shared
 * through the static M fields and the cached Player component.
 */
using UnityEngine;

[System.Serializable]
public class Climb : MonoBehaviour
{
	

	
	public Collider bigcol;
	public float height;
	private float anglewas;
	
	/// <summary>
	/// Cooldown set to 8 on jump-off and reduced by 10 per second, so reattaching is blocked for
	/// about 0.8 seconds.
	/// </summary>
	private float ignore;
	
	public Quaternion rotwas;
	public Quaternion rotnew;
	
	public Player psc;
	
	private float grndup = .01f;
	
	private int ison;
	private float isdist;

	// Update is called once per frame
	public void Update ()
	{
	
	
	
	if (ignore > 0) ignore -= 10*Time.deltaTime;
	
	ison = on();
	
	isdist = Vector2.Distance(new Vector2(M.player.position.x,M.player.position.z),new Vector2(transform.position.x,transform.position.z));
	
	// Keeps the player at least 0.65 away horizontally. It faces the object with pitch and roll
	// cleared and steps back by the shortfall (0.5 away gives 0.15 back), then restores rotation
	// so only position changes.
	if ((ison == 1) && (isdist < .65f)) {
	rotwas = M.player.transform.rotation;
	M.player.transform.LookAt(transform);
	var angles = M.player.transform.rotation.eulerAngles;
	angles.x = 0;
	M.player.transform.rotation = Quaternion.Euler(angles);	
		var angles2 = M.player.transform.rotation.eulerAngles;
	angles2.z = 0;
	M.player.transform.rotation = Quaternion.Euler(angles2);	
	M.player.transform.Translate(0,0,(.65f-isdist)*-1);

	M.player.transform.rotation = rotwas;
	}
	// Setup in the M.mov != 2 branch runs only on the first climbing frame, because M.mov becomes
	// 2 right after. Later frames reuse the psc cached there.
	if ((ison == 1) && (ignore <= 0) && (M.mov >= 0)) {
		M.climb = 1;
		if (M.mov != 2) {
		grndup = .01f;
	psc = M.player.GetComponent(typeof(Player)) as Player;
		
	M.mod.transform.LookAt(transform);
	var angles3 = M.mod.transform.rotation.eulerAngles;
	angles3.x = 0;
	M.mod.transform.rotation = Quaternion.Euler(angles3);	
		var angles4 = M.mod.transform.rotation.eulerAngles;
	angles4.z = 0;
	M.mod.transform.rotation = Quaternion.Euler(angles4);	
	
	psc.glide = 0;
	psc.glidet = 0;

		
		}
		M.mov = 2;
		M.ani = 2;
		M.dir = 2;
		
		// Horizontal input beyond ±0.1 turns the model at up to 180 degrees per second.
		if ((psc.xx > .1f) || (psc.xx < -.1f)) M.mod.transform.Rotate(0,psc.xx*Time.deltaTime*180*-1,0);
		if ((M.mdown > 2) && (M.inputangle >= 0))  {
	rotwas = M.mod.transform.rotation;
	var angles5 = M.mod.transform.rotation.eulerAngles;
	angles5.y = (M.inputangle + 90 + Camera.main.transform.rotation.eulerAngles.y);
	M.mod.transform.rotation = Quaternion.Euler(angles5);	
	rotnew = M.mod.transform.rotation;
		M.mod.transform.rotation = rotwas;
		M.mod.transform.rotation = Quaternion.Slerp(rotwas,rotnew,2.8f*Time.deltaTime);
	}
	
	// Centres the player on the object's x and z, then moves it 0.8 back along the model's yaw by
	// borrowing that yaw and restoring its own.
	var pos2 = M.player.position;
	pos2.x = transform.position.x;
	
		M.player.position = pos2;	
	var pos3 = M.player.position;
	pos3.z = transform.position.z;
	
		M.player.position = pos3;	
	anglewas = M.player.transform.rotation.eulerAngles.y;
	
		var angles6 = M.player.transform.rotation.eulerAngles;
	angles6.y = M.mod.transform.rotation.eulerAngles.y;
	M.player.transform.rotation = Quaternion.Euler(angles6);	
	
	M.player.transform.Translate(0,0,-.8f);
	
		var angles7 = M.player.transform.rotation.eulerAngles;
	angles7.y = anglewas;
	M.player.transform.rotation = Quaternion.Euler(angles7);	

		
	// Zeroing velocity and gravity each frame leaves vertical motion to the input checks below.
	M.mot.movement.velocity.y = 0;
	M.mot.movement.velocity.x = 0;
	M.mot.movement.velocity.z = 0;
	
	M.mot.movement.gravity = 0;
	
	
	if ((psc.yy > .1f) || (psc.yy < -.1f)) {
	M.mot.movement.velocity.y = psc.yy*5;
	M.mot.jumping.jumping = true;
	M.mot.grounded = false;
	
	}
	
	// A drag angle of 60–120 climbs at 5 times the drag distance; 240–300 descends.
	if ((M.inputangle > 60) && (M.inputangle < 120) && (M.mdown >= 2) && (M.mdist > .7f)) {
	M.mot.movement.velocity.y = 5*M.mdist;
	M.mot.jumping.jumping = true;
	M.mot.grounded = false;
	
	}
	
	if ((M.inputangle > 240) && (M.inputangle < 300) && (M.mdown >= 2) && (M.mdist > .7f)) {
	M.mot.movement.velocity.y = -5*M.mdist;
	M.mot.jumping.jumping = true;
	M.mot.grounded = false;
	
	}
	


// Snaps the player 0.5 above any surface found within 0.5 of it, unless that surface is this
// collider, is on layer 9, or is tagged Enemy.
RaycastHit hit;
if (Physics.Linecast(new Vector3(M.player.position.x,M.player.transform.position.y+.5f,M.player.transform.position.z),new Vector3(M.player.transform.position.x,M.player.transform.position.y-.5f,M.player.transform.position.z),out hit))
		
if (hit.collider != collider) { 
if (hit.collider.gameObject.layer != 9)
if (hit.transform.CompareTag("Enemy") == false) {

var pos = M.player.position;
pos.y = hit.point.y+.5f;

		M.player.position = pos;	
}		
	}
		
	// With base y 0 and height 5, upward speed stops at 4, the player is pushed down from 4.2, and
	// on() releases at 4.8.
	if (M.player.position.y >= transform.position.y+height-1) {
	if (M.mot.movement.velocity.y > 0) {
	M.mot.movement.velocity.y = 0;
	}
	}
	
	if (M.player.position.y >= transform.position.y+height-.8f) M.mot.movement.velocity.y = -2;
	
	
	
	if (M.mot.movement.velocity.y != 0) {
	psc.goani = "climb";
	M.mot.jumping.jumping = false;
	M.mot.grounded = false;
	}
	
	if (M.mot.movement.velocity.y == 0) psc.goani = "climbstopped";
	
	// Jumping off sets the cooldown, launches upward at 12 and restores saved gravity. Holding
	// Fire1 overrides the computed jump angle.
	if (((M.mtap > 0) && (M.mtap <= 6)) || (Input.GetButtonDown("Fire1")) ) {
	psc.didbutt = 0;
	M.mtap = 0;
	ignore = 8;
	M.mot.jumping.jumping = true;
	M.mot.movement.velocity.y = 12;
	M.mov = 0;
	M.ani = 0;
	M.dir = 0;	
	M.mot.movement.gravity = M.gravwas;
	
	M.mot.grounded = false;
	M.PlaySound(M.player, M.sfxjump);
	if (M.nogoal == 1) psc.jumptoangle = M.jangle-90+Camera.main.transform.eulerAngles.y;
	if (Input.GetButton("Fire1")) psc.jumptoangle = -1000;
	
	
	
	
	
	}
	
	
		}
	
	
	}
	
	/// <summary>
	/// Returns 1 within 1.2 horizontally and between base-height and base+height-0.2 vertically,
	/// otherwise 0.
	/// </summary>
	public int on() {
	
	int ador = 0;
	if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.z),new Vector2(transform.position.x,transform.position.z)) < 1.2f)
	if (M.player.position.y >= transform.position.y-height)
	if (M.player.position.y <= transform.position.y+height-.2f) ador = 1;
	
	return ador;
	}
	
	
}
