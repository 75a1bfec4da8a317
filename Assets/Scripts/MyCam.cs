/*
 * Drives the camera each frame from shared fields on M. While M.cutcam is positive it applies
 * scripted moves, turns, eases and look-at targets from the M.cut fields, then returns. Otherwise
 * it builds a target pose on M.self around M.focon, either orbiting or taken from M.campos or
 * M.camobj depending on M.cammode, and clamps it to the per-axis bounds. The camera then eases
 * toward that target. Its rotation comes from briefly pointing the camera at the focus and
 * restoring it, then slerping toward that rotation.
 */
using UnityEngine;

[System.Serializable]
public class MyCam : MonoBehaviour {
  public float min_x;
  public float max_x;
  public float min_z;
  public float max_z;
  public float min_y;
  public float max_y;
  /// <summary>
  /// Captured once in Start so the shake can restore the scene's field of view when it ends.
  /// </summary>
  float fov;

  /// <summary>
  /// Rotation before the look-at probe and the rotation the probe produced; both are only
  /// meaningful within one Update.
  /// </summary>
  private Quaternion rotwas;
  private Quaternion rotto;
  float angle;

  public virtual void Start () {
	  Debug.Log(Application.loadedLevelName);

	  fov = camera.fieldOfView;
  }

  public virtual void Update () {
	  if(M.pause >= 2){return;}

	  // Jitters field of view between 29.2 and 30.8 and drains shake by 30 per second, e.g. a
	  // shake of 15 lasts half a second, then snaps back to fov.
	  if(M.shake>0){
		  camera.fieldOfView = Random.Range(29.2f,30.8f);
		  M.shake -= 30*Time.deltaTime;

		  if(M.shake <= 0){
			  M.shake = 0;
			  camera.fieldOfView = fov;
		  }
	  }

	  // Skipped for the first 0.05 s of the level; while active it returns early, so camchanged,
	  // slowdown and the M.self target are not updated.
	  if(M.cutcam > 0 && Time.timeSinceLevelLoad > 0.05f){

	    //move cam
	    if(M.cutmove != new Vector3(0,0,0)){
		    // A cut vector equal to zero counts as unused; cutmove and cutturn are rates scaled by
		    // 10 per second and applied in local space.
		    transform.Translate(M.cutmove.x*Time.deltaTime*10, M.cutmove.y*Time.deltaTime*10,M.cutmove.z*Time.deltaTime*10);
	    }
	    if(M.cutturn != new Vector3(0,0,0)){
		    transform.Rotate(M.cutturn.x*Time.deltaTime*10, M.cutturn.y*Time.deltaTime*10, M.cutturn.z*Time.deltaTime*10);
	    }

	    // Factor cutspeed*deltaTime*5 eases exponentially: cutspeed 1 at 60 fps covers about 8% of
	    // the remaining distance per frame.
	    if(M.cutpos != new Vector3(0,0,0)){
		    transform.position = Vector3.Lerp(transform.position, M.cutpos, M.cutspeed*Time.deltaTime*5);
	    }
	    if(M.cutrot != new Vector3(0,0,0)){
		    Vector3 cuteul = Vector3.Lerp(transform.rotation.eulerAngles, M.cutrot, M.cutspeed*Time.deltaTime*5);
		    Quaternion cutq = transform.rotation;
		    cutq.eulerAngles = cuteul;
		    transform.rotation = cutq;
	    }

	    // LookAt only computes the facing rotation; the old rotation is put back and slerped
	    // toward it so the turn is eased.
	    if(M.cutlookat != new Vector3(0,0,0)){
		    Quaternion q=transform.rotation;

		    transform.LookAt(M.cutlookat);
		    Quaternion q2=transform.rotation;

		    transform.rotation=q;
		    transform.rotation=Quaternion.Slerp(q, q2, M.cutspeed*Time.deltaTime*5);
	    }

		  return;
	  }


	  // camchanged steps one unit toward zero per frame from either sign.
	  if(M.camchanged > 0){
		  M.camchanged--;
	  }
	  if(M.camchanged < 0){
		  M.camchanged++;
	  }

	  // After the step, any value not above zero resets cammode to 0 and clears alsofoc, so a mode
	  // lasts only while the counter stays positive.
	  if(M.camchanged <= 0){
		  M.cammode = 0;
	  }

	  // The frame the counter lands on 1 drops slowdown to 0.1, so the next follow eases in from a
	  // crawl.
	  if(M.camchanged == 1){
		  M.slowdown = 0.1f;
	  }
	  if(M.camchanged == -1){
		  M.insta = 1;
	  }

	  if(M.camchanged == 1){
		  M.insta = 1;
	  }
	  if(M.camchanged <= 0){
		  M.alsofoc = null;
	  }

	  // hcam copies the camera pose unless mtap and mdown are both positive and mdown is at most
	  // 5.
	  if(M.mtap <= 0 || M.mdown <= 0 || !(M.mdown <= 5)){
     	  M.hcam.transform.position = transform.position;
     	  M.hcam.transform.rotation = transform.rotation;
	  }

	  // slowdown climbs 0.3 per second, so from 0.1 it takes 3 s to reach 1; insta above 1 forces
	  // it to 1 at once.
	  if(!(M.slowdown >= 1)){M.slowdown += 0.3f * Time.deltaTime;}
	  if(M.slowdown > 1 || M.insta > 1){M.slowdown = 1;}

	  // M.self serves as the target: placed 1 unit below focon with zero rotation, then given
	  // pitch and yaw.
	  M.self.position = M.focon.position;
	  Vector3 selfpos = M.self.position;
	  selfpos.y = selfpos.y - 1;
	  M.self.position = selfpos;
	  Quaternion selfrot = M.self.rotation;
	  selfrot.eulerAngles = new Vector3(0,0,0);
	  M.self.rotation = selfrot;

	  // Pitch and yaw are written in separate passes, each reading the rotation back first.
	  Vector3 selfeul;
	  selfrot = M.self.rotation;
	  selfeul = selfrot.eulerAngles;
	  selfeul.x = M.scamxrot;
	  selfrot.eulerAngles = selfeul;
	  M.self.rotation = selfrot;
	  selfrot = M.self.rotation;
	  selfeul = selfrot.eulerAngles;
	  selfeul.y = M.scamyrot;
	  selfrot.eulerAngles = selfeul;
	  M.self.rotation = selfrot;

	  // Mode 3 overrides the pitch and yaw with camxrot and camyrot and later uses camdist.
	  if(M.cammode == 3){
  	     selfrot = M.self.rotation;
  	     selfeul = selfrot.eulerAngles;
  	     selfeul.x = M.camxrot;
  	     selfrot.eulerAngles = selfeul;
  	     M.self.rotation = selfrot;
  	     selfrot = M.self.rotation;
  	     selfeul = selfrot.eulerAngles;
  	     selfeul.y = M.camyrot;
  	     selfrot.eulerAngles = selfeul;
  	     M.self.rotation = selfrot;
	  }

	  // Translating along M.self's local z after rotating puts the target that distance along the
	  // rotated forward axis.
	  if(M.cammode < 3){
  	      M.self.Translate(0,0,M.scamdist);
	  }

	  if(M.cammode == 3){
  	      M.self.Translate(0,0,M.camdist);
	  }

	  // Modes 1 and 2 replace the orbit result with the fixed campos.
	  if(M.cammode == 1 || M.cammode == 2){
		  M.self.position = M.campos;
	  }

	  // A bound equal to 0 is treated as unset, so no bound can sit exactly at 0.
	  if(M.self.position.x > max_x && max_x != 0){
		  selfpos = M.self.position;
		  selfpos.x = max_x;
		  M.self.position = selfpos;
	  }
	  if(M.self.position.x < min_x && min_x != 0){
		  selfpos = M.self.position;
		  selfpos.x = min_x;
		  M.self.position = selfpos;
	  }
	  if(M.self.position.y > max_y && max_y != 0){
		  selfpos = M.self.position;
		  selfpos.y = max_y;
		  M.self.position = selfpos;
	  }
	  if(M.self.position.y < min_y && min_y != 0){
		  selfpos = M.self.position;
		  selfpos.y = min_y;
		  M.self.position = selfpos;
	  }
	  if(M.self.position.z > max_z && max_z != 0){
		  selfpos = M.self.position;
		  selfpos.z = max_z;
		  M.self.position = selfpos;
	  }
	  if(M.self.position.z < min_z && min_z != 0){
		  selfpos = M.self.position;
		  selfpos.z = min_z;
		  M.self.position = selfpos;
	  }

	  // Mode 4 takes camobj's position after the clamp, so it is not bounded.
	  if(M.cammode == 4){
		  M.self.position=M.camobj.position;
	  }

	      // Position eases by 6*deltaTime*slowdown*insta per frame; insta above 1 jumps straight
	      // to the target.
	      transform.position = Vector3.Slerp(transform.position, M.self.position, 6*Time.deltaTime*M.slowdown*M.insta);
      if(M.insta > 1){transform.position = M.self.position;}

	  // Except in mode 1, the target on M.self is clamped again with the same zero-means-unset
	  // rule.
	  if(M.cammode != 1){
	      if(M.self.position.x > max_x && max_x != 0){
		     selfpos = M.self.position;
		     selfpos.x = max_x;
		     M.self.position = selfpos;
	      }
	      if(M.self.position.x < min_x && min_x != 0){
		     selfpos = M.self.position;
		     selfpos.x = min_x;
		     M.self.position = selfpos;
	      }
	      if(M.self.position.y > max_y && max_y != 0){
		     selfpos = M.self.position;
		     selfpos.y = max_y;
		     M.self.position = selfpos;
	      }
	      if(M.self.position.y < min_y && min_y != 0){
		     selfpos = M.self.position;
		     selfpos.y = min_y;
		     M.self.position = selfpos;
	      }
	      if(M.self.position.z > max_z && max_z != 0){
		     selfpos = M.self.position;
		     selfpos.z = max_z;
		     M.self.position = selfpos;
	      }
	      if(M.self.position.z < min_z && min_z != 0){
		     selfpos = M.self.position;
		     selfpos.z = min_z;
		     M.self.position = selfpos;
	      }
	  }

	  rotwas = transform.rotation;
	  transform.LookAt (M.focon);

	  // With alsofoc set the camera aims at the midpoint, e.g. focon (0,0,0) and alsofoc (4,2,0)
	  // give (2,1,0).
	  if(M.alsofoc != null){
		  transform.LookAt(new Vector3((M.focon.position.x+M.alsofoc.position.x)/2,(M.focon.position.y+M.alsofoc.position.y)/2,(M.focon.position.z+M.alsofoc.position.z)/2));
	  }

	  rotto = transform.rotation;
	  transform.rotation = rotwas;

	  // Mode 4 copies camobj's rotation into both M.self and the rotation target.
	  if(M.cammode == 4){
		  M.self.rotation=M.camobj.rotation;
		  rotto=M.self.rotation;
	  }

	  // Rotation eases by 8*deltaTime*slowdown*insta toward rotto, except in mode 2, which aims at
	  // camrot's x and y with zero roll.
	  if(M.cammode != 2){
	      transform.rotation = Quaternion.Slerp(transform.rotation, rotto, 8*Time.deltaTime*M.slowdown*M.insta);
	  }
	  if(M.insta > 1 && M.cammode != 2){transform.rotation = rotto;}

	  if(M.cammode == 2){
	      transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(M.camrot.x,M.camrot.y,0), 8*Time.deltaTime*M.slowdown*M.insta);
	  }
	  if(M.insta > 1 && M.cammode == 2){transform.rotation =  Quaternion.Euler(M.camrot.x,M.camrot.y,0);}
  }

  public virtual void Main () {
  }
}
