/*
 * Moves a physics body from arrow keys, axes or M.inputangle relative to the camera yaw, and makes
 * it jump on Fire1 or M.mtap, but only while M.focon is M.fatty. Otherwise FixedUpdate parks the
 * body at y -1000, while Update sinks M.player far below the level whenever this body is the
 * focus. FixedUpdate also runs blink, hide and effect timing off M.ouchtimer, caps horizontal
 * speed, and scales jump height by ground speed. It shares the grounded state through the static
 * grnd and the travel heading through the static goangle.
 */
using System;
using UnityEngine;

[Serializable]
public class FattyKitty : MonoBehaviour
{
    [NonSerialized]
    public static float goangle;
    public float distToGround;
    public float vel;
    public int addy;
    public Transform fat;
    public Transform hat;
    private int waspaused;
    private Vector3 wasvel;
    private int fired;
    
    [NonSerialized]
    public static int grnd;
    private int ouchblink;
    private int gothit;
    
    public virtual void Start()
    {
        // IsGrounded ray length: half the collider height plus 1.
        this.distToGround = this.collider.bounds.extents.y + 1;
        this.hat.renderer.enabled = true;
        this.fat.renderer.enabled = true;
    }
    
    public virtual void Update()
    {
        // fired becomes 1 on the first Update with Fire1 held. FixedUpdate then raises it each
        // step, so it only equals 1 for one physics step per press. Releasing Fire1 resets it to
        // 0.
        if (!(Input.GetButton("Fire1")))
        {
            fired = 0;
        }
        
        if (Input.GetButton("Fire1") && fired < 1)
        {
            fired = 1;
        }
        
        if (M.focon != M.fatty)
        {
            return;
        }
        
        Vector3 pp = M.player.position;
        pp.y = -10000000;
        M.player.position = pp;
    }
    
