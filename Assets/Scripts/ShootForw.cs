/*
 * A projectile that grows from a tenth of its scale to full size, then flies along its local z.
 * While flying it drops stars and sets M.ouch when the player is near, then destroys itself with
 * effects once desttimer runs out.
 */
using UnityEngine;

[System.Serializable]
public class ShootForw : MonoBehaviour {
	float scl;
	public Vector3 goscale;
	public float spd;
	public float hurtrad;
	public float desttimer;
	float t1;
	public ShootForw() {
		scl=0.1f;
		spd=1;
		hurtrad=2;
		desttimer=50;
		}
	
	public void Start () {
		// The hurt radius becomes half the collider height, overwriting the inspector value and
		// the constructor default.
		hurtrad=this.transform.collider.bounds.size.y/2;
		goscale=this.transform.localScale;
		}
	
	public void LateUpdate () {
	    if (M.pause>=2) return;

		// scl is exactly 0.1 only before the first growth step, so the smack effect plays once, on
		// the first unpaused frame.
		if (scl==0.1f) M.Eff(this.transform.position, "smack1");
		
		if (scl<1) scl += 0.8f*Time.deltaTime*spd;
		if (scl<1) this.transform.localScale=goscale*scl;
		
		if (scl>1) { 
			scl=1;
			this.transform.localScale=goscale;
			}
		
		if (scl>=1) {
			this.transform.Translate(0, 0, 10*Time.deltaTime*spd);
			
			t1 += 15*Time.deltaTime;
			
			if (t1>2) {
				t1=0; 
				M.Eff(this.transform.position+new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), "star1");
				}
			
			if (Vector3.Distance(M.player.position, new Vector3(this.transform.position.x, this.transform.position.y+0.6f, this.transform.position.z))<=hurtrad*1.5f) {
				M.ouch=1;
				}
			
			// desttimer falls 5 per second, so the default of 50 gives about ten seconds of
			// flight.
			if (desttimer>0) desttimer-=5*Time.deltaTime;
			if (desttimer<=0) {
				M.Eff(this.transform.position, "smack1");
				M.Eff(this.transform.position, "cloud1");
				
				UnityEngine.Object.Destroy(this.gameObject);
				}
			
			}
		}
	
	public void Main () {
	}
	}
