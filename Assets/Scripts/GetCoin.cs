/*
 * Handles a collectible coin whose collected state is looked up in M by id. Update either flies
 * the coin toward a non-zero flyto, or spins it and checks whether M.focon is close enough to
 * collect it. FixedUpdate only advances t1 and scatters star effects while the coin is flying. A
 * zero flyto means no target, so a coin can never fly to the world origin.
 */
using System;
using UnityEngine;

[Serializable]
public class GetCoin : MonoBehaviour
{
    private float getty;
    private float yy;
    public int id;
    /// <summary>
    /// Scales the 1.4 pickup radius. At 2 the coin is collected within 2.8.
    /// </summary>
    public float distgetmulti = 1f;
    public Vector3 flyto = new Vector3(0f, 0f, 0f);
    public float fly;
    private int t1;
    
    public virtual void Start()
    {
        // A coin already collected in M is destroyed before it appears. During the first 0.3 s,
        // Update repeats this check.
        if (M.GottenCoin(id) == 1)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    public virtual void Update()
    {
        if (M.pause >= 2)
        {
            return;
        }
        
        if (Time.timeSinceLevelLoad <= 0.3f && M.GottenCoin(id) == 1)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        
        if (flyto != new Vector3(0, 0, 0))
        {
            // For the first 0.6 s (fly rising 5 per second up to 3) the coin only turns toward
            // flyto. After that it moves 6 per second and stops flying once it is within 0.3.
            this.transform.LookAt(flyto);
            fly += 5 * Time.deltaTime;
            
            if (fly > 3)
            {
                this.transform.Translate(0, 0, 6 * Time.deltaTime);
                
                if (Vector3.Distance(this.transform.position, flyto) <= 0.3f)
                {
                    flyto = new Vector3(0, 0, 0);
                }
            }
            
            Vector3 ea = this.transform.eulerAngles;
            // After moving, the orientation is overwritten with a fixed pose. The next frame's
            // LookAt aims it at flyto again before it moves.
            ea.x = 0;
            this.transform.eulerAngles = ea;
            ea = this.transform.eulerAngles;
            ea.y = 180;
            this.transform.eulerAngles = ea;
            ea = this.transform.eulerAngles;
            ea.z = 90;
            this.transform.eulerAngles = ea;
        }
        else
        {
            this.transform.Rotate(25 * Time.deltaTime, 0, 0);
            Vector3 down = this.transform.position;
            // The pickup distance is measured from 0.5 below the coin. The coin is put back right
            // after.
            down.y = this.transform.position.y - 0.5f;
            this.transform.position = down;
            
            // getty makes collection happen only once. The 0.3 s delay stops a pickup on the frame
            // the level loads.
            if (Time.timeSinceLevelLoad > 0.3f && Vector3.Distance(this.transform.position, M.focon.position) < 1.4f * distgetmulti && getty == 0)
            {
                getty = 1;
                M.PlaySound(M.focon, M.sfxget1);
                M.GetCoin(id);
                M.CountStuff();
                M.xtim1 = 5;
            }
            
            Vector3 up = this.transform.position;
            up.y = this.transform.position.y + 0.5f;
            this.transform.position = up;
            
            if (getty > 0)
            {
                // Collection sets getty to 1, and this adds deltaTime * 10 on the same frame. Any
                // frame with a positive deltaTime therefore pushes it past 1, which spawns three
                // stars and destroys the coin.
                getty += Time.deltaTime * 10;
                Vector3 rise = this.transform.position;
                rise.y = this.transform.position.y + yy;
                this.transform.position = rise;
                
                if (t1 == 1)
                {
                    M.Eff(this.transform.position, "star1");
                }
            }
            
            if (getty > 1)
            {
                M.Eff(this.transform.position, "star1");
                M.Eff(this.transform.position, "star1");
                M.Eff(this.transform.position, "star1");
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
    
    public virtual void FixedUpdate()
    {
        if (M.pause >= 2)
        {
            return;
        }
        
        t1++;
        
        // t1 cycles 0 to 6. On steps 1, 3 and 5 a flying coin spawns a star: one within 1.8 per
        // axis, and two within 0.8.
        if (t1 > 6)
        {
            t1 = 0;
        }
        
        if (flyto != new Vector3(0, 0, 0) && t1 == 1)
        {
            M.Eff(new Vector3(this.transform.position.x + UnityEngine.Random.Range(-1.8f, 1.8f), this.transform.position.y + UnityEngine.Random.Range(-1.8f, 1.8f), this.transform.position.z + UnityEngine.Random.Range(-1.8f, 1.8f)), "star1");
        }
        
        if (flyto != new Vector3(0, 0, 0) && t1 == 3)
        {
            M.Eff(new Vector3(this.transform.position.x + UnityEngine.Random.Range(-0.8f, 0.8f), this.transform.position.y + UnityEngine.Random.Range(-0.8f, 0.8f), this.transform.position.z + UnityEngine.Random.Range(-0.8f, 0.8f)), "star1");
        }
        
        if (!(flyto != new Vector3(0, 0, 0) && t1 == 5))
        {
            return;
        }
        
        M.Eff(new Vector3(this.transform.position.x + UnityEngine.Random.Range(-0.8f, 0.8f), this.transform.position.y + UnityEngine.Random.Range(-0.8f, 0.8f), this.transform.position.z + UnityEngine.Random.Range(-0.8f, 0.8f)), "star1");
    }
}
