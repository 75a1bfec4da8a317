/*
 * Flies forward at 20 units per second while shrinking, and destroys itself once t1 passes 2.6,
 * after about 0.52 seconds. After t1 passes 0.2, it spawns a dot2 copy at its pose every 6 fixed
 * steps.
 */
using UnityEngine;

[System.Serializable]
public class Dotty : MonoBehaviour {
	
	private float t1;
	
	public Transform dot2;
	
	private int t2;
	
	public Dotty() {
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		
		transform.Translate(0,0,20*Time.deltaTime);
		
		t1 = t1 + 5*Time.deltaTime;
		
		if (t1>2.6f) {
			
			Destroy(gameObject);
			
		}
		
		transform.localScale = transform.localScale - transform.localScale*3*Time.deltaTime;
		
	}
	
	public void FixedUpdate () {
		
		t2++;
		
		if (t2>5) {
			
			// t2 cycles through 1 to 5 and then 0, so it equals 1 once every 6 fixed steps.
			t2 = 0;
			
		}
		
		if (t1>0.2f && t2==1) {
			
			Instantiate(dot2,transform.position,transform.rotation);
			
		}
		
	}
}
