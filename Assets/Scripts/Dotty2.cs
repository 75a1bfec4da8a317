/*
 * On its first frame, drops itself onto whatever lies up to 20 units below it and sits 0.5 above
 * the hit point. It then shrinks and is destroyed once t1 passes 1, about 0.2 seconds later. It is
 * destroyed at once if nothing is hit, or if the hit is on layer 2 or named Player.
 */
using UnityEngine;

[System.Serializable]
public class Dotty2 : MonoBehaviour {
	
	private float t1;
	
	public RaycastHit hcol;
	
	public int lmask;
	
	public Dotty2() {
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		
		// t1 grows every frame, so this placement only runs on the first frame.
		if (t1==0) {
			
			// The mask covers every layer except layer 9.
			lmask = 1<<(9);
			lmask = ~lmask;
			
			if (Physics.Linecast(transform.position,new Vector3(transform.position.x,transform.position.y-20,transform.position.z),out hcol,lmask)) {
				
				transform.position = hcol.point;
				
				Vector3 pos = transform.position;
				pos.y = transform.position.y + 0.5f;
				transform.position = pos;
				
				if (hcol.transform.gameObject.layer==2 || hcol.transform.name=="Player") {
					
					t1 = 5;
					
				}
				
			} else {
				
				t1 = 5;
				
			}
			
		}
		
		if (t1>1) {
			
			Destroy(gameObject);
			
		}
		
		transform.localScale = transform.localScale - transform.localScale*4*Time.deltaTime;
		
		t1 = t1 + 5*Time.deltaTime;
		
	}
}
