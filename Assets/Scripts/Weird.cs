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
	    float a;
	    Vector2 b;
	    float c;
	    Vector2 d;
		pls+=0.03f*Time.deltaTime;
		if (pls > 1) pls=0;
		a=(cmain.transform.position.x+cmain.transform.position.z)*0.05f + pls;
		b=this.gameObject.renderer.material.mainTextureOffset;
		b.x=a;
		this.gameObject.renderer.material.mainTextureOffset=b;
		c=cmain.transform.position.y*0.1f + pls;
		d=this.gameObject.renderer.material.mainTextureOffset;
		d.y=c;
		this.gameObject.renderer.material.mainTextureOffset=d;
		}
	
	public void Main () {
	}
	}
