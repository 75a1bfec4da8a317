/*
 * Breaks a box when the player lands on it in mov 5 or 6 with a high enough buttimer, or when an
 * active explosion lies within exprange*expinc. Breaking plays effects and may spawn a coin or orb
 * carrying flyto and id.
 */
using UnityEngine;

[System.Serializable]
public class Boxes : MonoBehaviour
{
	Player psc;
	public Transform contains;
	public int id = -1;
	int dest;
	public Vector3 flyto = new Vector3(0,0,0);
	public bool bombonly;
	public float expinc = 1.3f;
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(M.pause>=2) return;
		// In mov 5, standing grounded on this box with buttimer of at least 1000 bounces the
		// player up at 10, clears horizontal velocity and resets the move state.
		if(M.mov==5&&dest<=0&&!bombonly)
		{
			if(psc==null)
				psc = (Player)M.player.GetComponent(typeof(Player));
			if(M.onobj==transform&&M.mot.grounded)
				if(psc.buttimer>=1000)
				{
					M.mov = 0;
					M.dir = 0;
					M.ani = 0;
					M.mot.jumping.jumping = true;
					M.mot.grounded = false;
					psc.buttimer = 0;
					M.mdist = 0;
					Vector3 pointpos = M.point.position;
					pointpos.x = -100000000;
					M.point.position = pointpos;
					M.mot.movement.velocity.y = 10;
					M.mot.movement.velocity.x = 0;
					M.mot.movement.velocity.z = 0;
					psc.grnd = 0;
					if(dest<=0)
						dest = 1;
				}
		}
		if(M.mov==6&&dest<=0&&!bombonly)
		{
			if(psc==null)
				psc = (Player)M.player.GetComponent(typeof(Player));
			if(M.onobj==transform)
				if(psc.buttimer>=100)
				{
					// In mov 6 with buttimer of at least 100, the player's buttangle turns 180
					// degrees as the box breaks.
					psc.buttangle = psc.buttangle + 180;
					if(dest<=0)
						dest = 1;
				}
		}
		if(M.exptimer>0&&dest<=0)
			if(Vector3.Distance(transform.position,M.exppos)<=M.exprange*expinc)
				dest = 1;
		// dest is bumped from 1 to 2 at once, so Destro runs in the same update as the trigger.
		if(dest>0)
			dest++;
		if(dest>1)
		{
			Destro();
		}
	}
	
	public virtual void Destro()
	{
		M.PlaySound(M.player,M.sfxbreak);
		M.Eff(transform.position,"cloud1");
		M.Eff(transform.position,"smack1");
		if(contains!=null&&id>=0)
		{
			// The pickup type is chosen by the contained prefab's name. A pickup spawns only when
			// id is 0 or more.
			if(contains.name.Contains("Coin"))
			{
				Transform coin = (Transform)Instantiate(contains,transform.position,Quaternion.Euler(0,-180,90));
				GetCoin coinscript = (GetCoin)coin.GetComponent(typeof(GetCoin));
				coinscript.flyto = flyto;
				coinscript.id = id;
			}
			if(contains.name.Contains("Orb"))
			{
				Transform orb = (Transform)Instantiate(contains,transform.position,Quaternion.Euler(0,-180,90));
				GetOrb orbscript = (GetOrb)orb.GetComponent(typeof(GetOrb));
				orbscript.flyto = flyto;
				orbscript.id = id;
			}
		}
		Destroy(gameObject);
	}
}
