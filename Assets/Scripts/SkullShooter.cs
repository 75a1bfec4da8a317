/*
 * Fires a ShootForw projectile from starter, passing on its speed and lifetime. st grows 5 per
 * second times overallspd and fires past 20, so with overallspd 1 the first shot comes after one
 * second and later ones come every four.
 */
using UnityEngine;

[System.Serializable]
public class SkullShooter : MonoBehaviour {
	public Transform starter;
	public Transform shootme;
	public float setscale;
	ShootForw sc;
	float st;
	public float shootspd;
	public float desttimer;
	public float overallspd;
	public SkullShooter() {
	setscale=1;
	st=15;
	shootspd=1;
	desttimer=50;
	overallspd=1;
	}
	
	public void Start () {
	
	}
	
	public void Update () {
	    Transform newobject;
		if (M.pause>=2) return;
		
		st+=5*Time.deltaTime*overallspd;
		
		if (st>20) {
			newobject=(Transform)Instantiate(shootme, starter.position, this.transform.rotation);
			
			sc=(ShootForw)newobject.GetComponent(typeof(ShootForw));
			sc.spd=shootspd;
			sc.desttimer=desttimer;
			
			newobject.Rotate(90, 0, 0);
			newobject.localScale*=setscale;
			
			st=0;
			}
		}
	
	public void Main () {
	}
	}
