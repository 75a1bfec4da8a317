/*
 * t1 grows 15 per second; after about two seconds it plays a bang and shakes the screen once. From
 * t1 45 on, the object sinks at 1.5 units per second, or 2 while the player is above height 45,
 * until y reaches -149.
 */
using UnityEngine;

[System.Serializable]
public class Sinking : MonoBehaviour {
	float t1;
	Player psc;
	public Sinking() {
		}
	
	public void Start () {
	
	}
	
	public void Update () {
		Vector3 b;
		Vector3 d;
		Vector3 f;
		
		if (M.pause>=2) return;
		t1+=15*Time.deltaTime;
		if (t1>30 && t1<40) {
			M.PlaySound(M.player, M.sfxbam2);
			M.shake=30;
			t1=40;
			psc=(Player)M.player.GetComponent(typeof(Player));
			}
			
		if (t1>=45) {
			if (this.transform.position.y>-149) {
				b=this.transform.position;
				b.y-=1.5f*Time.deltaTime;
				this.transform.position=b;
				if (M.player.position.y>45) {
					d=this.transform.position;
					d.y-=0.5f*Time.deltaTime;
					this.transform.position=d;
					}
				// A gliding player who is off the ground is pulled down 0.7 units per second along
				// with the object.
				if (psc.grnd<=0 && psc.glidet>0) {
					f=M.player.position;
					f.y-=0.7f*Time.deltaTime;
					M.player.position=f;
					}
				}
			}
		}
	
	public void Main () {
	}
	}
