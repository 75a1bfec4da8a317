/*
 * An empty MonoBehaviour: Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class ClickableOpt : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
