/*
 * Shows a level sign while the player is within 6 units. It totals dreamstone and coin maxima and
 * collected counts over up to four level indices, then publishes its texture and a summary through
 * M's info fields for 5 seconds. The sign's own renderer is hidden from the start.
 */
using UnityEngine;

[System.Serializable]
public class LVLinfo : MonoBehaviour
{
	public int lvl1 = -1;
	public int lvl2 = -1;
	public int lvl3 = -1;
	public int lvl4 = -1;
	public Texture2D lvltext;
	int docalc;
	int mdiam;
	int mcoin;
	int idiam;
	int icoin;
	public bool glideinside;
	public bool bashinside;
	public bool dashinside;
	string addme = "";
	int missingdoor;
	public virtual void Start()
	{
		renderer.enabled = false;
	}
	
	public virtual void Update()
	{
		if(Vector3.Distance(transform.position,M.player.position)<6)
		{
			// Totals are computed once per approach. docalc returns to 0 when the player is 6 or
			// more units away, so coming back recounts them.
			if(docalc==0)
			{
				mdiam = 0;
				mcoin = 0;
				idiam = 0;
				icoin = 0;
				missingdoor = 0;
				// Only indices above 0 count, so -1 or 0 skips a slot. A level whose maxdiams
				// entry is 0 or less sets missingdoor, which adds (???) to the text.
				if(lvl1>0)
				{
					mdiam = mdiam + M.maxdiams[lvl1];
					mcoin = mcoin + M.maxcoins[lvl1];
					idiam = idiam + M.CountOrbLVL(lvl1);
					icoin = icoin + M.CountCoinLVL(lvl1);
					if(M.maxdiams[lvl1]<=0) missingdoor = 1;
				}
				if(lvl2>0)
				{
					mdiam = mdiam + M.maxdiams[lvl2];
					mcoin = mcoin + M.maxcoins[lvl2];
					idiam = idiam + M.CountOrbLVL(lvl2);
					icoin = icoin + M.CountCoinLVL(lvl2);
					if(M.maxdiams[lvl2]<=0) missingdoor = 1;
				}
				if(lvl3>0)
				{
					mdiam = mdiam + M.maxdiams[lvl3];
					mcoin = mcoin + M.maxcoins[lvl3];
					idiam = idiam + M.CountOrbLVL(lvl3);
					icoin = icoin + M.CountCoinLVL(lvl3);
					if(M.maxdiams[lvl3]<=0) missingdoor = 1;
				}
				if(lvl4>0)
				{
					mdiam = mdiam + M.maxdiams[lvl4];
					mcoin = mcoin + M.maxcoins[lvl4];
					idiam = idiam + M.CountOrbLVL(lvl4);
					icoin = icoin + M.CountCoinLVL(lvl4);
					if(M.maxdiams[lvl4]<=0) missingdoor = 1;
				}
			}
			docalc = 1;
			M.lvltext = lvltext;
			M.LevelShowTime = 5;
			addme = "";
			// Each move the player lacks whose flag is set writes the same hint, so the hint
			// appears at most once.
			if(M.gotglide<=0)
				if(glideinside)
					addme = " !New move to find!";
			if(M.gotdash<=0)
				if(dashinside)
					addme = " !New move to find!";
			if(M.gotbash<=0)
				if(bashinside)
					addme = " !New move to find!";
			M.infotimer = 5;
			if(missingdoor==0)
				M.infotext = "Dreamstones: " + idiam + "/" + mdiam + " Coins: " + icoin + "/" + mcoin + addme;
			if(missingdoor==1)
				M.infotext = "Dreanstones: " + idiam + "/" + mdiam + " Coins: " + icoin + "/" + mcoin + " (???)" + addme;
			// An mdiam of 0 or less overrides both texts. For example, four skipped slots give
			// just (???) plus any hint.
			if(mdiam<=0)
				M.infotext = "(???)" + addme;
		}
		else
			docalc = 0;
	}
}
