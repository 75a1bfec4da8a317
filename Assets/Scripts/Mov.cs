/*
 * Holds no state, and every method is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Mov : MonoBehaviour
{

	public Mov()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
