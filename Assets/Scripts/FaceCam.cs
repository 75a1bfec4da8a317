/*
 * Turns the object toward the main camera each frame, then tilts it 90 degrees about its local X
 * axis.
 */
using System;
using UnityEngine;

[Serializable]
public class FaceCam : MonoBehaviour
{
	public void Start()
	{
		this.maincam = Camera.main;
	}

	public void Update()
	{
		transform.LookAt(this.maincam.transform);
		transform.Rotate(90f, 0f, 0f);
	}


	public Camera maincam;
}
