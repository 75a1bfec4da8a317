/*
 * Each frame after the level's first 0.2 seconds, sets M.ouch when the player's position is inside
 * this collider's bounds; with instakill it also zeroes M.hpis.
 */
using UnityEngine;

[System.Serializable]
public class Boundshurt : MonoBehaviour {
	
	public bool instakill;
	
	public void Start () {
	}
	
	public void Update () {
		
		if (Time.timeSinceLevelLoad>=0.2f) {
			
			if (collider.bounds.Contains(M.player.position)) {
				
				M.ouch = 1;
				
				if (instakill == true && M.hpis>0 && M.ouchtimer<=500) {
					M.hpis = 0;
				}
			}
			
		}
		
	}
}
