/*
 * Catches the player in a bubble that grows in and holds them spinning until Fire1 or a short tap
 * launches them upward. With btimer set, the bubble drifts by velo and bursts, knocking a nearby
 * player loose. Everything goes through shared state on M: mov, ani, dir, mtap, mot and the player
 * and model transforms.
 */
using UnityEngine;

[System.Serializable]
public class Blubberer : MonoBehaviour
{
	public float catchdist = 2;
	float holdtimer;
	float ignore;
	Player psc;
	public float btimer;
	public Vector3 velo;
	float t1;
	Vector3 goscale;
	/// <summary>
	/// app is the appear scale. It grows from 0.05 to 1 at 2 per second, and the bubble neither
	/// catches nor drifts until it passes about 0.4.
	/// </summary>
	float app = 0.05f;
	public virtual void Start()
	{
		goscale = transform.localScale;
	}
	
	public virtual void LateUpdate()
	{
		if(M.pause>=2) return;
		// ignore blocks recatching. It is set to 1 on release and 2 on a burst, and it decays at
		// 1.9 per second, so it lasts about 0.5 or 1 second.
		if(ignore>0)
		{
			ignore -= 1.9f*Time.deltaTime;
		}
		if(btimer>0&&app>=0.4f)
		{
			t1 += 10*Time.deltaTime;
			// t1 rises 10 per second once the bubble has grown, so it bursts after roughly
			// btimer/10 seconds.
			if(t1>btimer)
			{
				if(Vector3.Distance(M.player.position,transform.position)<catchdist*1.2f&&M.mov>=0)
				{
					ignore = 2;
					M.mov = 0;
					M.ani = 0;
					M.dir = 0;
					if(M.mot.movement.velocity.y<2)
						M.mot.movement.velocity.y = 2;
				}
				M.Eff(transform.position,"smack1");
				Destroy(gameObject);
			}
			transform.position = transform.position + velo*Time.deltaTime*5;
		}
		if(app<1)
		{
			app += 2*Time.deltaTime;
			if(app>=1)
				app = 1;
			transform.localScale = goscale*app;
		}
		if(Vector3.Distance(M.player.position,transform.position)<catchdist&&holdtimer==0&&ignore<=0&&app>0.4f)
		{
			M.mot.movement.velocity = new Vector3(0,0,0);
			psc = (Player)M.player.GetComponent(typeof(Player));
			M.player.position = Vector3.Slerp(M.player.position,new Vector3(transform.position.x,transform.position.y - 0.6f,transform.position.z),16*Time.deltaTime);
			M.mod.Rotate(0,150*Time.deltaTime,0);
			M.mov = 3;
			M.ani = 3;
			M.dir = 3;
			psc.goani = "swim";
			if(Input.GetButtonDown("Fire1")||M.mtap>0&&M.mtap<=6)
			{
				M.mov = 0;
				M.ani = 0;
				M.dir = 0;
				holdtimer = 0;
				ignore = 1.0f;
				psc.didbutt = 0;
				if(M.mtap>0)
					M.mtap = -1;
				// The two translations cancel out. In between, the player model's yaw is set to
				// the bubble's yaw.
				transform.Translate(0,-0.5f,-0.9f);
				float faceangle = transform.rotation.eulerAngles.y;
				Quaternion modrot = M.mod.rotation;
				Vector3 modeuler = modrot.eulerAngles;
				modeuler.y = faceangle;
				modrot.eulerAngles = modeuler;
				M.mod.rotation = modrot;
				transform.Translate(0,0.5f,0.9f);
				// A button press, where mtap is not -1, clears the goal and parks M.point far
				// outside the play area.
				if(M.mtap!=-1)
				{
					M.placedat = null;
					psc.jumptoangle = -1000;
					M.inputangle = -1000;
					M.nogoal = 1;
					M.mdist = 0;
					Vector3 pointpos = M.point.position;
					pointpos.y = 1000000;
					M.point.position = pointpos;
					pointpos = M.point.position;
					pointpos.x = -1000000;
					M.point.position = pointpos;
				}
				M.PlaySound(M.player,M.sfxjump);
				M.mot.grounded = false;
				M.mot.jumping.jumping = true;
				M.mot.movement.velocity.y = 16;
				psc.jumptoangle = M.mod.transform.rotation.eulerAngles.y;
				// For a tap with no goal, the jump angle comes from M.jangle offset by -90 plus
				// the camera's yaw.
				if(M.nogoal==1)
					if(M.mtap==-1)
						psc.jumptoangle = M.jangle - 90 + Camera.main.transform.eulerAngles.y;
			}
		}
	}
}
