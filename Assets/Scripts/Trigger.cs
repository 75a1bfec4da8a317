/*
 * A hotspot that acts when the player is within dist of looker and the model's rotation is within
 * minangle degrees of looker's. It posts infotext and the triggeract name to M, keeping
 * M.infotimer at 3 and M.showtrigger at 2.
 */
using UnityEngine;

[System.Serializable]
public class Trigger : MonoBehaviour {
	public Transform looker;
	public float minangle;
	public float dist;
	public string infotext;
	public string triggeract;
	float angledist;
	float angledist2;
	public Trigger() {
		minangle=60;
		dist=2;
		infotext="Hotspot";
		triggeract="debug1";
		angledist=360;
		angledist2=360;
		}
	
	public void Start () {
	
	}
	
	public void Update () {
    if (Vector3.Distance(M.player.position, looker.position)<=dist) {
    	angledist=Quaternion.Angle(M.mod.rotation, looker.rotation);
    	if (angledist<=minangle && M.infotimer<=3) {
    		M.infotext=infotext;
    		M.infotimer=3;
    		M.showtrigger=2;
    		M.trigger=triggeract;
    	}
    }
	}
	
	public void Main () {
	}
	}
