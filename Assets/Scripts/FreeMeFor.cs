/*
 * Shows how many dreamstones who needs while the focus point is within 6.2 and nothing pauses or
 * blocks.
 */
using UnityEngine;

[System.Serializable]
public class FreeMeFor : MonoBehaviour
{
	public string who = "Guard Kitty";
	public int howmuch = 25;

	public void Start()
	{
		return;
	}

	public void Update()
	{
		if (!(Vector3.Distance(M.focon.position,transform.position) > 6.2f) && M.pause < 2 && M.block <= 0 && M.block2 <= 0 && M.infotimer <= 2)
		{
			// Only refreshed after infotimer falls to 2.
			M.infotimer = 3;
			M.infotext = "" + who + " needs the power of " + howmuch + " dreamstones!";
		}
	}
}
