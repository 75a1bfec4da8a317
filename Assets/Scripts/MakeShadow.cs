/*
 * Keeps a shadow instance, parented to this object in Start, on the ground below it. Each frame
 * the shadow is parked far below, then a linecast from starty above to 40 below moves it to the
 * first hit, unless that hit is tagged Enemy.
 */
using System;
using UnityEngine;

[Serializable]
public class MakeShadow : MonoBehaviour
{

	public Transform shadow;

	Transform shad;

	RaycastHit hit;

	public float scale;

	public float starty;

	public MakeShadow()
	{
		scale = 1;
		starty = 0.5f;
	}

	public virtual void Start()
	{
		shad = (Transform)Instantiate(shadow);
		shad.parent = transform;
		shad.localScale = shad.localScale * scale;
	}

	public virtual void Update()
	{
		var position = shad.position;
		// Because the shadow is hidden first, a miss or an Enemy hit leaves no shadow showing.
		position.y = -10000;
		shad.position = position;
		if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + starty, transform.position.z), new Vector3(transform.position.x, transform.position.y - 40, transform.position.z), out hit)) {
			if (!(hit.transform.CompareTag("Enemy"))) {
				shad.position = hit.point;
				// Clearing the world rotation keeps the shadow flat whatever the parent's
				// rotation, and it is then lifted 0.1 to sit just above the surface.
				var rotation = shad.transform.rotation;
				Vector3 eulerAngles = rotation.eulerAngles;
				eulerAngles.x = 0;
				rotation.eulerAngles = eulerAngles;
				shad.transform.rotation = rotation;
				rotation = shad.transform.rotation;
				eulerAngles = rotation.eulerAngles;
				eulerAngles.y = 0;
				rotation.eulerAngles = eulerAngles;
				shad.transform.rotation = rotation;
				rotation = shad.transform.rotation;
				eulerAngles = rotation.eulerAngles;
				eulerAngles.z = 0;
				rotation.eulerAngles = eulerAngles;
				shad.transform.rotation = rotation;
				position = shad.position;
				position.y += 0.1f;
				shad.position = position;
			}
		}
	}

	public virtual void Main()
	{
	}
}
