/*
 * A platform that falls once stood on. When M.onobj is this object, it shakes around its start
 * position, then drops with speed rising by 2.5 per second up to a cap of 5, optionally spinning
 * by fallrot.
 */
using UnityEngine;

[System.Serializable]
public class SlowFall : MonoBehaviour {
	Vector3 opos;
	Vector3 gopos;
	float t1;
	float t2;
	Vector3 rand;
	public float fallstart;
	public bool fallrotation;
	public Vector3 fallrot;
	float fallspd;
	public SlowFall() {
		fallstart=20;
		fallrot=new Vector3(0, 0, 1);
		}
	
	public void Start () {
		opos=this.transform.position;
		gopos=this.transform.position;
	}
	
	public void Update () {
	    Vector3 ob;
	
		if (Time.timeSinceLevelLoad<0.1f || M.pause>=2) return;
		
		if (M.onobj==this.transform && t1==0) t1=1;
		
		// t1 grows 5 per second, so with fallstart 20 the shaking lasts about four seconds. Every
		// tenth of a second a new target up to 0.2 from the start is picked, and the object is
		// eased toward it.
		if (t1>0 && t1<fallstart) {
			t1+=5*Time.deltaTime;
			t2+=10*Time.deltaTime;
			
			
			if (t2>1) {
				
				rand.x=Random.Range(-0.2f, 0.2f);
				rand.y=Random.Range(-0.2f, 0.2f);
				rand.z=Random.Range(-0.2f, 0.2f);
				
				gopos=opos+rand;
				t2=0;
				
				}
			this.transform.position=Vector3.Slerp(this.transform.position, gopos, 6*Time.deltaTime);
			}
			
		if (t1>=fallstart) {
			fallspd+=2.5f*Time.deltaTime;
			if (fallspd>5) fallspd=5;
			
			ob=this.transform.position;
			ob.y-=fallspd*Time.deltaTime;
			this.transform.position=ob;
			
			if (fallrotation)
				this.transform.Rotate(fallrot*Time.deltaTime*20);
			}
		}
	
	public void Main () {
	}
	}
