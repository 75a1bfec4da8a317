/*
 * Hidden at start, and shown only if key's stored value is at least 1 during the first 0.2 seconds
 * of the level.
 */
using UnityEngine;

[System.Serializable]
public class VisibleIfKey : MonoBehaviour {
	public string key;
	public VisibleIfKey() {
		}
	
	public void Start () { 
		this.renderer.enabled=false;
		}
	
	public void Update () {
		if (Time.timeSinceLevelLoad<0.2f && M.GetVal(key)>=1) {
			this.renderer.enabled=true;
			}
		}
	
	public void Main () {
	}
	}
