/*
 * Stores progress in PlayerPrefs under fixed keys and reads it back, resets it to a new game, and
 * records each SaveRestore object's position and rotation per level in memory arrays. SaveGame and
 * LoadGame must agree key by key. LoadGame does nothing until "didsave" exists, and SaveGame
 * writes that key just before it flushes.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour {

	 public static void SaveGame() {
		int i;
		string c = "";
		string d = "";

		PlayerPrefs.SetInt("getsets", getset.length);
		for (i = 0; i < getset.length; i++)
			PlayerPrefs.SetString("getset" + i, System.Convert.ToString(getset[i]));

		// Each entry is appended as decimal text with no separator, so {1,0,2} gives "102".
		// LoadGame reads one character per entry, so only entries 0 to 9 round-trip.
		for (i = 0; i < coins.Length; i++) c += coins[i];
		for (i = 0; i < diams.Length; i++) d += diams[i];
		PlayerPrefs.SetString("coins", c);
		PlayerPrefs.SetString("diams", d);
		for (i = 0; i < maxcoins.Length; i++) PlayerPrefs.SetInt("maxcoins" + i, maxcoins[i]);
		for (i = 0; i < maxdiams.Length; i++) PlayerPrefs.SetInt("maxdiams" + i, maxdiams[i]);

		PlayerPrefs.SetInt("gotbash", gotbash);
		PlayerPrefs.SetInt("gotdash", gotdash);
		PlayerPrefs.SetInt("gotglide", gotglide);
		PlayerPrefs.SetInt("hpmax", HitPointsMax);
		PlayerPrefs.SetInt("coinspent", coinspent);
		PlayerPrefs.SetInt("outrolvl", outrolvl);
		PlayerPrefs.SetInt("didsave", 1);
		PlayerPrefs.Save();
	 }

	 public void LoadGame() {
		int i;
		if (!PlayerPrefs.HasKey("didsave")) return;

		// Entries come back as strings, because SaveGame stored their Convert.ToString text.
		getset = new UnityScript.Lang.Array();
		for (i = 0; i < PlayerPrefs.GetInt("getsets"); i++)
			getset.push(PlayerPrefs.GetString("getset" + i));

		string c = PlayerPrefs.GetString("coins");
		string d = PlayerPrefs.GetString("diams");
		// A stored string shorter than the array leaves the remaining entries unchanged.
		for (i = 0; i < coins.Length && i < c.Length; i++) coins[i] = c[i] - '0';
		for (i = 0; i < diams.Length && i < d.Length; i++) diams[i] = d[i] - '0';
		for (i = 0; i < maxcoins.Length; i++) maxcoins[i] = PlayerPrefs.GetInt("maxcoins" + i);
		for (i = 0; i < maxdiams.Length; i++) maxdiams[i] = PlayerPrefs.GetInt("maxdiams" + i);

		gotbash = PlayerPrefs.GetInt("gotbash");
		gotdash = PlayerPrefs.GetInt("gotdash");
		gotglide = PlayerPrefs.GetInt("gotglide");
		HitPointsMax = PlayerPrefs.GetInt("hpmax");
		hpis = HitPointsMax;
		coinspent = PlayerPrefs.GetInt("coinspent");
		outrolvl = PlayerPrefs.GetInt("outrolvl");
		CountStuff();
		loaded++;
	 }

	 public static void ResetStuff() {
		getset = new UnityScript.Lang.Array();
		// Replacing each array with a zeroed one of the same length keeps its size across a reset.
		// PlayerPrefs is untouched, so LoadGame can still restore the last save.
		coins = new int[coins.Length];
		diams = new int[diams.Length];
		maxcoins = new int[maxcoins.Length];
		maxdiams = new int[maxdiams.Length];
		gotbash = 0;
		gotdash = 0;
		gotglide = 0;
		coinspent = 0;
		HitPointsMax = 2;
		hpis = 2;
		outrolvl = 0;
		orbcount = 0;
		coincount = 0;
		lvlorbcount = 0;
		lvlcoincount = 0;
		PendingNames.Clear();
		Queue1.Clear(); Queue2.Clear(); Queue3.Clear(); Queue4.Clear();
		Queue5.Clear(); Queue6.Clear(); Queue7.Clear(); Queue8.Clear();
	 }

	 public static void SavePos() {
		Object[] objs = Object.FindObjectsOfType(typeof(SaveRestore));
		for (int i = 0; i < objs.Length; i++) {
			Transform t = ((SaveRestore) objs[i]).transform;
			// The key is the object name plus the level name, such as "Crate-hub1". Same-named
			// objects in one level therefore share a slot, and the last one found wins.
			string key = t.name + "-" + Application.loadedLevelName;
			int id = GetSaveID(key);
			if (id == -1) {
				savkeys.push(key);
				id = savkeys.length - 1;
				// savpos and savrot grow along with savkeys, so the new id indexes all three.
				System.Array.Resize(ref savpos, savkeys.length);
				System.Array.Resize(ref savrot, savkeys.length);
			}
			savpos[id] = t.position;
			savrot[id] = t.rotation;
		}
	 }

	 public static int GetSaveID(string key) {
		for (int i = 0; i < savkeys.length; i++)
			if (object.Equals(savkeys[i], key)) return i;
		return -1;
	 }

	 public static void LoadLevel(string name) {
		Application.LoadLevel(name);
	 }
}
