/*
 * Copies the position and rotation of M.cam every frame, except while M.mtap is above zero.
 */
using System;
using UnityEngine;

[Serializable]
public class HCamy : MonoBehaviour
{

	public HCamy()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!(M.mtap > 0)) {
			transform.rotation = M.cam.transform.rotation;
			transform.position = M.cam.transform.position;
		}
	}

	public virtual void Main()
	{
	}
}
