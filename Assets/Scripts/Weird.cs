/*
 * Scrolls the material's texture with the main camera: the x offset is 0.05 times camera x plus z,
 * and the y offset is 0.1 times camera y. Both offsets also drift by pls, which wraps from 1 to 0
 * about every 33 seconds.
 */
using UnityEngine;

[System.Serializable]
public class Weird : MonoBehaviour {
	public Camera cmain;
	public float pls;
	public Weird() {
		}
	
	public void Start () {
		cmain=Camera.main;
	}
	
	public void Update () {
	    Vector2 b;
	    Vector2 d;
		pls+=0.03f*Time.deltaTime;
		if (pls > 1) pls=0;
		b=this.gameObject.renderer.material.mainTextureOffset;
		b.x=(cmain.transform.position.x+cmain.transform.position.z)*0.05f + pls;
		this.gameObject.renderer.material.mainTextureOffset=b;
		d=this.gameObject.renderer.material.mainTextureOffset;
		d.y=cmain.transform.position.y*0.1f + pls;
		this.gameObject.renderer.material.mainTextureOffset=d;
		}
	
	public void Main () {
	}
	}
