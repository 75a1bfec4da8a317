/*
 * Holds an object still until M.focon comes within dist, then shakes it, drops it under physics,
 * and can bounce it and push it toward M.focon before it blinks and is destroyed. The ai step
 * counter drives all of this in FixedUpdate: 0 is idle, 1 to 49 is shaking, 50 is the release
 * step, and above 50 the object falls until ai passes desttimer. While M.pause is 2 or more the
 * body is stopped and its velocity is kept in wasvel, which is written back over the next two
 * steps.
 */
using System;
using UnityEngine;

[Serializable]
public class FallBall : MonoBehaviour
{
    public float dist = 6f;
    private float ai;
    private Vector3 opos;
    public float followspeed;
    public int desttimer = 200;
    public bool bounce;
    public int bounceheight = 5;
    public int btimer;
    /// <summary>
    /// Ray length for IsGrounded: half the collider's height plus 0.5, set once in Start.
    /// </summary>
    private float distToGround;
    public bool fallimmediate;
    private int waspaused;
    private Vector3 wasvel;
    private int t1;
    
    public virtual void Start()
    {
        this.rigidbody.useGravity = false;
        this.rigidbody.isKinematic = true;
        this.distToGround = this.collider.bounds.extents.y + 0.5f;
    }
    
    public virtual void FixedUpdate()
    {
        // t1 cycles 0 to 3 and paces the blinking near the end of the object's life.
        t1++;
        if (t1 > 3)
        {
            t1 = 0;
        }
        
        if (Time.timeSinceLevelLoad < 0.3f)
        {
            return;
        }
        
        if (waspaused >= 1)
        {
            waspaused--;
            this.rigidbody.useGravity = true;
            if (!this.rigidbody.isKinematic)
            {
                this.rigidbody.velocity = wasvel;
            }
        }
        
        if (M.pause < 2)
        {
            wasvel = this.rigidbody.velocity;
        }
        
        if (M.pause >= 2)
        {
            waspaused = 2;
            if (!this.rigidbody.isKinematic)
            {
                this.rigidbody.velocity = new Vector3(0, 0, 0);
            }
            if (!this.rigidbody.isKinematic)
            {
                this.rigidbody.angularVelocity = new Vector3(0, 0, 0);
            }
            this.rigidbody.useGravity = false;
            return;
        }
        
        if (ai == 0)
        {
            // While idle the resting point is refreshed every step, so the shake is centred on
            // wherever the object sits when it is triggered.
            opos = this.transform.position;
        }
        
        if (Vector3.Distance(M.focon.position, this.transform.position) < dist && ai < 1)
        {
            ai = 1;
        }
        
        // Coming back from M.pause turns gravity on, so it is forced off again until the release
        // step.
        if (ai < 50 && this.rigidbody.useGravity)
        {
            this.rigidbody.useGravity = false;
        }
        
        // Setting ai to 49 means the next increment reaches 50, so the object is released on this
        // step. This runs before the ai == 1 check, so a fallimmediate object plays no sound.
        if (ai >= 1 && ai < 47 && fallimmediate)
        {
            ai = 49;
        }
        
        if (ai >= 1)
        {
            if (ai == 1)
            {
                M.PlaySound(this.transform, M.sfxwibb1);
            }
            
            ai++;
            
            if (ai < 50)
            {
                // For each ai from 2 to 49, the object is placed up to 0.2 per axis away from
                // opos, which gives 48 steps of jitter.
                this.transform.position = new Vector3(opos.x + UnityEngine.Random.Range(-0.2f, 0.2f), opos.y + UnityEngine.Random.Range(-0.2f, 0.2f), opos.z + UnityEngine.Random.Range(-0.2f, 0.2f));
            }
            
            if (ai == 50)
            {
                this.transform.position = opos;
                this.rigidbody.useGravity = true;
                this.rigidbody.isKinematic = false;
            }
        }
        
        if (ai > 50 && bounce)
        {
            if (IsGrounded())
            {
                // btimer counts grounded steps and is not cleared while airborne. On the 7th
                // grounded step it sets the upward speed to bounceheight.
                btimer++;
            }
            
            if (btimer > 6)
            {
                Vector3 bv = this.rigidbody.velocity;
                bv.y = bounceheight;
                this.rigidbody.velocity = bv;
                
                btimer = 0;
            }
        }
        
        if (!(followspeed <= 0) && !(ai <= 50))
        {
            // To get f1, the transform is turned toward M.focon, stepped followspeed along local z
            // and back, and its rotation restored. The offset between the two positions is the
            // world-space push, and 0.1 of it is also applied as spin.
            Quaternion rotwas = this.transform.rotation;
            M.TurnToXYFixed(this.transform, M.focon.position, 10000f);
            Vector3 f1 = this.transform.position;
            this.transform.Translate(0, 0, 1 * followspeed);
            f1 = this.transform.position - f1;
            this.transform.Translate(0, 0, -1 * followspeed);
            this.transform.rotation = rotwas;
            this.rigidbody.AddForce(f1, ForceMode.VelocityChange);
            this.rigidbody.AddTorque(f1 * 0.1f, ForceMode.VelocityChange);
        }
        
        // With desttimer at 200, blinking starts at ai 151 (off at t1 0, on at t1 2) and the
        // object is destroyed at ai 201.
        if (ai + 50 > desttimer)
        {
            if (t1 == 0)
            {
                this.renderer.enabled = false;
            }
            
            if (t1 == 2)
            {
                this.renderer.enabled = true;
            }
        }
        
        if (ai > desttimer)
        {
            M.Eff(this.transform.position, "cloud1");
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    public virtual bool IsGrounded()
    {
        bool r = false;
        RaycastHit hit;
        // Hits on layer 9 do not count as ground.
        if (Physics.Raycast(this.transform.position, -Vector3.up, out hit, distToGround + 0.1f))
        {
            r = true;
            if (hit.transform.gameObject.layer == 9)
            {
                r = false;
            }
        }
        return r;
    }
}
