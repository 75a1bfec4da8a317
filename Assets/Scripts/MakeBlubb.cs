/*
 * Spawns a copy of blubb at this position each time ct1, which grows 5 per second, passes ct; with
 * ct at 5, that is about once a second. Each copy gets velo (xx, yy, zz) and btimer through its
 * Blubberer component.
 */
using System;
using UnityEngine;

[Serializable]
public class MakeBlubb : MonoBehaviour
{

	public float ct;

	float ct1;

	public Transform blubb;

	Transform cr;

	Blubberer blubbsc;

	public float yy;

	public float xx;

	public float zz;

	public float btimer;

	public bool randxz;

	public float randfact;

	public MakeBlubb()
	{
		ct = 5;
		yy = 5;
		btimer = 40;
		randfact = 1;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (M.pause >= 2) {
			return;
		}
		ct1 += 5 * Time.deltaTime;
		if (!(ct1 <= ct)) {
			ct1 = 0;
			cr = (Transform)Instantiate(blubb, transform.position, transform.rotation);
			blubbsc = (Blubberer)cr.GetComponent(typeof(Blubberer));
			blubbsc.velo = new Vector3(xx, yy, zz);
			// randxz adds a separate random offset of up to ±0.2 × randfact to x and to z.
			if (randxz) {
				blubbsc.velo.x = blubbsc.velo.x + UnityEngine.Random.Range(-0.2f * randfact, 0.2f * randfact);
			}
			if (randxz) {
				blubbsc.velo.z = blubbsc.velo.z + UnityEngine.Random.Range(-0.2f * randfact, 0.2f * randfact);
			}
			blubbsc.btimer = btimer;
		}
	}

	public virtual void Main()
	{
	}
}
