/*
 * Drives one collectible. While flyto is nonzero, the orb turns toward that point and, after a
 * short delay, flies to it. Otherwise it spins and waits for M.focon to come within range, then
 * plays a sound, reports id through M.GetOrb and M.CountStuff, and floats off with star effects
 * until it bursts into a cloud and destroys itself. Update runs movement and collection, while
 * FixedUpdate cycles t1 through 0 to 6, and both methods time their star effects on that shared
 * counter.
 */
using System;
using UnityEngine;

[Serializable]
public class GetOrb : MonoBehaviour
{

	/// <summary>
	/// Stays zero until the orb is collected. It then starts at 1 and grows by 10 per second, so
	/// the orb floats for about 1.4 s before it passes 15 and is destroyed.
	/// </summary>
	float getty;

	float yy;

	public int id;

	public Vector3 flyto;

	public float fly;

	public int td1;

	public float distgetmulti;

	int t1;

	public GetOrb()
	{
		flyto = new Vector3(0, 0, 0);
		distgetmulti = 1;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (M.pause >= 2) {
			return;
		}
		if (td1 < 5) {
			td1++;
		}
		// This test can only pass on the first unpaused frame, so an orb whose id M.GottenOrb
		// reports as 1 is removed before it can be taken.
		if (td1 == 1 && M.GottenOrb(id) == 1) {
			Debug.Log(id);
			Destroy(gameObject);
		}
		if (flyto != new Vector3(0, 0, 0)) {
			transform.LookAt(flyto);
			// fly grows 5 per second, so flight starts about 0.6 s after flyto is set; nothing
			// here resets it.
			fly += 5 * Time.deltaTime;
			if (!(fly <= 3)) {
				transform.Translate(0, 0, 6 * Time.deltaTime);
				if (!(Vector3.Distance(transform.position, flyto) > 0.3f)) {
					// Coming within 0.3 of the target clears flyto, which switches the orb to its
					// idle branch.
					flyto = new Vector3(0, 0, 0);
				}
			}
		}
		else {
			transform.Rotate(0, 15 * Time.deltaTime, 25 * Time.deltaTime);
			Vector3 position = transform.position;
			// The pickup distance is measured from a point 0.5 below the orb, and the offset is
			// undone right after the check.
			position.y -= 0.5f;
			transform.position = position;
			if (!(Time.timeSinceLevelLoad <= 0.3f)) {
				if (!(Vector3.Distance(transform.position, M.focon.position) >= 1.4f * distgetmulti)) {
					if (getty == 0) {
						// td1 > 3 needs four unpaused frames, so the already-collected check
						// always runs before a pickup.
						if (td1 > 3) {
							getty = 1;
							M.PlaySound(M.focon, M.sfxget2);
							M.GetOrb(id);
							M.CountStuff();
							M.xtim1 = 5;
						}
					}
				}
			}
			position = transform.position;
			position.y += 0.5f;
			transform.position = position;
			if (!(getty <= 0)) {
				getty += Time.deltaTime * 10;
				position = transform.position;
				position.y += yy * Time.deltaTime * 400f;
				transform.position = position;
				if (t1 == 1) {
					M.Eff(new Vector3(transform.position.x + UnityEngine.Random.Range(-0.8f, 0.8f), transform.position.y + UnityEngine.Random.Range(-0.8f, 0.8f), transform.position.z + UnityEngine.Random.Range(-0.8f, 0.8f)), "star1");
				}
			}
			if (!(getty <= 0)) {
				if (!(getty >= 3)) {
					// yy starts at 0 and drifts negative for the first 0.2 s of getty, then climbs
					// at 0.06 per second, so the orb dips before it rises.
					yy -= Time.deltaTime * 0.05f;
				}
			}
			if (!(getty <= 3)) {
				yy += Time.deltaTime * 0.06f;
			}
			if (!(getty <= 15)) {
				M.Eff(transform.position, "cloud1");
				Destroy(gameObject);
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if (M.pause >= 2) {
			return;
		}
		t1++;
		if (t1 > 6) {
			t1 = 0;
		}
		if (flyto != new Vector3(0, 0, 0)) {
			if (t1 == 1) {
				M.Eff(new Vector3(transform.position.x + UnityEngine.Random.Range(-1.8f, 1.8f), transform.position.y + UnityEngine.Random.Range(-1.8f, 1.8f), transform.position.z + UnityEngine.Random.Range(-1.8f, 1.8f)), "star1");
			}
		}
		if (flyto != new Vector3(0, 0, 0)) {
			if (t1 == 3) {
				M.Eff(new Vector3(transform.position.x + UnityEngine.Random.Range(-0.8f, 0.8f), transform.position.y + UnityEngine.Random.Range(-0.8f, 0.8f), transform.position.z + UnityEngine.Random.Range(-0.8f, 0.8f)), "star1");
			}
		}
		if (flyto != new Vector3(0, 0, 0)) {
			if (t1 == 5) {
				M.Eff(new Vector3(transform.position.x + UnityEngine.Random.Range(-0.8f, 0.8f), transform.position.y + UnityEngine.Random.Range(-0.8f, 0.8f), transform.position.z + UnityEngine.Random.Range(-0.8f, 0.8f)), "star1");
			}
		}
	}

	public virtual void Main()
	{
	}
}
