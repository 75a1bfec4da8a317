/*
 * Swings door between its starting rotation and one turned 90 degrees about its local z axis. It
 * opens while the player is within odist of a point 3 units above this object. A nonzero minorbs
 * keeps it shut until M.orbcount reaches minorbs, and shows a message when the player is near.
 * M.debug overrides the lock.
 */
using UnityEngine;

[System.Serializable]
public class DoorOpen : MonoBehaviour {
	
	public Transform door;
	
	public float odist;
	
	private Quaternion rotc;
	private Quaternion roto;
	
	private string dodo;
	
	public int minorbs;
	
	public int triggeropen;
	
	public DoorOpen() {
		odist = 8;
		dodo = "closed";
	}
	
	public void Start () {
		
		// Both end rotations are captured once, and door is rotated back so it starts closed.
		rotc = door.rotation;
		door.Rotate(0,0,90);
		roto = door.rotation;
		door.Rotate(0,0,-90);
		
	}
	
	public void Update () {
		
		if (Time.timeSinceLevelLoad>=0.2f) {
			
			if (M.pause>=2) {
				
				return;
				
			}
			
			dodo = "closed";
			
			// The object is raised by 3 only for the distance test and lowered again right after.
			Vector3 pos = transform.position;
			pos.y = transform.position.y + 3;
			transform.position = pos;
			
			if (Vector3.Distance(M.player.position,transform.position)<odist) {
				
				dodo = "open";
				
			}
			
			pos = transform.position;
			pos.y = transform.position.y - 3;
			transform.position = pos;
			
			if (minorbs!=0) {
				
				// The message is only rewritten when infotimer has run down to 2 or less, so it
				// does not restart every frame.
				if (M.infotimer<=2 && dodo=="open" && M.orbcount<minorbs) {
					
					M.infotimer = 3;
					
					M.infotext = "This door needs " + minorbs + " dreamstones to open!";
					
				}
				
				if (M.orbcount<minorbs) {
					
					dodo = "closed";
					
				}
				
				if (M.debug>=1) {
					
					dodo = "open";
					
				}
				
			}
			
			if (dodo=="open") {
				
				// Slerp at 5*deltaTime eases the door in a little more each frame.
				door.rotation = Quaternion.Slerp(door.rotation, roto, 5*Time.deltaTime);
				
			}
			
			if (dodo=="closed") {
				
				door.rotation = Quaternion.Slerp(door.rotation, rotc, 5*Time.deltaTime);
				
			}
			
		}
		
	}
	
}
