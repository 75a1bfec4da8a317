/*
 * Launches the player toward a goal. When the player comes within tdist of a point 0.78 below this
 * object, it moves the player to one unit above goal and starts a jump at vertical speed 15 facing
 * goangle. It also sets M.vasetimer to 30, which blocks another launch while positive, and spawns
 * five star effects around the focused object.
 */
using UnityEngine;

[System.Serializable]
public class Potty : MonoBehaviour {
	public Transform goal;
	public float tdist;
	public int goangle;
	Player psc;
	public bool instcam;
	public Potty() {
		tdist=0.6f;
	}
	
	public void Start () {
	
	}
	
	public void LateUpdate () {
	    int a;
	    Vector3 l;
	    Vector3 ag;
	    Vector3 aj;
		// The 0.78 drop is undone at the end of LateUpdate, so only the distance test sees the
		// lowered position.
		l=this.transform.position;
		l.y-=0.78f;
		this.transform.position=l;

		if (Vector3.Distance(M.player.position, this.transform.position) < tdist && M.vasetimer<=0 && this.goal!=null && M.mov>=0) {
			psc=(Player)M.player.GetComponent(typeof(Player));
		
			M.mov=0; M.ani=0; M.dir=0;
			M.player.position=goal.position;
			M.vasetimer=30;
			aj=M.player.position;
			aj.y+=1;
			M.player.position=aj;
			M.mot.grounded=false;
			M.mot.jumping.jumping=true;
			M.mot.movement.velocity.y=15;
			psc.glidet=0;
			M.jangle=goangle;
			M.inputangle=goangle;
			psc.jumptoangle=goangle;
			M.placedat=null;
			ag=M.point.position;
			ag.x=-100000000;
			M.point.position=ag;
			M.mdist=0.4f;
			M.fadex=1.1f;
			M.PlaySound(M.player, M.sfxget2);
			// With instcam set, the camera fields are changed as well.
			if (instcam) {
				M.camchanged=-6;
				M.insta=10000000000L;
				}
			for(a=0; a<5; a++)
				M.Eff(new Vector3(M.focon.position.x+Random.Range(-1f, 1f), M.focon.position.y+1.5f, M.focon.position.z+Random.Range(-1f, 1f)), "star1");
			}
		
				l=this.transform.position;
				l.y+=0.78f;
				this.transform.position=l;
		}
	
	public void Main () {
	}
	}
