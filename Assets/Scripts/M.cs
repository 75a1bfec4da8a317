/*
 * Switches control focus between the player and fatty objects, counts down timers on each physics
 * step, and keeps a flat name/value store. GoPlayer moves the player onto fatty's spot and sends
 * fatty far away, while GoFatty brings fatty back onto the player with its motion cleared. Both
 * spawn five star effects around the newly focused object. The store keeps each name at an even
 * index with its value as a string in the next slot.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour {

	 public static void GoPlayer() {
		int i;
		Vector3 g = point.position;
		g.x = -1000000000;
		
		point.position = g;
		placedat = null;
	
		mdist = 0;
	
		jangle = -1000;
		inputangle = -1000;
		focon = player;
		player.position = fatty.position;
		
		Vector3 gg = player.position;
		// The player lands 0.4 units below where fatty was.
		gg.y = player.position.y - 0.4f;
		
		player.position = gg;
		
		Vector3 a = fatty.position;
		// Setting y and then x to -1e9 puts fatty far from any play position.
		a.y = -1000000000;
		
		fatty.position = a;
		
		Vector3 b = fatty.position;
		b.x = -1000000000;
		
		fatty.position = b;
		
		for (i = 0; i < 5; i++)
			Eff(new Vector3(focon.position.x + Random.Range(-1f, 1f), focon.position.y + 0.5f, focon.position.z + Random.Range(-1f, 1f)), "star1");

	 }
	 
	 public static void GoFatty() {
		focon = fatty;
		
		// Clearing the velocities means fatty does not keep its earlier momentum after the move.
		fattyrig.velocity = new Vector3(0, 0, 0);
		fattyrig.angularVelocity = new Vector3(0, 0, 0);
		
		fatty.position = player.position;
		
		int i;
		Vector3 hj = fatty.position;
		// Fatty reappears 1.4 units above the player.
		hj.y = fatty.position.y + 1.4f;
		
		fatty.position = hj;
		
		for (i = 0; i < 5; i++)
			Eff(new Vector3(focon.position.x + Random.Range(-1f, 1f), focon.position.y, focon.position.z + Random.Range(-1f, 1f)), "star1");
	 }
	 
	 public static void PlaySound(Transform who, AudioClip saudio) {
		who.audio.PlayOneShot(saudio, 0.5f);
	 }
	 
	 public void FixedUpdate() {
	 	// A pause of 2 or more freezes every timer; lower values let them run.
	 	if(pause >= 2) {
	 		return;
	 	}
	 
	 	if(block2 > 0) block2 -= 1;
	 
		if(kick > 0) kick -= 1;
		
		if(exptimer > 0) exptimer -= 1;
		
		if(dtimer > 0) {
			dtimer -= 1;
			
			// block is reset only on the step where dtimer reaches zero.
			if(dtimer <= 0)
				block = 0;
		}
		
		if(bgtimer > 0) bgtimer -= 1;
		
		
		if(infotimer > 0) {
			infotimer -= 1;
			
			if(infotimer <= 0) infotext = "";
		}
		
		if(vasetimer > 0) vasetimer -= 1;
	 }
	 
	 public static int ExVal(string nam) {
		int v = -1;
		// Stepping by 2 compares only the name slots; the result is the name's index, or -1 if the
		// name is absent.
		for (int i = 0; i < getset.length; i+=2) {
			if (object.Equals(getset[i], nam)) {
				v = i;
				break;
			}
		}
		
		return v;
	 }
	 
	 public static int GetVal(string nam) {
		 int ret = -1;
		 int ind = ExVal(nam);
		 
		 if(ind >= 0) {
		 	// int.Parse throws if the stored string is not an integer, such as text written by
		 	// SetString.
		 	ret = int.Parse(System.Convert.ToString(getset[ind+1]));
		 }
		 
		 return ret;
	 }
	 
	 public static string GetString(string nam) {
		 string ret = "";
		 int ind = ExVal(nam);
		 
		 if(ind >= 0) {
		 	ret = System.Convert.ToString(getset[ind+1]);
		 }
		 
		 return ret;
	 }
	 
	 public static void SetVal(string nam, int val) {
		int ind = ExVal(nam);
		if(ind >= 0) {
			getset[ind+1] = val.ToString();
			Debug.Log("set exisiting val");
		}
		
		if(ind == -1) {
			// The name is pushed before its value so names stay at even indices.
			getset.push(nam);
			getset.push(val.ToString());
			Debug.Log("added new val");
		
		}
	 }
	 
	 public static void SetString(string nam, string val) {
		int ind = ExVal(nam);
		if(ind >= 0) {
			getset[ind+1] = val;
			Debug.Log("set exisiting string");
		}
		
		if(ind == -1) {
			getset.push(nam);
			getset.push(val);
			Debug.Log("added new string");
		
		}
	 }
	 
}
