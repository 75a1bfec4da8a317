/*
 * A one-time pickup that removes itself on load if its saved flag is set; otherwise the player
 * coming within 2 sets the flag, plays effects and runs the trigger.
 */
using UnityEngine;

[System.Serializable]
public class GetSkill : MonoBehaviour
{
	public string trigger = "debug1";
	public string destrostring = "replace_me";

	private float got;

	public void Start()
	{
		return;
	}

	public void Update()
	{
		// Reads the saved value only during the first 0.2 s.
		if (Time.timeSinceLevelLoad < 0.2f)
		{
			if (M.GetVal(destrostring) >= 1)
				Destroy(gameObject);
		}

		if (Time.timeSinceLevelLoad >= 0.2f)
		{
			if (M.pause >= 2) return;
			if (Vector3.Distance(M.player.position,transform.position) < 2 && got <= 0 && M.block == 0 && M.block2 == 0) got = 1;

			if (got >= 1)
			{
				M.SetVal(destrostring,1);
				M.PlaySound(M.player,M.sfxget1);
				M.Eff(transform.position,"star1");
				M.Eff(transform.position,"star1");
				M.Eff(transform.position,"star1");
				M.Eff(transform.position,"cloud1");
				M.RunTrigger(trigger);
				Destroy(gameObject);
			}
		}
	}
}
