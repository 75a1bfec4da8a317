/*
 * Lifts the airborne player inside a vertical column over this object, with a lift that ramps in
 * and stops under any ceiling.
 */
using UnityEngine;

[System.Serializable]
public class FlyCone : MonoBehaviour
{
	public Player psc;

	public float indist = 4;
	public float height;
	private float dist;
	private int topfree;
	private float addy;
	private int inside;

	public void Start()
	{
		height = collider.bounds.size.y;
	}

	public void LateUpdate()
	{
		if (Time.timeSinceLevelLoad >= 0.1f)
		{
			if (Time.timeSinceLevelLoad > 0.1f && Time.timeSinceLevelLoad < 0.3f && psc == null)
				psc = M.player.GetComponent<Player>();

			dist = Vector2.Distance(new Vector2(M.player.position.x, M.player.position.z), new Vector2(transform.position.x, transform.position.z));
			inside = 0;
			// Inside means horizontal distance under indist and a height between the base and base
			// plus height.
			if (dist < indist && M.player.position.y < transform.position.y + height && M.player.position.y > transform.position.y)
			{
				inside = 1;
				// Reaches full lift in 0.5 s.
				addy += 2*Time.deltaTime;
				if (addy > 1) addy = 1;
				topfree = 1;
				// Anything from 0.5 to 1.9 above the player blocks the lift.
				if (Physics.Linecast(new Vector3(M.player.position.x,M.player.position.y+0.5f,M.player.position.z),new Vector3(M.player.position.x,M.player.position.y+1.9f,M.player.position.z)))
					topfree = 0;

				if (!M.mot.grounded)
				{
					if (topfree == 1)
					{
						Vector3 pos = M.player.position;
						// At most 7 units per second.
						pos.y = pos.y+7*Time.deltaTime*addy;
						M.player.position = pos;
					}

					if (topfree == 0) addy = 0;

					// A fall faster than 3 is slowed by 20 per second.
					if (M.mot.movement.velocity.y < -3) M.mot.movement.velocity.y = M.mot.movement.velocity.y + 20*Time.deltaTime;
				}
			}

			if (inside == 0 && addy > 0) addy -= 2*Time.deltaTime;
			if (addy < 0) addy = 0;
			// Leaving resets the factor, so the next entry ramps from 0.
			if (inside == 0) addy = 0;
		}
	}
}
