/*
 * A floor button usable times times. When the player is on sw while M.mov is 5, it bounces the
 * player upward at 12, resets movement state, pushes sw down by godown_y and stores 1 under
 * savekey. On the first frame after load, a saved switch is pushed down again so its pressed state
 * persists. A savekey shorter than two characters turns saving off.
 */
using UnityEngine;

[System.Serializable]
public class Switch1 : MonoBehaviour {
	public Transform sw;
	public float godown_y;
	public int times;
	Player psc;
	public string savekey;
	int init;
	public bool shake;
	public Switch1() {
	godown_y=1;
	times=1;
	savekey=string.Empty;
	}
	
	public void Start () {
	
	}
	
	public void LateUpdate () {
	    Vector3 s;
	    Vector3 v;
		if (Time.timeSinceLevelLoad<0.1f) return;

		if (init==0) {
			if (savekey.Length>1 && M.GetVal(savekey)==1) sw.Translate(0, 0, (godown_y*-1));
			init=1;
			}

		if (M.onobj==this.sw && M.mov==5 && times>0) {
			if (shake) M.shake=20;
			psc=(Player)M.player.GetComponent(typeof(Player));
			s=M.player.position;
			s.y+=0.6f;
			M.player.position=s;
			M.mov=0; M.ani=0; M.dir=0;
			psc.buttimer=0;
			M.mot.movement.velocity.y=12;
			M.mot.grounded=false;
			M.mdist=0;
			M.inputangle=-10000;
			v=M.point.position;
			v.x=-100000;
			M.point.position=v;
			M.placedat=null;
			psc.jumptoangle=M.mod.transform.rotation.eulerAngles.y;
			psc.spd=0;
			times-=1;
			sw.Translate(0, 0, (godown_y*-1));
			if (savekey.Length>1) M.SetVal(savekey, 1);
			}
		}
	
	public void Main () {
	}
	}
