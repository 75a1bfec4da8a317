/*
 * Drives a cannon through a charge cycle counted by ai, which rises at 5*overallspd per second.
 * While ai is below 9, the barrel eases toward M.focon when it is within sdist. It is held at 5
 * when focon is farther away and drops to 0.5 beyond twice sdist, which stops the turning. Once ai
 * reaches 9 it keeps rising regardless of distance. Between 9 and 12.6 the barrel jitters and the
 * charge sound plays once. Above 12.6 it fires createme and ai resets to 0.
 */
using UnityEngine;

[System.Serializable]
public class Canonny : MonoBehaviour {
	
	public Transform can;
	
	public float ai;
	public float sdist;
	public float overallspd;
	
	private float idist;
	
	public Transform createme;
	
	public float yadd;
	
	public float shootspd;
	
	private Quaternion gorot;
	
	private Quaternion wasrot;
	
	private Vector3 opos;
	
	public float bounceheight;
	
	private BongyBall bsc;
	
	public float turnspd;
	
	public Vector3 govel;
	
	public bool turnwhenprepping;
	
	public int bombtimer;
	
	public float bombrange;
	
	private BombyBall bsc2;
	
	public Canonny() {
		sdist = 6;
		overallspd = 1;
		yadd = 1;
		shootspd = 1;
		bounceheight = 8;
		turnspd = 1;
		bombtimer = 5;
		bombrange = 3;
	}
	
	public void Start () {
		
		// opos is the barrel's resting offset from the base; the jitter and fire steps rebuild the
		// barrel position from it.
		opos = can.position - transform.position;
		
	}
	private int playprep;
	
	public void Update () {
		
		if (M.pause>=2) {
			
			return;
			
		}
		
		idist = Vector3.Distance(M.focon.position,transform.position);
		
		if (idist<sdist) {
			
			// With overallspd 1, ai goes from 5 to 9 in 0.8 seconds, and from 9 to 12.6 in another
			// 0.72 seconds.
			if (ai<9) {
				
				ai = ai + 5*Time.deltaTime*overallspd;
				
			}
			
		}
		
		if (ai>=9) {
			
			ai = ai + 5*Time.deltaTime*overallspd;
			
		}
		
		if (idist>sdist) {
			
			if (ai<9) {
				
				ai = 5;
				
			}
			
		}
		
		if (idist>sdist*2) {
			
			if (ai<9) {
				
				ai = 0.5f;
				
			}
			
		}
		
		if (ai>0.5f) {
			
			// Aiming runs before the charge, and during it only if turnwhenprepping is set.
			if (ai<9==true || turnwhenprepping==true) {
				
				if (ai<9) {
					
					// Clearing playprep before each charge lets the charge sound play once per
					// cycle.
					playprep = 0;
					
				}
				
				wasrot = can.rotation;
				
				Vector3 pos = transform.position;
				pos.y = transform.position.y - 1;
				transform.position = pos;
				
				can.LookAt(M.focon);
				
				pos = transform.position;
				pos.y = transform.position.y + 1;
				transform.position = pos;
				
				// These clamps keep the x angle between 325 and 20 degrees through 0. For example,
				// a target far below gives x = 40, which becomes 20.
				if (can.eulerAngles.x>20 && can.eulerAngles.x<180) {
					
					Vector3 ang = can.eulerAngles;
					ang.x = 20;
					can.eulerAngles = ang;
					
				}
				
				if (can.eulerAngles.x<325 && can.eulerAngles.x>=180) {
					
					Vector3 ang = can.eulerAngles;
					ang.x = 325;
					can.eulerAngles = ang;
					
				}
				
				// The clamped LookAt result is saved as the target and the previous rotation is
				// restored, so the Slerp eases toward it; turning is slower once charging.
				gorot = can.rotation;
				
				can.rotation = wasrot;
				
				if (ai<9) {
					
					can.rotation = Quaternion.Slerp(can.rotation, gorot, 1.6f*Time.deltaTime*turnspd);
					
				}
				
				if (ai>=9) {
					
					can.rotation = Quaternion.Slerp(can.rotation, gorot, 1*Time.deltaTime*turnspd);
					
				}
				
			}
			
		}
		
		if (ai>9 && ai<12.6f) {
			
			if (playprep==0) {
				
				M.PlaySound(transform,M.sfxwibb1);
				
			}
			
			playprep = 1;
			
			can.position = transform.position + opos + new Vector3(Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f));
			
		}
		
		if (ai>12.6f) {
			
			can.position = transform.position + opos;
			
			if (ai>0) {
				
				M.PlaySound(transform,M.sfxbam2);
				
				Transform createitem;
				
				createitem = (Transform)Instantiate(createme,can.transform.position,can.transform.rotation);
				
				createitem.Translate(0,0,3);
				
				// The projectile type is picked by prefab name; any other prefab is spawned with
				// nothing set on it.
				if (createme.name=="BongBall") {
					
					bsc = (BongyBall)createitem.GetComponent(typeof(BongyBall));
					
					// The barrel is moved 5*shootspd forward and back again to get its world-space
					// forward step as velocity. With shootspd 1 that is 5 units along the barrel,
					// plus yadd added to y.
					govel = can.position;
					
					can.Translate(0,0,5*shootspd);
					
					govel = can.position - govel;
					
					can.Translate(0,0,-5*shootspd);
					
					bsc.startvel = govel;
					
					bsc.startvel.y = bsc.startvel.y + yadd;
					
					bsc.jheight = bounceheight;
					
				}
				
				if (createme.name=="BombBall") {
					
					bsc2 = (BombyBall)createitem.GetComponent(typeof(BombyBall));
					
					govel = can.position;
					
					can.Translate(0,0,5*shootspd);
					
					govel = can.position - govel;
					
					can.Translate(0,0,-5*shootspd);
					
					bsc2.startvel = govel;
					
					bsc2.startvel.y = bsc2.startvel.y + yadd;
					
					bsc2.jheight = bounceheight;
					
					bsc2.range = bombrange;
					
					bsc2.t2 = bombtimer;
					
				}
				
			}
			
			ai = 0;
			
		}
		
	}
}
