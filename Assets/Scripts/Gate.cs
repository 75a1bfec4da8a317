/*
 * Sends the player to another level once they come within gdist of an active gate. Update lifts
 * the player, turns M.mod toward the gate and, after a short delay, pulls the player into the
 * gate. It then starts M.fadeout and calls M.LoadLevel with goallvl, after storing goalgate and
 * goallvl in M. FixedUpdate decides from time to time whether a gate with onkey is active, and
 * shows or hides its "Weird" child to match.
 */
using System;
using UnityEngine;

[Serializable]
public class Gate : MonoBehaviour
{
    public float gdist = 3f;
    public string goallvl = "deb1";
    public string goalgate = "Gate1";
    private int entering;
    private float etimer;
    public string onkey = string.Empty;
    /// <summary>
    /// Starts at 35, so the first activation check runs after 6 fixed steps.
    /// </summary>
    private int checktimer = 35;
    private bool gateon = true;
    private Transform weird;
    public int t1;
    
    public virtual void Start()
    {
        entering = 0;
        this.collider.enabled = true;
        weird = this.transform.FindChild("Weird");
    }
    
    public virtual void FixedUpdate()
    {
        t1++;
        checktimer++;
        
        if (checktimer > 40)
        {
            // The reset value is random from 0 to 4, so later checks come every 37 to 41 steps,
            // spread out between gates.
            checktimer = UnityEngine.Random.Range(0, 5);
            
            // Only an onkey of two or more characters ties the gate to M.GetVal. A gate without
            // one stays on.
            if (onkey.Length > 1)
            {
                gateon = true;
                if (M.GetVal(onkey) <= 0)
                {
                    gateon = false;
                }
            }
            
            if (gateon && !(weird.renderer.enabled))
            {
                weird.renderer.enabled = true;
            }
            
            if (!(gateon) && weird.renderer.enabled)
            {
                weird.renderer.enabled = false;
            }
        }
        
        if (t1 > 1)
        {
            t1 = 0;
        }
        
        // t1 alternates 0 and 1, so stars appear at the player every other fixed step while
        // entering.
        if (t1 == 0 && entering > 0)
        {
            M.Eff(new Vector3(M.player.position.x, M.player.position.y + 0.5f, M.player.position.z), "star1");
        }
    }
    
    public virtual void Update()
    {
        if (Time.timeSinceLevelLoad < 0.5f)
        {
            entering = 0;
            return;
        }
        
        // Once entering is 1, the sequence goes on even if the player leaves gdist.
        if (!(Vector3.Distance(M.player.position, this.transform.position) < gdist || entering == 1))
        {
            return;
        }
        
        if ((M.entering > 0 || !gateon || M.block > 0 || M.block2 > 0))
        {
            return;
        }
        
        if (entering == 0)
        {
            M.PlaySound(M.focon, M.sfxget2);
        }
        
        // On the first frame, a grounded player is lifted 0.3 before the forced upward motion
        // starts.
        if (entering == 0 && M.mot.grounded)
        {
            Vector3 pp = M.player.position;
            pp.y = M.player.position.y + 0.3f;
            M.player.position = pp;
        }
        
        etimer += 5 * Time.deltaTime;
        entering = 1;
        M.mov = 200;
        M.mot.movement.velocity = new Vector3(0, 1, 0);
        M.mot.grounded = false;
        M.mot.jumping.jumping = true;
        M.mod.transform.LookAt(this.transform.position);
        // Only yaw is kept from LookAt, so M.mod turns toward the gate without tilting.
        Quaternion mr = M.mod.transform.rotation;
        Vector3 me = mr.eulerAngles;
        me.x = 0;
        mr.eulerAngles = me;
        M.mod.transform.rotation = mr;
        mr = M.mod.transform.rotation;
        me = mr.eulerAngles;
        me.z = 0;
        mr.eulerAngles = me;
        M.mod.transform.rotation = mr;
        M.goalgate = goalgate;
        M.goallvl = goallvl;
        
        // etimer grows by 5 per second, so the pull-in starts after about 0.4 s.
        if (!(etimer > 2))
        {
            return;
        }
        
        this.collider.enabled = false;
        
        // The gate is lowered 0.5 only for the pull and the distance test, and is raised again at
        // the end of Update.
        Vector3 gp = this.transform.position;
        gp.y = this.transform.position.y - 0.5f;
        this.transform.position = gp;
        M.player.position = Vector3.Slerp(M.player.position, this.transform.position, 5 * Time.deltaTime);
        
        if (Vector3.Distance(M.player.position, this.transform.position) < 0.5f)
        {
            // Within 0.5 of the gate, etimer jumps to 100 to start the fade. About 0.4 s later it
            // passes 102 and the level loads.
            if (etimer < 100)
            {
                etimer = 100;
                M.fadeout = 1;
            }
            
            if (etimer > 102)
            {
                M.entering = 3;
                entering = 0;
                Vector3 lp = this.transform.position;
                lp.y = this.transform.position.y + 0.5f;
                this.transform.position = lp;
                M.LoadLevel(M.goallvl);
            }
        }
        
        Vector3 rp = this.transform.position;
        rp.y = this.transform.position.y + 0.5f;
        this.transform.position = rp;
    }
}
