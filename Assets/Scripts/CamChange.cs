using UnityEngine;

/// <summary>
/// Each frame that M.focon is inside this object's collider, pushes this zone's camera mode,
/// position, rotations and distance into M. Leaving resets didinsta.
/// </summary>
[System.Serializable]
public class CamChange : MonoBehaviour
{
	public int cammode = 1;
	public Vector3 campos = new Vector3(0,0,0);
	public Vector3 camrot = new Vector3(0,0,0);
	public float camyrot;
	public float camxrot;
	public float camdist;
	public int doinsta;
	public Transform alsofoc;
	int didinsta;
	public Transform camhere;
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(transform.collider.bounds.Contains(M.focon.position))
		{
			// On the first frame inside, doinsta 0 sets M.slowdown to 0.3. With doinsta 1, M.insta
			// is set on each of the first three frames.
			if(didinsta==0)
				if(doinsta==0)
					M.slowdown = 0.3f;
			if(doinsta==1)
				if(didinsta<3)
					M.insta = 100000000000000L;
			didinsta++;
			M.cammode = cammode;
			M.campos = campos;
			M.camrot = camrot;
			M.camxrot = camxrot;
			M.camyrot = camyrot;
			M.camdist = camdist;
			M.camchanged = 5;
			if(alsofoc!=null)
				M.alsofoc = alsofoc;
			if(cammode==4)
				if(camhere!=null)
					M.camobj = camhere;
		}
		else
			didinsta = 0;
	}
}
