/*
 * Spins the object by rot each physics step when usefixed is set, or otherwise in Update at 30
 * times rot per second; either way it stops while M.pause is 2 or more.
 */
using UnityEngine;

[System.Serializable]
public class Rot : MonoBehaviour {
	public Vector3 rot;
	public bool usefixed;
	public Rot() {
		usefixed=true;
	}
	
	public void Start () {
	
	}
	
	public void FixedUpdate () {
		if (M.pause>=2 || usefixed==false) return;
		this.transform.Rotate(rot.x, rot.y, rot.z);
		}
	
	public void Update() {
		if (M.pause>=2 || usefixed) return;
		this.transform.Rotate(rot.x*30*Time.deltaTime, rot.y*30*Time.deltaTime, rot.z*30*Time.deltaTime);
		}
	
	public void Main () {
	}
	}
