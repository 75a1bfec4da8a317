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
		var num = -10000;
		var position = shad.position;
		position.y = num;
		shad.position = position;
		if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + starty, transform.position.z), new Vector3(transform.position.x, transform.position.y - 40, transform.position.z), out hit)) {
			if (!(hit.transform.CompareTag("Enemy"))) {
				shad.position = hit.point;
				num = 0;
				var rotation = shad.transform.rotation;
				Vector3 eulerAngles = rotation.eulerAngles;
				eulerAngles.x = num;
				rotation.eulerAngles = eulerAngles;
				shad.transform.rotation = rotation;
				num = 0;
				rotation = shad.transform.rotation;
				eulerAngles = rotation.eulerAngles;
				eulerAngles.y = num;
				rotation.eulerAngles = eulerAngles;
				shad.transform.rotation = rotation;
				num = 0;
				rotation = shad.transform.rotation;
				eulerAngles = rotation.eulerAngles;
				eulerAngles.z = num;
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
