/*
 * Keeps an object resting on the ground below it and alternates two idle animations. After the
 * first 0.05 s of the level, each frame it turns the Animation component on or off according to
 * M.pause. It then lets a fall speed grow, drops the object twice, and linecasts below it to set
 * it on any hit. If idle2 is set, a timer flips between the two idles, and each switch happens
 * only when M.IsCAni returns 0.
 */
using UnityEngine;

[System.Serializable]
public class NPC : MonoBehaviour {
	public bool stayground = true;
	public float grndystart = 0.7f;
	public float grndy = 0.5f;
	public float grav;

	public string idle1 = "";
	public float idle1speed = 0.2f;
	public string idle2 = "";
	public float idle2speed = 0.2f;
	public float idlecrossfade = 0.3f;
	public float switchy = 6;
	float swtimer;

	int cani;
	int grnd;
	/// <summary>
	/// Layer saved in Start and restored after the ground test.
	/// </summary>
	int layeris;

	public virtual void Start () {
		layeris = gameObject.layer;
		// Names of length 0 or 1 count as unset.
		if(idle1.Length > 1){M.PlayAni(transform, idle1, idlecrossfade, idle1speed);}
	}

	public virtual void Update () {
		if(!(Time.timeSinceLevelLoad > 0.05f)){return;}

		if(M.pause < 2 && !animation.enabled){animation.enabled = true;}


		if(M.pause >= 2){animation.enabled = false;return;}



		// grav grows 0.1 per second up to 0.5; each drop is grav*deltaTime*20, which is 10 units
		// per second at the cap.
		if(!(grav >= 0.5f)){grav += 0.1f * Time.deltaTime;}
		if(grav > 0.5f){grav = 0.5f;}


	    grnd = 0;
		if(stayground == true){
		  // Layer 2 is Unity's Ignore Raycast layer, so the linecasts skip this object's own
		  // colliders.
		  gameObject.layer = 2;
	        Vector3 pos = transform.position;
	        pos.y = transform.position.y - grav*Time.deltaTime*20;
	        transform.position = pos;
		  RaycastHit hit;

	        // The line runs from grndystart above the pivot to grndy below it; a hit puts the
	        // pivot grndy above the hit point.
	        if(Physics.Linecast(new Vector3(transform.position.x, transform.position.y + grndystart,transform.position.z),new Vector3(transform.position.x, transform.position.y - grndy,transform.position.z),out hit)){
	           grnd = 1;
		     pos = transform.position;
		     pos.y = hit.point.y + grndy;
		     transform.position = pos;
	        }

	        pos = transform.position;
	        pos.y = transform.position.y - grav*Time.deltaTime*20;
	        transform.position = pos;

	        if(Physics.Linecast(new Vector3(transform.position.x, transform.position.y + grndystart,transform.position.z),new Vector3(transform.position.x, transform.position.y - grndy,transform.position.z),out hit)){
	           grnd = 1;
		     pos = transform.position;
		     pos.y = hit.point.y + grndy;
		     transform.position = pos;
	        }

	        gameObject.layer = layeris;
	    }


	    if(idle2.Length > 1){
		    // Advances 2 per second, so the default switchy of 6 switches every 3 s.
		    swtimer += 2*Time.deltaTime;

		    if(swtimer > switchy){
			    swtimer = 0;
			    cani++;if(cani > 1){cani=0;}

			    if(cani == 0 && M.IsCAni(transform) == 0){M.PlayAni(transform, idle1, idlecrossfade, idle1speed);}
			    if(cani == 1 && M.IsCAni(transform) == 0){M.PlayAni(transform, idle2, idlecrossfade, idle2speed);}
		    }
	    }
    }

	public virtual void Main () {
	}
}