    public virtual void FixedUpdate()
    {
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
            // Sets up a two-step restore of gravity and the stored velocity once M.pause drops
            // below 2.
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
        
        if (M.focon != M.fatty)
        {
            Vector3 hp = this.transform.position;
            hp.y = -1000;
            this.transform.position = hp;
            return;
        }
        
        // ouchblink cycles 0 to 6, so while M.ouchtimer is above 2 the hat and body turn off at 3
        // and on at 0.
        ouchblink++;
        
        if (ouchblink > 6)
        {
            ouchblink = 0;
        }
        
        if (M.ouchtimer > 2)
        {
            // gothit limits the ouch sound to one play per spell of M.ouchtimer above 2. It is
            // cleared once the timer falls to 2 or below.
            if (gothit == 0)
            {
                M.PlaySound(this.transform, M.sfxouch1);
            }
            
            gothit = 1;
            if (ouchblink == 3)
            {
                this.hat.renderer.enabled = false;
                this.fat.renderer.enabled = false;
            }
            
            if (ouchblink == 0)
            {
                this.hat.renderer.enabled = true;
                this.fat.renderer.enabled = true;
            }
            
            if (ouchblink == 2 && M.ouchtimer < 940)
            {
                M.Eff(this.transform.position, "cloud1");
            }
            
            if (ouchblink == 4 && M.ouchtimer > 960)
            {
                if (gothit == 0)
                {
                    M.PlaySound(this.transform, M.sfxouch1);
                }
                
                gothit = 1;
                M.Eff(this.transform.position, "smack1");
                M.Eff(this.transform.position, "cloud1");
            }
        }
        
        if (M.ouchtimer <= 2 && !(this.fat.renderer.enabled))
        {
            this.hat.renderer.enabled = true;
            this.fat.renderer.enabled = true;
        }
        
        if (M.ouchtimer <= 2)
        {
            gothit = 0;
        }
        
        // Between 501 and 950 both renderers stay hidden, which overrides the blink. Above 500 the
        // body is also held still.
        if (M.ouchtimer > 500 && M.ouchtimer <= 950)
        {
            this.hat.renderer.enabled = false;
            this.fat.renderer.enabled = false;
        }
        
        if (M.ouchtimer > 500)
        {
            this.rigidbody.velocity = new Vector3(0, 0, 0);
        }
        
        // Axes are negated, and arrow keys override them with values of the same sign, so left
        // gives h = 1 just as a negated left axis would.
        float h = -Input.GetAxis("Horizontal");
        float v = -Input.GetAxis("Vertical");
        
        if (Input.GetKey("left"))
        {
            h = 1;
        }
        
        if (Input.GetKey("right"))
        {
            h = -1;
        }
        
        if (Input.GetKey("up"))
        {
            v = -1;
        }
        
        if (Input.GetKey("down"))
        {
            v = 1;
        }
        
        // -1000 marks no direct input. Any axis beyond 0.1 gives an angle in degrees instead. Up
        // gives atan2(0, -1) = 180, so goangle becomes the camera yaw, straight ahead. Right gives
        // -90, so goangle becomes yaw - 270, which is 90 to the camera's right.
        float md = -1000;
        if (h > 0.1f || h < -0.1f || v > 0.1f || v < -0.1f)
        {
            md = Mathf.Atan2(h, v) * 180 / Mathf.PI;
        }
        
        grnd = 0;
        
        if (IsGrounded())
        {
            grnd = 1;
        }
        
        if (grnd == 0)
        {
            addy = 0;
        }
        
        // addy counts grounded steps up to 5 and is cleared in the air. It equals 3 only once per
        // landing, on the third grounded step.
        if (grnd == 1 && addy < 5)
        {
            addy++;
        }
        
        if (addy == 3)
        {
            M.PlaySound(this.transform, M.sfxbam2);
            // The landing effect is spawned 0.8 below the body, which is then moved back to where
            // it was.
            Vector3 down = this.transform.position;
            down.y = this.transform.position.y - 0.8f;
            this.transform.position = down;
            M.Eff(this.transform.position, "smack1");
            Vector3 up = this.transform.position;
            up.y = this.transform.position.y + 0.8f;
            this.transform.position = up;
        }
        
        // Landing and hit handling run from the first step, but steering waits until 0.2 s after
        // level load.
        if (Time.timeSinceLevelLoad < 0.2f)
        {
            return;
        }
        
        if (M.inputangle >= 0 || md >= -360)
        {
            // Direct input in md takes precedence over M.inputangle.
            goangle = M.inputangle - 90 + UnityEngine.Camera.main.transform.eulerAngles.y;
            
            if (md >= -360)
            {
                goangle = md - 180 + UnityEngine.Camera.main.transform.eulerAngles.y;
            }
            
            Quaternion rotwas = this.transform.rotation;
            // Only yaw is kept, and it is set to goangle. A 3-unit step forward and back then
            // yields f1, a horizontal vector of length 3 pointing along goangle, and the old
            // rotation is restored.
            Quaternion rot = this.transform.rotation;
            Vector3 euler = rot.eulerAngles;
            euler.x = 0;
            rot.eulerAngles = euler;
            this.transform.rotation = rot;
            rot = this.transform.rotation;
            euler = rot.eulerAngles;
            euler.z = 0;
            rot.eulerAngles = euler;
            this.transform.rotation = rot;
            rot = this.transform.rotation;
            euler = rot.eulerAngles;
            euler.y = goangle;
            rot.eulerAngles = euler;
            this.transform.rotation = rot;
            Vector3 f1 = this.transform.position;
            this.transform.Translate(0, 0, 3);
            f1 = this.transform.position - f1;
            this.transform.Translate(0, 0, -3);
            this.transform.rotation = rotwas;
            
            // Per axis, any push on that axis is dropped, whichever way it points, once speed
            // exceeds 8 in the air or 20 on the ground.
            if (!(this.rigidbody.velocity.x <= 8) && grnd == 0)
            {
                f1.x = 0;
            }
            
            if (!(this.rigidbody.velocity.z <= 8) && grnd == 0)
            {
                f1.z = 0;
            }
            
            if (!(this.rigidbody.velocity.x >= -8) && grnd == 0)
            {
                f1.x = 0;
            }
            
            if (!(this.rigidbody.velocity.z >= -8) && grnd == 0)
            {
                f1.z = 0;
            }
            
            if (!(this.rigidbody.velocity.x >= -20) && grnd == 1)
            {
                f1.x = 0;
            }
            
            if (!(this.rigidbody.velocity.z >= -20) && grnd == 1)
            {
                f1.z = 0;
            }
            
            if (!(this.rigidbody.velocity.x <= 20) && grnd == 1)
            {
                f1.x = 0;
            }
            
            if (!(this.rigidbody.velocity.z <= 20) && grnd == 1)
            {
                f1.z = 0;
            }
            
            // A full f1 of length 3 gives an impulse of 0.33 on the ground or 0.18 in the air.
            if (grnd == 1)
            {
                this.rigidbody.AddForce(f1 * 0.11f, ForceMode.Impulse);
            }
            
            if (grnd == 0)
            {
                this.rigidbody.AddForce(f1 * 0.06f, ForceMode.Impulse);
            }
        }
        
        // vel is |x| + |z| of the velocity, so speed along a diagonal counts more than its true
        // length.
        vel = 0;
        
        if (!(this.rigidbody.velocity.x <= 0))
        {
            vel += this.rigidbody.velocity.x;
        }
        
        if (!(this.rigidbody.velocity.x >= 0))
        {
            vel += this.rigidbody.velocity.x * -1;
        }
        
        if (!(this.rigidbody.velocity.z <= 0))
        {
            vel += this.rigidbody.velocity.z;
        }
        
        if (!(this.rigidbody.velocity.z >= 0))
        {
            vel += this.rigidbody.velocity.z * -1;
        }
        
        if (M.mtap > 0 || fired == 1)
        {
            Debug.Log("plop");
            M.mtap = 0;
            
            if (grnd == 1)
            {
                // A running jump goes higher. With vel 10 the impulse is 12 + 10 / 2.5 = 16.
                this.rigidbody.AddForce(new Vector3(0, 12 + vel / 2.5f, 0), ForceMode.Impulse);
                M.PlaySound(this.transform, M.sfxjump);
            }
        }
        
        // An extra downward impulse is added every unpaused step on top of gravity.
        this.rigidbody.AddForce(new Vector3(0, -0.1f, 0), ForceMode.Impulse);
        
        if (fired > 0)
        {
            fired++;
        }
    }
    
    public virtual bool IsGrounded()
    {
        bool r = false;
        RaycastHit p1;
        if (Physics.Raycast(this.transform.position, -Vector3.up, out p1, distToGround + 0.1f))
        {
            r = true;
            // Hits on layer 9 do not count as ground.
            if (p1.transform.gameObject.layer == 9)
            {
                r = false;
            }
        }
        return r;
    }
}
