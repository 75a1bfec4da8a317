/*
 * Once the player passes x = -5, queues a one-time dialogue and then slides this object along +x
 * until x reaches 342, but only while the dialogue queue is empty. In LateUpdate, a player
 * standing on obj in movement state 5 boosts the speed, is launched upward, and has movement,
 * targeting and jump state reset. The object says its farewell line once after x passes 312.5.
 */
using UnityEngine;

[System.Serializable]
public class Bulletride : MonoBehaviour {
	
	private Player psc;
	
	private float spd;
	
	public Transform obj;
	
	private int bye;
	
	/// <summary>
	/// With spd at 1 the base travel rate is 2.5 units per second.
	/// </summary>
	public Bulletride() {
		spd = 1;
	}
	
	private int didbull;
	
	public void Start () {
	}
	
	public void Update () {
		
		if (M.pause>=2) {
			
			return;
			
		}
		
		if (M.player.position.x>-5 && didbull<=0) {
			
			// didbull is set before queuing so the dialogue is only queued once.
			didbull = 1;
			
			M.OtherObject = GameObject.Find("bullet1").transform;
			
			M.QAdd("wait",20,0,0,0,0,0,0,0);
			M.QAdd("say",M.player,"Kittey","Plong.",0,0,0,0,0);
			M.QAdd("say",M.OtherObject,"Bullet","Lalala! I'm a bullet!!!",0,0,0,0,0);
			M.QAdd("say",M.player,"Kittey","Gah! That voice! Shut up!!",0,0,0,0,0);
			M.QAdd("say",M.OtherObject,"Bullet","Nope. We're gonna take a ride now. Hahaha!",0,0,0,0,0);
			M.QAdd("say",M.player,"Kittey","Grumble!!",0,0,0,0,0);
			
		}
		
		if (didbull>=1 && M.PendingNames.length<=0) {
			
			if (transform.position.x<342) {
				
				Vector3 pos = transform.position;
				pos.x = transform.position.x + 2.5f*Time.deltaTime*spd;
				transform.position = pos;
				
				// After a boost to 2.2, spd loses 0.2 per second and is back at 1 after 6 seconds;
				// the clamp below stops it dropping under 1.
				if (spd>1) {
					
					spd = spd - 0.2f*Time.deltaTime;
					
				}
				
				if (spd<1) {
					
					spd = 1;
					
				}
				
			}
			
		}
		
	}
	
	public void LateUpdate () {
		
		// Requiring spd <= 1.7 means another boost can only happen once spd has decayed by 0.5,
		// about 2.5 seconds after the last one.
		if (didbull>=1 && M.PendingNames.length<=0 && M.onobj==obj && M.mov==5 && spd<=1.7f) {
			
			spd = 2.2f;
			
			M.shake = 20;
			
			psc = (Player)M.player.GetComponent(typeof(Player));
			
			Vector3 ppos = M.player.position;
			// The 0.6 lift and the upward velocity of 5 below throw the player off the object.
			ppos.y = M.player.position.y + 0.6f;
			M.player.position = ppos;
			
			M.mov = 0;
			M.ani = 0;
			M.dir = 0;
			psc.buttimer = 0;
			M.mot.movement.velocity.y = 5;
			M.mot.grounded = false;
			M.mdist = 0;
			
			M.inputangle = -10000;
			Vector3 pointpos = M.point.position;
			pointpos.x = -100000;
			M.point.position = pointpos;
			M.placedat = null;
			
			psc.jumptoangle = M.mod.transform.rotation.eulerAngles.y;
			
			psc.spd = 0;
			
			M.SayBG(transform,"Bullet","Owchies!!");
			
		}
		
		if (bye==0) {
			
			if (transform.position.x>312.5f) {
				
				M.SayBG(transform,"Bullet","Byebye!!");
				
				bye = 1;
				
			}
			
		}
		
	}
}
