/*
 * Runs a player character through three Unity callbacks that share state through fields on M
 * rather than by calling each other. FixedUpdate counts down hurt, blink and death on a fixed
 * step. LateUpdate then resets or overrides the CharacterMotor's gravity and acceleration after
 * Update has written velocities. Update reads input and probes the ground, walls, ceiling and NPCs
 * with linecasts. It turns stick or tap input into a camera-relative move through the helper
 * transform M.self, then runs jumping, swimming, gliding, the ground pound (M.mov 5), the dash
 * (M.mov 6) and animation choice. This class sets M.mov only to -1, 0, 5 and 6; the values 2, 500,
 * 510 and 999 are only tested. Angle fields use values at or below -500 to mean "none", and
 * M.point.position.x below -100000 means "no target".
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class Player : MonoBehaviour
{
    /// <summary>
    /// Cached in Start; its movement, jumping and sliding settings are written directly every
    /// frame, so this component must be on the same GameObject.
    /// </summary>
    private CharacterMotor mot;
    /// <summary>
    /// Declared with new to hide the inherited Component.controller member; it is used only to
    /// switch slopeLimit between 70 and 0 for sliding.
    /// </summary>
    private new CharacterController controller;
    /// <summary>
    /// Model whose yaw is slerped toward the move direction and whose Animation component plays the
    /// clip named by goani.
    /// </summary>
    public Transform mod;
    /// <summary>
    /// Shown and hidden together with hat to make the character flicker while M.blink counts down
    /// and to hide it during the death sequence.
    /// </summary>
    public Transform mod2;
    /// <summary>
    /// Yaw from the camera to M.self after this frame's step, used as the heading the model turns
    /// toward.
    /// </summary>
    private float dir = 0f;
    /// <summary>
    /// Horizontal input in -1..1; it is replaced by -1, 0 or 1 from the arrow keys when the axis is
    /// inside the 0.1 dead zone, and zeroed while blocked.
    /// </summary>
    public float xx = 0f;
    public float yy = 0f;
    /// <summary>
    /// Forward step given to M.self each Update: 1.8 for a full walk, scaled by M.mdist for tap
    /// moves, and 0 when idle.
    /// </summary>
    public float spd = 0f;
    /// <summary>
    /// Clip name chosen this frame and matched against string literals in the animation block, so a
    /// new clip needs both a place that sets it and a matching branch there.
    /// </summary>
    public string goani = "";
    public int iswalking = 0;
    /// <summary>
    /// 1 when the ground linecast hits a normal steeper than 0.72 in y or the motor's ground normal
    /// does; many jump and animation checks need this and mot.grounded together.
    /// </summary>
    public int grnd = 0;
    private float coly = 0f;
    /// <summary>
    /// Stick angle in degrees from Atan2(xx, yy): up is 0, right is 90, down 180 and left -90;
    /// -1000 after a block clears it.
    /// </summary>
    private float angle = 0f;
    /// <summary>
    /// Target yaw for M.self; it is reset to -1000 after every move step, so a value lasts one
    /// frame only.
    /// </summary>
    public float goangle = -1;
    /// <summary>
    /// Length of the four horizontal wall probes and the distance the player is held away from a
    /// wall they hit.
    /// </summary>
    public float push = 0.4f;
    public float pushyoff = 0.15f;
    /// <summary>
    /// The ground linecast runs from 0.3 above the position down to 0.2 below it.
    /// </summary>
    public float grndystart = 0.3f;
    public float grndyend = -0.2f;
    /// <summary>
    /// Yaw of a steered jump toward M.point; anything at or below -500 means no steering, and -1000
    /// is the value written to cancel it.
    /// </summary>
    public float jumptoangle = -1000;
    public Transform hat;
    /// <summary>
    /// Multiplier for the hat scale; it grows toward 12 while gliding and shrinks to 0 otherwise,
    /// and above 8 it selects the glide clip.
    /// </summary>
    public float hatsize = 1;
    public Transform shad;
    /// <summary>
    /// Instance of shad created in Start and moved every Update to the ground under the player.
    /// </summary>
    private Transform shadow;
    /// <summary>
    /// 1 arms gliding: set while airborne with no held tap, and cleared on landing, in water and in
    /// any mode but 0.
    /// </summary>
    public int glide = 0;
    /// <summary>
    /// Remaining glide time, counted down at 30 per second, so 5 lasts about one sixth of a second
    /// unless it is refilled.
    /// </summary>
    public float glidet = 0;
    /// <summary>
    /// Frames of forced sliding left after the motor reports ground that the own linecast rejects
    /// as too steep.
    /// </summary>
    private int slippy = 0;
    public int layerwas = 0;
    /// <summary>
    /// Fixed-step counters: t1 cycles 0..2, t2 cycles 0..5 and is used to blink and to thin out
    /// effects, and t3 climbs to 12 and stays there.
    /// </summary>
    public int t1 = 0;
    public int t2 = 0;
    public int t3 = 0;
    /// <summary>
    /// Phase clock for the pound and the dash, rising 5 per second; the jumps to 20, 100 and 1000
    /// mark the start of later phases.
    /// </summary>
    public float buttimer = 0;
    /// <summary>
    /// Set to 1 when a pound lands so another cannot start until the player is on the ground and
    /// not rising, or in water.
    /// </summary>
    public float didbutt = 0;
    /// <summary>
    /// Dash heading in degrees; it can bend toward the input while the dash is running.
    /// </summary>
    public float buttangle = 0;
    public int inwater = 0;
    public Transform starry;
    /// <summary>
    /// Becomes 1 when the dash button is held with stick input during the dash wind-up, so the
    /// stick sets the direction and letting go launches.
    /// </summary>
    private int didfire3 = 0;
    /// <summary>
    /// Height below which the player dies; 0 switches the check off.
    /// </summary>
    public float ydie = 0f;
    /// <summary>
    /// Keeps transform.rotation while LookAt is used only to measure the yaw to M.point.
    /// </summary>
    private Quaternion rott;
    /// <summary>
    /// World displacement of M.self this frame, handed to the motor as its input move direction.
    /// </summary>
    private Vector3 mov;
    private RaycastHit hit;
    private Quaternion rot;
    private float ywas = 0f;
    /// <summary>
    /// Horizontal distance to M.point while steering a jump; it is reset to 100 each frame when
    /// there is no target.
    /// </summary>
    private float disty = 0f;
    public int hum = 0;
    /// <summary>
    /// Playback speed source for the walking2 clip, built from the motor's horizontal velocity.
    /// </summary>
    private float w2spd = 1f;
    /// <summary>
    /// Time spent walking or running, rising 5 per second; above 5, which is one second, it raises
    /// the motor's top speed.
    /// </summary>
    private float walktim = 0f;
    /// <summary>
    /// Timer for the running dust puff, which fires when it passes 2 (0.4 seconds).
    /// </summary>
    private float wtim = 0f;

    /// <summary>
    /// Caches components, spawns the shadow and puts the shared mode and hurt fields back to free
    /// movement, so a reloaded level does not carry over a hurt or death state.
    /// </summary>
    public virtual void Start()
    {
        mot = gameObject.GetComponent(typeof(CharacterMotor)) as CharacterMotor;
        controller = gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
        dir = transform.eulerAngles.y;
        angle = transform.eulerAngles.y;
        shadow = UnityEngine.Object.Instantiate(shad) as Transform;
        mod2.renderer.enabled = true;
        hat.renderer.enabled = true;
        // Resets scale because the death sequence shrinks localScale toward zero.
        transform.localScale = new Vector3(1f, 1f, 1f);
        M.mov = 0;
        M.ani = 0;
        M.dir = 0;
        M.ouchtimer = 0;
        // LateUpdate restores gravity to this value whenever it has been dropped to 10 or less
        // outside modes 2, 5 and 6.
        M.gravwas = 25;
        {
            // Parks the object named Pointy far away on x; GameObject.Find returns null if no such
            // object exists, which would throw here.
            Vector3 v = GameObject.Find("Pointy").transform.position;
            v.x = -1e8f;
            GameObject.Find("Pointy").transform.position = v;
        }
        M.ouch = 0;
        M.ouchtimer = 0;
    }

    /// <summary>
    /// Runs the hurt, blink and death timers on the fixed step, so every count below is in fixed
    /// steps; it does nothing in the first 0.1 seconds of a level or while M.pause is 2 or more.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (!(Time.timeSinceLevelLoad >= 0.1f))
            return;
        if (M.pause >= 2)
            return;
        t1 += 1;
        t2 += 1;
        t3 += 1;
        if (t1 > 2)
            t1 = 0;
        if (t2 > 5)
            t2 = 0;
        if (t3 > 12)
            t3 = 12;
        hum = -1;
        // A running explosion hurts the player within 1.2 times its range, for example within 4.8
        // units of M.exppos when M.exprange is 4.
        if (M.exptimer > 1 && !(Vector3.Distance(M.player.position, M.exppos) >= M.exprange * 1.2f))
            M.ouch = 1;
        // While M.blink is positive the model and hat hide at t2 3 and show at t2 0, giving a
        // six-step flicker, and they are forced visible on the step the count reaches 0.
        if (!(M.blink <= 0))
        {
            if (t2 == 0)
            {
                mod2.renderer.enabled = true;
                hat.renderer.enabled = true;
            }
            if (t2 == 3)
            {
                mod2.renderer.enabled = false;
                hat.renderer.enabled = false;
            }
            M.blink -= 1;
            if (M.blink == 0)
            {
                mod2.renderer.enabled = true;
                hat.renderer.enabled = true;
            }
        }
        // Applies a hit only when no hurt timer is running, and M.ouch is cleared right after, so
        // further hits during the 90-step window are dropped. The hit takes one hit point (floored
        // at 0), drops any held object, locks the modes at -1 and clears the jump target.
        if (!(M.ouch <= 0) && !(M.ouchtimer > 0))
        {
            M.holding = null;
            M.PlaySound(transform, M.sfxouch2);
            M.hpis--;
            if (M.hpis < 0)
                M.hpis = 0;
            M.ouchtimer = 90;
            M.mov = -1;
            M.ani = -1;
            M.dir = -1;
            M.blink = 90;
            M.placedat = null;
            M.mdist = 0;
            {
                Vector3 v = M.point.position;
                v.x = -100000000;
                M.point.position = v;
            }
        }
        // With no hit points left, the timer jumps to 1000 to begin death; the below-100 test
        // stops a running death from restarting every step.
        if (M.hpis <= 0 && !(M.ouchtimer >= 100))
            M.ouchtimer = 1000;
        M.ouch = 0;
        if (!(M.ouchtimer <= 0))
            M.ouchtimer -= 1;
        // During the first 20 steps of a hurt (timer 90 down to 71) velocity is zeroed and the
        // ouch clip is forced; at 70 control returns by putting the modes back to 0.
        if (!(M.ouchtimer <= 70))
        {
            goani = "ouch";
            mot.movement.velocity = new Vector3(0f, 0f, 0f);
        }
        if (M.ouchtimer == 70)
        {
            M.mov = 0;
            M.ani = 0;
            M.dir = 0;
        }
        // Timer values 1 to 3 snap to 0, so the hurt ends three steps early.
        if (!(M.ouchtimer <= 0) && !(M.ouchtimer > 3))
            M.ouchtimer = 0;
        // Death sequence from 1000 down: each step spins the model 10 degrees and shrinks every
        // axis by 0.01, so after 100 steps, at timer 900, the scale has fallen from 1 to 0.
        if (!(M.ouchtimer <= 500))
        {
            {
                Quaternion q = mod.transform.rotation;
                Vector3 angles = q.eulerAngles;
                angles.y = mod.transform.rotation.eulerAngles.y + 10;
                q.eulerAngles = angles;
                mod.transform.rotation = q;
            }
            {
                Vector3 v = transform.localScale;
                v.x = transform.localScale.x - 0.01f;
                transform.localScale = v;
            }
            {
                Vector3 v = transform.localScale;
                v.y = transform.localScale.y - 0.01f;
                transform.localScale = v;
            }
            {
                Vector3 v = transform.localScale;
                v.z = transform.localScale.z - 0.01f;
                transform.localScale = v;
            }
            // effects
            if (!(M.ouchtimer <= 930) && t2 == 1)
                M.Eff(new Vector3(M.player.position.x + UnityEngine.Random.Range(-1, 1), M.player.position.y + 0.5f + UnityEngine.Random.Range(-1, 1), M.player.position.z + UnityEngine.Random.Range(-1, 1)), "cloud1");
            if (M.ouchtimer == 990)
            {
                M.PlaySound(transform, M.sfxouch2);
                M.Eff(new Vector3(M.player.position.x + UnityEngine.Random.Range(-1, 1), M.player.position.y + 0.5f + UnityEngine.Random.Range(-1, 1), M.player.position.z + UnityEngine.Random.Range(-1, 1)), "smack1");
            }
            if (M.ouchtimer == 978)
            {
                M.PlaySound(transform, M.sfxouch2);
                M.Eff(new Vector3(M.player.position.x + UnityEngine.Random.Range(-1, 1), M.player.position.y + 0.5f + UnityEngine.Random.Range(-1, 1), M.player.position.z + UnityEngine.Random.Range(-1, 1)), "smack1");
            }
            if (M.ouchtimer == 965)
            {
                M.PlaySound(transform, M.sfxouch2);
                M.Eff(new Vector3(M.player.position.x + UnityEngine.Random.Range(-1, 1), M.player.position.y + 0.5f + UnityEngine.Random.Range(-1, 1), M.player.position.z + UnityEngine.Random.Range(-1, 1)), "smack1");
            }
            // Fade starts at 942, and the model stays hidden from 930 down to 501.
            if (M.ouchtimer == 942)
                M.fadeout = 1;
        }
        if (!(M.ouchtimer <= 500) && !(M.ouchtimer > 930))
        {
            mod2.renderer.enabled = false;
            hat.renderer.enabled = false;
        }
        // At 900 hit points are restored to 2 and the title1 scene loads, which ends this instance
        // before the timer gets lower.
        if (M.ouchtimer == 900)
        {
            M.hpis = 2;
            M.HitPointsMax = 2;
            M.blink = 0;
            Application.LoadLevel("title1");
        }
        // Star effects: every step once a dash has launched (buttimer at least 100), every sixth
        // step during its wind-up or in mode 510, and every step while rising faster than 16.
        if (M.mov == 6 && !(buttimer < 100))
            M.Eff(new Vector3(M.player.position.x, M.player.position.y + 0.5f, M.player.position.z), "star1");
        if (M.mov == 6 && !(buttimer >= 100) && t2 == 1)
            M.Eff(new Vector3(M.player.position.x, M.player.position.y + 0.5f, M.player.position.z), "star1");
        if (M.mov == 510 && t2 == 1)
            M.Eff(new Vector3(M.player.position.x, M.player.position.y + 0.5f, M.player.position.z), "star1");
        if (!(M.mot.movement.velocity.y <= 16))
            M.Eff(new Vector3(M.player.position.x, M.player.position.y + 0.5f, M.player.position.z), "star1");
    }

    /// <summary>
    /// Runs after Update has written velocities. Gravity is restored to M.gravwas outside modes 2,
    /// 5 and 6, which set gravity themselves; water settings come second so they win, and glide
    /// settings come last.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (!(M.mot.movement.gravity > 10) && M.mov != 2 && M.mov != 6 && M.mov != 5)
        {
            M.mot.movement.gravity = M.gravwas;
            M.mot.movement.maxAirAcceleration = 28;
            M.mot.movement.maxGroundAcceleration = 32;
        }
        if (M.InWater(M.player.position) == 1 && M.mov != 2 && M.mov != 6 && M.mov != 5)
        {
            M.mot.movement.gravity = 8;
            M.mot.movement.maxAirAcceleration = 6;
            M.mot.movement.maxGroundAcceleration = 6;
        }
        // While a glide is active, gravity drops to 1 when falling faster than 2 per second and
        // goes back up to 10 when falling slower or rising.
        if (!(glidet <= 0) && !(mot.movement.gravity <= 1) && !(mot.movement.velocity.y >= -2))
            mot.movement.gravity = 1;
        if (!(glidet <= 0) && !(mot.movement.gravity >= 10) && !(mot.movement.velocity.y <= -2))
            mot.movement.gravity = 10;
    }

    /// <summary>
    /// Per-frame control: animation is switched off while paused, and most of this method is
    /// skipped in that state.
    /// </summary>
    public virtual void Update()
    {
        if (M.pause < 2 && !mod.animation.enabled)
            mod.animation.enabled = true;
        if (M.pause >= 2)
            mod.animation.enabled = false;
        else
        {
            // Repeats the hurt freeze every frame so the motor cannot build velocity between fixed
            // steps.
            if (!(M.ouchtimer <= 70))
            {
                goani = "ouch";
                mot.movement.velocity = new Vector3(0f, 0f, 0f);
            }
            if (Input.GetKeyDown(KeyCode.F2) && M.debug == 1)
                M.ouch = 1;
            // starry show dash spot
            starry.LookAt(new Vector3(transform.position.x, starry.position.y, transform.position.z));
            // follow player
            {
                Vector3 v = starry.position;
                v.x = M.player.position.x;
                starry.position = v;
            }
            {
                Vector3 v = starry.position;
                v.z = M.player.position.z;
                starry.position = v;
            }
            starry.Translate(3f * Time.deltaTime, 0f, -0.9f);
            {
                Vector3 v = starry.eulerAngles;
                v.z = 0;
                starry.eulerAngles = v;
            }
            {
                Vector3 v = starry.eulerAngles;
                v.x = -90;
                starry.eulerAngles = v;
            }
            // The effect is tested before the renderer is switched on, so it plays once, on the
            // frame the dash becomes available again.
            if (!(M.dashtimer > 0) && !starry.renderer.enabled && M.gotdash >= 1)
                M.Eff(starry.position, "star1");
            if (!(M.dashtimer > 0) && M.gotdash > 0 && !starry.renderer.enabled)
                starry.renderer.enabled = true;
            if ((M.dashtimer > 0 || M.gotdash <= 0) && starry.renderer.enabled)
                starry.renderer.enabled = false;
            // goal gates
            if (M.goalgate.Length > 1 && !(Time.timeSinceLevelLoad >= 0.5f))
            {
                GameObject gate = GameObject.Find(M.goalgate);
                Transform n = gate != null ? gate.transform : null;
                M.entering = 3;
                if (n != null)
                {
                    M.entering = 3;
                    // The name is cleared only when the gate is found, so the search repeats each
                    // frame until the 0.5-second window ends.
                    M.goalgate = "";
                    n.Translate(0, -1, 1.5f);
                    M.player.position = n.position;
                    n.Translate(0, 1, -1.5f);
                    M.mot.grounded = false;
                    M.mot.jumping.jumping = true;
                    M.mot.movement.velocity.y = 8;
                    n.Translate(0, 0, 5);
                    M.point.position = n.position;
                    n.Translate(0, 0, -5);
                    jumptoangle = M.mod.transform.rotation.eulerAngles.y;
                    M.mdist = 1.5f;
                }
                M.mov = 0;
                M.ani = 0;
                M.dir = 0;
            }
            // Decays at 30 per second, so the value 3 lasts 0.1 seconds.
            if (!(M.entering <= 0))
                M.entering -= (30 * Time.deltaTime);
            // min y
            if (ydie != 0 && M.focon == M.fatty)
                if (!(M.fatty.position.y >= ydie - 2))
                    M.GoPlayer();
            if (ydie != 0 && M.focon != M.fatty)
                if (!(M.player.position.y >= ydie) && M.hpis > 0 && !(Time.timeSinceLevelLoad <= 0.5f) && !(M.ouchtimer > 0))
                {
                    M.hpis = 0;
                    M.ouch = 1;
                }
            inwater = M.InWater(M.player.position);
            // raycast
            coly = 0f;
            M.onobj = null;
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + grndystart, transform.position.z), new Vector3(transform.position.x, transform.position.y + grndyend, transform.position.z), out hit))
            {
                if (hit.transform.gameObject.layer != 9)
                {
                    coly = hit.normal.y;
                    M.onobj = hit.transform;
                }
            }
            grnd = 0;
            if (!(coly <= 0.72f))
                grnd = 1;
            // mot grnd
            if (!(mot.groundNormal.y <= 0.72f))
            {
                grnd = 1;
                mot.grounded = true;
                mot.jumping.jumping = false;
            }
            // push
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + pushyoff, transform.position.z), new Vector3(transform.position.x + push, transform.position.y + pushyoff, transform.position.z), out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
            {
                {
                    Vector3 v = transform.position;
                    v.x = hit.point.x - push;
                    transform.position = v;
                }
            }
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + pushyoff, transform.position.z), new Vector3(transform.position.x - push, transform.position.y + pushyoff, transform.position.z), out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
            {
                {
                    Vector3 v = transform.position;
                    v.x = hit.point.x + push;
                    transform.position = v;
                }
            }
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + pushyoff, transform.position.z), new Vector3(transform.position.x, transform.position.y + pushyoff, transform.position.z + push), out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
            {
                {
                    Vector3 v = transform.position;
                    v.z = hit.point.z - push;
                    transform.position = v;
                }
            }
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + pushyoff, transform.position.z), new Vector3(transform.position.x, transform.position.y + pushyoff, transform.position.z - push), out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
            {
                {
                    Vector3 v = transform.position;
                    v.z = hit.point.z + push;
                    transform.position = v;
                }
            }
            // Floor snap: a hit between 0.5 above and 0.02 below places the feet 0.02 above the
            // hit point.
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z), out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy"))
            {
                {
                    Vector3 v = transform.position;
                    v.y = hit.point.y + 0.02f;
                    transform.position = v;
                }
            }
            // Ceiling: while airborne by both ground tests, a hit within 1.5 above puts the
            // position 1.5 under the hit, which keeps the head out of the ceiling.
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), out hit) && hit.collider != collider && hit.collider.gameObject.layer != 9 && !hit.transform.CompareTag("Enemy") && grnd == 0 && !mot.grounded)
            {
                {
                    Vector3 v = transform.position;
                    v.y = hit.point.y - 1.5f;
                    transform.position = v;
                }
            }
            // A random point within 0.5 on x and z is probed each frame, so over several frames
            // the whole footprint is checked for an NPC. Landing on one in mode 0 while rising
            // slower than 6 bounces the player at 10, keeps the model's heading and clears the
            // target.
            float bx = UnityEngine.Random.Range(-0.5f, 0.5f);
            float by = UnityEngine.Random.Range(-0.5f, 0.5f);
            if (Physics.Linecast(new Vector3(transform.position.x + bx, transform.position.y + 0.5f, transform.position.z + by), new Vector3(transform.position.x + bx, transform.position.y - 0.5f, transform.position.z + by), out hit) && hit.collider != collider && hit.transform.CompareTag("NPC") && M.mov == 0 && !(M.mot.movement.velocity.y >= 6))
            {
                M.mot.grounded = false;
                M.mot.jumping.jumping = true;
                M.mot.movement.velocity.y = 10;
                M.mdist = 0.5f;
                M.jangle = M.mod.transform.rotation.eulerAngles.y;
                M.inputangle = M.mod.transform.rotation.eulerAngles.y;
                jumptoangle = M.mod.transform.rotation.eulerAngles.y;
                M.placedat = null;
                {
                    Vector3 v = M.point.position;
                    v.x = -100000000;
                    M.point.position = v;
                }
                M.Eff(transform.position, "smack1");
                M.PlaySound(M.player, M.sfxouch2);
            }
            // shadow
            {
                // The shadow is hidden at y -10000 and then placed 0.1 above the first non-Enemy
                // hit within 20 below. With M.fatty in focus it goes under that object instead,
                // and during death it is pushed away on x.
                Vector3 v = shadow.position;
                v.y = -10000;
                shadow.position = v;
            }
            if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z), new Vector3(transform.position.x, transform.position.y - 20, transform.position.z), out hit) && !hit.transform.CompareTag("Enemy"))
            {
                shadow.position = hit.point;
                {
                    Vector3 v = shadow.position;
                    v.y = shadow.position.y + 0.1f;
                    shadow.position = v;
                }
            }
            if (M.focon == M.fatty)
            {
                if (Physics.Linecast(new Vector3(M.focon.position.x, M.focon.position.y + 0.3f, M.focon.position.z), new Vector3(M.focon.position.x, M.focon.position.y - 20, M.focon.position.z), out hit) && !hit.transform.CompareTag("Enemy"))
                {
                    shadow.position = hit.point;
                    {
                        Vector3 v = shadow.position;
                        v.y = shadow.position.y + 0.1f;
                        shadow.position = v;
                    }
                }
            }
            if (!(M.ouchtimer <= 500))
            {
                {
                    Vector3 v = shadow.position;
                    v.x = -1000000;
                    shadow.position = v;
                }
            }
            // controllers
            xx = Input.GetAxis("Horizontal");
            yy = Input.GetAxis("Vertical");
            // A block zeros input, resets the axes and clears tap state, angles and steering, so
            // nothing queued carries over once the block ends.
            if (M.block2 > 0 || M.block > 0)
            {
                xx = 0f;
                yy = 0f;
                Input.ResetInputAxes();
                M.mtap = 0;
                M.mdown = 0;
                M.inputangle = -1000;
                angle = -1000;
                M.mdist = 0;
                jumptoangle = -1000;
                spd = 0;
            }
            // Arrow keys are read only when the stick is inside the 0.1 dead zone and nothing is
            // blocking; any arrow press cancels jump steering.
            if (!(xx >= 0.1f) && !(xx <= -0.1f) && !(yy >= 0.1f) && !(yy <= -0.1f) && M.block <= 0 && M.block2 <= 0)
            {
                xx = 0f;
                yy = 0f;
                if (Input.GetKey("left"))
                {
                    xx = -1f;
                    jumptoangle = -1000;
                }
                if (Input.GetKey("right"))
                {
                    xx = 1f;
                    jumptoangle = -1000;
                }
                if (Input.GetKey("up"))
                {
                    yy = 1f;
                    jumptoangle = -1000;
                }
                if (Input.GetKey("down"))
                {
                    yy = -1f;
                    jumptoangle = -1000;
                }
            }
            // With M.fatty in focus the rest of Update is skipped, including the M.climb reset at
            // the end.
            if (M.focon == M.fatty)
                return;
            // For example xx 1 and yy 0 give Atan2 of 90 degrees, so M.self is turned 90 degrees
            // right of the camera's yaw.
            if (xx > 0.1f || xx < -0.1f || yy > 0.1f || !(yy >= -0.1f))
                angle = Mathf.Atan2(xx, yy) * 180f / Mathf.PI;
            // move
            M.self.position = M.cam.transform.position;
            M.self.rotation = M.cam.transform.rotation;
            {
                Vector3 v = M.self.transform.eulerAngles;
                v.x = 0;
                M.self.transform.eulerAngles = v;
            }
            {
                Vector3 v = M.self.transform.eulerAngles;
                v.z = 0;
                M.self.transform.eulerAngles = v;
            }
            mov = M.self.position;
            spd = 0f;
            iswalking = 0;
            // Tap input stores its angle with a 90-degree offset, so M.inputangle 90 means
            // straight ahead of the camera.
            if (!(M.inputangle < 0))
                goangle = M.inputangle - 90 + Camera.main.transform.eulerAngles.y;
            // Moves only in mode 0 with no block2. A tap move is scaled by M.mdist, which is
            // zeroed when the press is short (under 0.7, or under 1 on mobile) and the player is
            // grounded.
            if (xx > 0.1f || xx < -0.1f || yy > 0.1f || yy < -0.1f || !(M.inputangle < 0))
                if (M.mov == 0 && M.block2 <= 0)
                {
                    M.self.transform.Rotate(0f, angle, 0f);
                    if (!(M.mdown <= 0) && !(M.mdown >= 0.7f) && grnd == 1)
                        M.mdist = 0;
                    if (!(M.mdown <= 0) && !(M.mdown >= 1) && grnd == 1 && M.platform == "mobile")
                        M.mdist = 0;
                    spd = 1.8f;
                    if (!(M.inputangle < 0))
                        spd *= M.mdist;
                    iswalking = 1;
                }
            disty = 100;
            // Landing, meaning grounded by both tests and rising slower than 0.3, ends jump
            // steering.
            if (mot.grounded && grnd == 1 && !(mot.movement.velocity.y >= 0.3f))
                jumptoangle = -1000;
            // Steers a jump toward M.point by facing it briefly to read the yaw, then restoring
            // the rotation. Horizontal distance d sets the speed: 1.8 at 1.2 or more, d*1.15 below
            // that (1.0 gives 1.15), d*0.8 below 0.7 (0.5 gives 0.4), and 0 at 0.1 or less.
            if (!(jumptoangle <= -500) && M.mov == 0)
            {
                goangle = jumptoangle;
                spd = 1.8f * M.mdist;
                rott = transform.rotation;
                transform.LookAt(M.point);
                // Targets 600 or more away keep jumptoangle and a speed of 1.8 times M.mdist.
                if (!(Vector3.Distance(M.point.position, transform.position) >= 600))
                {
                    goangle = transform.eulerAngles.y;
                    disty = Vector2.Distance(new Vector2(M.point.position.x, M.point.position.z), new Vector2(transform.position.x, transform.position.z));
                    if (!(disty < 1.2f))
                        spd = 1.8f;
                    if (!(disty >= 1.2f))
                        spd = disty * 1.15f;
                    if (!(disty >= 0.7f))
                        spd = disty * 0.8f;
                    if (!(disty > 0.1f))
                        spd = 0;
                }
                transform.rotation = rott;
            }
            // slopeLimit goes back to 70 and sliding is switched off once the slide frames run
            // out.
            if (!(slippy > 0))
            {
                mot.sliding.enabled = false;
                if (!(controller.slopeLimit >= 70))
                    controller.slopeLimit = 70f;
            }
            if (!(slippy <= 0))
                slippy -= 1;
            // The motor is grounded but the own linecast finds no ground (the slope is steeper
            // than about 44 degrees): slide for 4 frames at speed 1 along the model's facing.
            // slopeLimit 0 makes the controller treat the slope as too steep.
            if (mot.grounded && grnd == 0 && M.mov == 0)
            {
                slippy = 4;
                spd = 1;
                goangle = mod.transform.rotation.eulerAngles.y;
                mot.sliding.enabled = true;
                if (!(controller.slopeLimit <= 0))
                    controller.slopeLimit = 0f;
            }
            // goangle
            if (!(goangle <= -500) && M.mov == 0)
            {
                {
                    Quaternion q = M.self.rotation;
                    Vector3 angles = q.eulerAngles;
                    angles.y = goangle;
                    q.eulerAngles = angles;
                    M.self.rotation = q;
                }
            }
            if (!(M.cangle <= -500))
            {
                {
                    Quaternion q = M.self.rotation;
                    Vector3 angles = q.eulerAngles;
                    angles.y = M.cangle;
                    q.eulerAngles = angles;
                    M.self.rotation = q;
                }
            }
            if (!(M.cangle >= -500) && M.mov != 0)
            {
                {
                    Quaternion q = M.self.rotation;
                    Vector3 angles = q.eulerAngles;
                    angles.y = mod.transform.rotation.eulerAngles.y;
                    q.eulerAngles = angles;
                    M.self.rotation = q;
                }
            }
            // Mode 510 creeps forward at 0.1 per frame.
            if (M.mov == 510)
                spd = 0.1f;
            M.self.Translate(0f, 0f, spd + M.cspd);
            goangle = -1000;
            M.cangle = -1000;
            // Subtracting the new position and flipping the sign gives new minus old, the step
            // M.self took.
            mov -= M.self.position;
            mov = mov * -1f;
            // dir rot
            if (!(spd <= 0))
            {
                rot = M.cam.transform.rotation;
                M.cam.transform.LookAt(M.self.transform);
                dir = M.cam.transform.eulerAngles.y;
                M.cam.transform.rotation = rot;
                ywas = mod.rotation.eulerAngles.y;
                {
                    Quaternion q = mod.rotation;
                    Vector3 angles = q.eulerAngles;
                    angles.y = dir;
                    q.eulerAngles = angles;
                    mod.rotation = q;
                }
                rot = mod.rotation;
                {
                    Quaternion q = mod.rotation;
                    Vector3 angles = q.eulerAngles;
                    angles.y = ywas;
                    q.eulerAngles = angles;
                    mod.rotation = q;
                }
                if (grnd == 1 && M.dir == 0)
                    mod.rotation = Quaternion.Slerp(mod.rotation, rot, 5f * Time.deltaTime);
                if (grnd == 0 && M.dir == 0 && !(disty < 0))
                    mod.rotation = Quaternion.Slerp(mod.rotation, rot, 2f * Time.deltaTime);
            }
            // A block zeros the motor's input unless the mode is 999.
            if ((M.block2 > 0 || M.block > 0) && M.mov != 999)
            {
                mov = new Vector3(0f, 0f, 0f);
                mot.inputMoveDirection = mov;
            }
            // Modes 999, 500 and 510 and block2 leave the motor's input direction untouched.
            if (M.mov != 999 && M.mov != 500 && M.block2 <= 0 && M.mov != 510)
                mot.inputMoveDirection = mov;
            // ground jump
            if (Input.GetButtonDown("Fire1") && mot.grounded && grnd == 1 && M.mov == 0 && M.block2 <= 0 && inwater == 0)
            {
                M.PlaySound(transform, M.sfxjump);
                mot.jumping.jumping = true;
                mot.grounded = false;
                mot.movement.velocity.y = 14.4f;
                M.Eff(new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z), "cloud2");
                glide = 0;
                glidet = 0;
            }
            // water
            int d = 0;
            if (inwater == 1 && !(mot.movement.velocity.y >= -3))
                mot.movement.velocity.y = mot.movement.velocity.y + 30 * Time.deltaTime;
            if (inwater == 1)
                if (M.InWater(new Vector3(M.player.position.x, M.player.position.y + 1, M.player.position.z)) == 0)
                {
                    // At the surface, rising above 1 is damped by 28 per second, and a jump press
                    // while not falling faster than 2 leaps out at 15.
                    if (!(mot.movement.velocity.y <= 1))
                        mot.movement.velocity.y = mot.movement.velocity.y - 28 * Time.deltaTime;
                    d = 1;
                    if (!(mot.movement.velocity.y <= -2))
                        if (Input.GetButtonDown("Fire1") || !(M.mtap <= 0))
                            if (M.mov == 0 && M.block2 <= 0 && inwater == 1)
                            {
                                M.mtap = 0;
                                mot.jumping.jumping = true;
                                mot.grounded = false;
                                mot.movement.velocity.y = 15;
                                glide = 0;
                                glidet = 0;
                                M.PlaySound(transform, M.sfxjump);
                            }
                }
            // Below the surface, a press while not sinking faster than 3 gives a swim stroke of 6
            // upward.
            if (!(mot.movement.velocity.y <= -3) && d == 0)
                if (Input.GetButtonDown("Fire1") || !(M.mtap <= 0))
                    if (M.mov == 0 && M.block2 <= 0 && inwater == 1)
                    {
                        M.mtap = 0;
                        mot.jumping.jumping = true;
                        mot.grounded = false;
                        mot.movement.velocity.y = 6;
                        glide = 0;
                        glidet = 0;
                    }
            // A hold longer than 2 with no tap cancels jump steering.
            if (!(M.mdown <= 2) && !(M.mtap > 0))
                jumptoangle = -1000;
            layerwas = gameObject.layer;
            if (inwater == 1)
                M.placedat = null;
            // Tap targeting for M.mtap between 1 and 6.4: the target is first hidden. The player
            // moves to layer 2, the built-in Ignore Raycast layer, and 1000 units along x, and
            // NoPointDetect objects shift 1,000,000 along x, so the ray can hit neither.
            // Everything is put back afterward in reverse order.
            if (!(M.mtap <= 1) && !(M.mtap >= 6.4f) && M.block2 <= 0 && inwater == 0 && M.mov != 510)
            {
                M.nogoal = 1;
                {
                    Vector3 v = M.point.position;
                    v.y = 1000000;
                    M.point.position = v;
                }
                {
                    Vector3 v = M.point.position;
                    v.x = -1000000;
                    M.point.position = v;
                }
                gameObject.layer = 2;
                {
                    Vector3 v = transform.position;
                    v.x = v.x + 1000;
                    transform.position = v;
                }
                // pick jump pos
                Ray ta = M.hcam.ScreenPointToRay(M.mousepos);
                ta.origin = Camera.main.transform.position;
                M.placedat = null;
                GameObject[] balls = GameObject.FindGameObjectsWithTag("NoPointDetect");
                int t4 = 0;
                for (t4 = 0; t4 < balls.Length; t4 += 1)
                {
                    GameObject ball = balls[t4];
                    {
                        Vector3 v = ball.transform.position;
                        v.x = ball.transform.position.x - 1000000;
                        ball.transform.position = v;
                    }
                }
                if (Physics.Raycast(ta, out hit))
                {
                    jumptoangle = M.jangle - 90;
                    M.nogoal = 0;
                    M.point.position = hit.point;
                    // Clickable and Enemy hits lock onto the object through M.placedat, so the
                    // target follows it as it moves.
                    if (hit.transform.CompareTag("Clickable") || hit.transform.CompareTag("Enemy"))
                    {
                        M.placedat = hit.transform;
                        M.point.position = hit.transform.position;
                        Debug.Log("placed at " + hit.transform.name);
                    }
                }
                t4 = 0;
                for (t4 = 0; t4 < balls.Length; t4 += 1)
                {
                    GameObject ball = balls[t4];
                    {
                        Vector3 v = ball.transform.position;
                        v.x = ball.transform.position.x + 1000000;
                        ball.transform.position = v;
                    }
                }
                {
                    Vector3 v = transform.position;
                    v.x = v.x - 1000;
                    transform.position = v;
                }
                gameObject.layer = layerwas;
                // Setting M.mtap to 1 stops this block from running again for the same tap while
                // keeping the tap alive for the grounded tap-jump below.
                M.mtap = 1;
                if (!(M.point.position.x > -100000))
                {
                    Debug.Log("nogoaljump");
                    jumptoangle = -1000;
                }
            }
            // A block hides the target far away on x and y and drops any locked object.
            if (M.block > 0)
            {
                {
                    Vector3 v = M.point.position;
                    v.x = -10000000;
                    M.point.position = v;
                }
                {
                    Vector3 v = M.point.position;
                    v.y = -10000000;
                    M.point.position = v;
                }
                M.placedat = null;
            }
            if (M.placedat != null)
                M.point.position = M.placedat.transform.position;
            // With no target, M.nogoal is raised and the point is also moved far down.
            if (!(M.point.position.x > -100000))
            {
                M.nogoal = 1;
                {
                    Vector3 v = M.point.position;
                    v.y = -10000000;
                    M.point.position = v;
                }
            }
            if (M.mov == 510)
            {
                M.placedat = null;
                {
                    Vector3 v = M.point.position;
                    v.x = -10000000;
                    M.point.position = v;
                }
                M.nogoal = 1;
            }
            // Tap jump: grounded by both tests, mode 0 and dry. It jumps at 14.4 with full M.mdist
            // and steers at M.jangle - 90 + camera yaw.
            if (!(M.mtap <= 0) && !(M.mtap >= 6.4f) && mot.grounded && grnd == 1 && M.mov == 0 && inwater == 0)
            {
                M.mtap = 0;
                mot.jumping.jumping = true;
                mot.grounded = false;
                mot.movement.velocity.y = 14.4f;
                M.mdist = 1;
                jumptoangle = M.jangle - 90 + Camera.main.transform.rotation.eulerAngles.y;
                glide = 0;
                glidet = 0;
                M.Eff(new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z), "cloud2");
                M.PlaySound(transform, M.sfxjump);
            }
            if (inwater == 1)
                glide = 0;
            // A glide starts while holding (M.mdown above 2 or Fire1) when airborne, armed, in
            // mode 0, with no tap, falling faster than 2.8, dry and with M.gotglide; holding keeps
            // refilling glidet to 5.
            if (M.mdown > 2 || Input.GetButton("Fire1"))
                if (!mot.grounded && grnd == 0 && glide == 1 && M.mov == 0 && !(M.mtap > 0) && !(mot.movement.velocity.y >= -2.8f) && inwater == 0 && M.gotglide >= 1)
                    glidet = 5;
            if (grnd == 1 && mot.grounded)
            {
                glide = 0;
                glidet = 0;
            }
            if (grnd == 0 && !mot.grounded && M.mdown == 0 && inwater == 0)
                glide = 1;
            // While gliding, rising refills the timer, and falls faster than 2.8 are clamped to 3.
            // The hat grows at 80 per second, so it goes from 0 to its cap of 12 in 0.15 seconds.
            if (!(glidet <= 0))
            {
                if (!(mot.movement.velocity.y <= 0))
                    glidet = 5;
                glidet -= (30 * Time.deltaTime);
                if (!(mot.movement.velocity.y >= -2.8f))
                    mot.movement.velocity.y = -3;
                if (!(mot.movement.velocity.y > -2.8f))
                {
                    hatsize += 80 * Time.deltaTime;
                    if (!(hatsize <= 12))
                        hatsize = 12;
                }
            }
            if (M.mov != 0)
                glide = 0;
            // When not gliding, or on releasing, or once rising, the hat shrinks at 100 per second
            // to 0 after glidet has run out.
            if (glide == 0 || mot.movement.velocity.y > -1 || (M.mdown == 0 && !Input.GetButton("Fire1")))
                if (!(glidet > 0))
                {
                    if (!(hatsize <= 0))
                        hatsize -= 100 * Time.deltaTime;
                    if (!(hatsize >= 0))
                        hatsize = 0;
                }
            // The hat keeps a 1.2 : 1 : 1 shape while its size changes, for example 1.44, 1.2, 1.2
            // at size 12.
            hat.transform.localScale = new Vector3(0.12f * hatsize, 0.1f * hatsize, 0.1f * hatsize);
            if (mot.grounded || grnd >= 1)
                if (!(mot.movement.velocity.y > 0))
                    didbutt = 0;
            if (inwater == 1)
                didbutt = 0;
            // Ground pound: Fire2 or a positive M.swipe while airborne, in mode 0 and animation 0,
            // with no pound since landing and with M.gotbash.
            if (M.swipe > 0 || Input.GetButtonDown("Fire2"))
                if (grnd <= 0 && !mot.grounded && M.mov == 0 && M.ani == 0 && didbutt == 0 && M.gotbash >= 1)
                {
                    M.swipe = 0;
                    M.mov = 5;
                    M.ani = 5;
                    M.dir = 5;
                    buttimer = 0;
                    glidet = 0;
                    glide = 0;
                    {
                        Vector3 v = M.point.position;
                        v.x = -10000000;
                        M.point.position = v;
                    }
                    M.mtap = 0;
                }
            // Each frame velocity is zeroed and buttimer rises 5 per second. Gravity is held at 0
            // until 2, a 0.4-second hover, and after that the player drops at 15.
            if (M.mov == 5 && M.ani == 5)
            {
                mot.movement.velocity = new Vector3(0f, 0f, 0f);
                buttimer += 5 * Time.deltaTime;
                goani = "prep";
                if (!(buttimer >= 2))
                    M.mot.movement.gravity = 0;
                if (!(buttimer <= 2))
                {
                    mot.movement.velocity.y = -15;
                    goani = "butt";
                    // On the first grounded frame buttimer jumps to 1000 and a sound plays. Once
                    // it passes 1000.6 (0.12 seconds later) an impact effect plays, the player
                    // bounces at 7 and control returns to mode 0.
                    if (grnd >= 1 || mot.grounded)
                    {
                        if (!(buttimer >= 1000))
                        {
                            buttimer = 1000;
                            M.PlaySound(transform, M.sfxbam3);
                        }
                        if (!(buttimer <= 1000.6f))
                        {
                            M.Eff(transform.position, "smack1");
                            didbutt = 1;
                            M.mov = 0;
                            M.ani = 0;
                            M.dir = 0;
                            mot.movement.velocity.y = 7;
                            mot.grounded = false;
                            mot.jumping.jumping = true;
                            M.mdist = 0;
                        }
                    }
                }
            }
            // Dash cooldown falls at 5 per second; 17 set during the dash means 3.4 seconds once
            // it ends.
            if (!(M.dashtimer <= 0))
                M.dashtimer -= 5 * Time.deltaTime;
            // Dash starts on Fire3 or a negative M.swipe in mode 0 with no cooldown and M.gotdash;
            // it clears all tap state so the wind-up cannot also trigger a tap jump.
            if (M.swipe < 0 || Input.GetButtonDown("Fire3"))
                if (M.mov == 0 && !(M.dashtimer > 0) && M.gotdash >= 1)
                {
                    M.swipe = 0;
                    M.mov = 6;
                    M.ani = 6;
                    M.dir = 6;
                    buttimer = 0;
                    M.mtap = 0;
                    M.mdown = 0;
                    M.dtaptimer = 0;
                    {
                        Vector3 v = M.point.position;
                        v.x = -10000000;
                        M.point.position = v;
                    }
                    M.mtap = 0;
                    M.dashtimer = 18;
                    didfire3 = 0;
                }
            // Wind-up: the player is held still with no gravity. Holding Fire3 with stick input
            // turns the model toward the stick, relative to the camera, at a slerp rate of 10 per
            // second.
            if (M.mov == 6)
            {
                goani = "prep";
                mot.movement.gravity = 0;
                mot.movement.velocity = new Vector3(0f, 0f, 0f);
                buttimer += Time.deltaTime * 5;
                if (!(angle <= -400) && Input.GetButton("Fire3"))
                {
                    didfire3 = 1;
                    Quaternion rwas = M.mod.transform.rotation;
                    {
                        Quaternion q = M.mod.transform.rotation;
                        Vector3 angles = q.eulerAngles;
                        angles.y = angle + Camera.main.transform.eulerAngles.y;
                        q.eulerAngles = angles;
                        M.mod.transform.rotation = q;
                    }
                    Quaternion t = M.mod.transform.rotation;
                    M.mod.transform.rotation = rwas;
                    M.mod.transform.rotation = Quaternion.Slerp(rwas, t, 10f * Time.deltaTime);
                }
                // Launch trigger, possible until buttimer passes 8 (1.6 seconds): a tap, or
                // letting go of Fire3 after steering for more than 0.16 seconds. It sets buttimer
                // to 20.
                if (!(buttimer > 8))
                    if (M.mtap > 0 || (!Input.GetButton("Fire3") && didfire3 == 1 && !(buttimer <= 0.8f)))
                        buttimer = 20;
                // Between 21 and 25 (0.2 seconds after the trigger) the heading is fixed from the
                // tap angle plus camera yaw, or from the model's yaw if the stick steered.
                // buttimer then jumps to 100.
                if (!(buttimer < 21) && !(buttimer > 25))
                {
                    M.mtap = 0;
                    M.mdist = 2;
                    jumptoangle = M.mod.transform.rotation.eulerAngles.y;
                    jumptoangle = M.jangle - 90 + Camera.main.transform.eulerAngles.y;
                    buttangle = M.jangle - 90 + Camera.main.transform.eulerAngles.y;
                    buttimer = 100;
                    if (didfire3 == 1)
                    {
                        M.jangle = M.mod.transform.rotation.eulerAngles.y;
                        jumptoangle = M.mod.transform.rotation.eulerAngles.y;
                        buttangle = M.mod.transform.rotation.eulerAngles.y;
                    }
                    M.PlaySound(transform, M.sfxwoosh);
                }
                // Launch phase from 100 to 104 (0.8 seconds): a one-unit forward step along
                // buttangle, times 12, gives a velocity of 12 units per second. The transform is
                // put back after each measurement, so only velocity moves the player.
                if (!(buttimer < 100))
                {
                    M.dashtimer = 17;
                    goani = "shoot";
                    Vector3 pos = transform.position;
                    Quaternion t = transform.rotation;
                    {
                        Quaternion q = transform.rotation;
                        Vector3 angles = q.eulerAngles;
                        angles.y = buttangle;
                        q.eulerAngles = angles;
                        transform.rotation = q;
                    }
                    // A held tap longer than 0.5, or stick steering, bends buttangle toward the
                    // input direction at a slerp rate of 2.6 per second.
                    if (M.mdown > 0.5f || (!(angle <= -400) && didfire3 == 1))
                    {
                        Quaternion sla = transform.rotation;
                        {
                            Quaternion q = transform.rotation;
                            Vector3 angles = q.eulerAngles;
                            angles.y = M.inputangle - 90 + Camera.main.transform.eulerAngles.y;
                            q.eulerAngles = angles;
                            transform.rotation = q;
                        }
                        if (!(angle <= -400) && didfire3 == 1)
                        {
                            {
                                Quaternion q = transform.rotation;
                                Vector3 angles = q.eulerAngles;
                                angles.y = angle + Camera.main.transform.eulerAngles.y;
                                q.eulerAngles = angles;
                                transform.rotation = q;
                            }
                        }
                        Quaternion slb = transform.rotation;
                        {
                            Quaternion q = transform.rotation;
                            Vector3 angles = q.eulerAngles;
                            angles.y = buttangle;
                            q.eulerAngles = angles;
                            transform.rotation = q;
                        }
                        transform.rotation = Quaternion.Slerp(sla, slb, 2.6f * Time.deltaTime);
                        buttangle = transform.rotation.eulerAngles.y;
                    }
                    transform.Translate(0f, 0f, 1f);
                    Vector3 step = transform.position - pos;
                    transform.position = pos;
                    transform.rotation = t;
                    mot.movement.velocity = step * 12f;
                    M.mod.rotation = Quaternion.Slerp(M.mod.rotation, Quaternion.Euler(M.mod.eulerAngles.x, buttangle, M.mod.eulerAngles.z), 5f * Time.deltaTime);
                    RaycastHit pord;
                    pos.y = pos.y - 0.1f;
                    {
                        Quaternion q = transform.rotation;
                        Vector3 angles = q.eulerAngles;
                        angles.y = buttangle;
                        q.eulerAngles = angles;
                        transform.rotation = q;
                    }
                    // M.onobj records what lies between a point 0.1 below the start and M.mod's
                    // position while the player transform is shifted 1 ahead and 0.2 up; if
                    // nothing is hit, a second try is made 0.8 higher with a 1-up shift.
                    transform.Translate(0f, 0.2f, 1f);
                    M.onobj = null;
                    if (Physics.Linecast(pos, M.mod.transform.position, out pord))
                        M.onobj = pord.transform;
                    transform.Translate(0f, -0.2f, -1f);
                    transform.rotation = t;
                    if (M.onobj == null)
                    {
                        pos = transform.position;
                        pos.y = pos.y + 0.8f;
                        {
                            Quaternion q = transform.rotation;
                            Vector3 angles = q.eulerAngles;
                            angles.y = buttangle;
                            q.eulerAngles = angles;
                            transform.rotation = q;
                        }
                        transform.Translate(0f, 1f, 1f);
                        M.onobj = null;
                        if (Physics.Linecast(pos, M.mod.transform.position, out pord))
                            M.onobj = pord.transform;
                        transform.Translate(0f, -1f, -1f);
                        transform.rotation = t;
                    }
                }
                // At 104 the dash ends: gliding is armed, the target and angles are cleared and
                // the mode returns to 0.
                if (!(buttimer < 104))
                {
                    didfire3 = 0;
                    glide = 1;
                    M.placedat = null;
                    {
                        Vector3 v = M.point.position;
                        v.x = -10000000;
                        M.point.position = v;
                    }
                    M.mdist = 0;
                    M.inputangle = -1000;
                    M.jangle = -1000;
                    M.mov = 0;
                    M.ani = 0;
                    M.dir = 0;
                }
                // A wind-up that passed 8 without a trigger falls into this range and is cancelled
                // back to mode 0.
                if (!(buttimer <= 8) && !(buttimer >= 20))
                {
                    buttimer = 0;
                    M.mov = 0;
                    M.ani = 0;
                    M.dir = 0;
                }
            }
            // kick recover
            if (!(M.kick <= 0))
                M.kick -= 10 * Time.deltaTime;
            // animations
            if (M.IsCAni(M.mod) == 0)
            {
                if (M.ani == 0)
                {
                    if (mot.grounded && iswalking == 1 && grnd == 1)
                        goani = "walking";
                    if (mot.grounded && iswalking == 1 && grnd == 1 && !(M.mot.movement.maxForwardSpeed <= 3.3f))
                        goani = "running";
                    if (mot.grounded && iswalking == 0 && grnd == 1)
                        goani = "stopped";
                    if (!(M.kick <= 0))
                        goani = "kick";
                    // Drifting with no input plays walking2 at a speed from |vx| + |vz| times 0.3:
                    // vx -2 and vz 1 give 0.9, and the clip speed is then 0.9 * 0.45 + 0.1 =
                    // 0.505.
                    if (!(spd > 0) && mot.grounded)
                        if (mot.movement.velocity.x < -0.2f || mot.movement.velocity.x > 0.2f || mot.movement.velocity.z < -0.2f || !(mot.movement.velocity.z <= 0.2f))
                            if (grnd == 1)
                            {
                                goani = "walking2";
                                w2spd = mot.movement.velocity.x;
                                if (!(w2spd >= 0))
                                    w2spd *= -1;
                                if (!(mot.movement.velocity.z >= 0))
                                    w2spd += mot.movement.velocity.z * -1;
                                if (!(mot.movement.velocity.z <= 0))
                                    w2spd += mot.movement.velocity.z;
                                w2spd *= 0.3f;
                            }
                    if (M.mov != 0 && mot.grounded && M.cspd == 0 && grnd == 1)
                        goani = "stopped";
                    if (M.mov != 0 && mot.grounded && M.cspd != 0 && grnd == 1)
                        goani = "walking";
                    if (!mot.grounded && !(mot.movement.velocity.y >= 3))
                        goani = "falling";
                    if (!mot.grounded && !(mot.movement.velocity.y < 3))
                        goani = "jumping";
                    if (!mot.grounded && !(mot.movement.velocity.y >= 3.5f) && !(hatsize <= 8))
                        goani = "glide";
                    if (!(slippy <= 0))
                        goani = "slip";
                    if (inwater == 1)
                        goani = "swim";
                }
                if (M.ani == 1000)
                    goani = "lol";
                // Walking for more than one second raises all top speeds from 3.3 to 4.6, and a
                // top speed above 3.3 turns walking into running.
                if (M.mov == 0)
                    if (goani == "walking" || goani == "running")
                        if (!(walktim <= 5) && !(M.mot.movement.maxForwardSpeed > 3.3f))
                        {
                            M.mot.movement.maxForwardSpeed = 4.6f;
                            M.mot.movement.maxSidewaysSpeed = 4.6f;
                            M.mot.movement.maxBackwardsSpeed = 4.6f;
                        }
                // Any other clip drops top speed back to 3.3; walktim is kept through jumping and
                // falling so a run continues after a hop.
                if (goani != "walking" && goani != "running" && !(M.mot.movement.maxForwardSpeed <= 3.3f))
                {
                    if (goani != "jumping" && goani != "falling")
                        walktim = 0;
                    M.mot.movement.maxForwardSpeed = 3.3f;
                    M.mot.movement.maxSidewaysSpeed = 3.3f;
                    M.mot.movement.maxBackwardsSpeed = 3.3f;
                }
                if (M.mov == 999 && grnd >= 1 && M.ani != 999 && M.ani != 1000)
                {
                    goani = "lol";
                    mod.animation["walking"].speed = 0.8f;
                    mod.animation.CrossFade("walking", 0.3f);
                }
                if (goani == "walking")
                {
                    // A full walk at spd 1.8 plays the clip at 1.8 * 0.45 + 0.1 = 0.91.
                    mod.animation["walking"].speed = spd * 0.45f + 0.1f;
                    mod.animation.CrossFade("walking", 0.3f);
                    walktim += 5 * Time.deltaTime;
                }
                if (goani == "running")
                {
                    mod.animation["running"].speed = spd * 0.4f + 0.1f;
                    mod.animation.CrossFade("running", 0.3f);
                    walktim += 5 * Time.deltaTime;
                    wtim += 5 * Time.deltaTime;
                    // Running at spd 1 or more puffs dust every 0.4 seconds.
                    if (!(wtim <= 2) && !(spd < 1))
                    {
                        M.Eff(new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z), "cloud2");
                        wtim = 0;
                    }
                }
                if (goani == "walking2")
                {
                    mod.animation["walking"].speed = w2spd * 0.45f + 0.1f;
                    mod.animation.CrossFade("walking", 0.3f);
                }
                if (goani == "stopped")
                {
                    mod.animation["stopped"].speed = 0.2f;
                    mod.animation.CrossFade("stopped", 0.3f);
                }
                if (goani == "jumping")
                {
                    mod.animation["jumping"].speed = 0.3f;
                    mod.animation.CrossFade("jumping", 0.3f);
                }
                if (goani == "falling")
                {
                    mod.animation["falling"].speed = 0.3f;
                    mod.animation.CrossFade("falling", 0.3f);
                }
                if (goani == "glide")
                {
                    mod.animation["glide"].speed = 0.5f;
                    mod.animation.CrossFade("glide", 0.3f);
                }
                if (goani == "slip")
                {
                    mod.animation["ouch"].speed = 0.4f;
                    mod.animation.CrossFade("ouch", 0.1f);
                }
                if (goani == "ouch")
                {
                    mod.animation["ouch"].speed = 0.4f;
                    mod.animation.CrossFade("ouch", 0.1f);
                }
                if (goani == "prep")
                {
                    mod.animation["prep"].speed = 0.4f;
                    mod.animation.CrossFade("prep", 0.1f);
                }
                if (goani == "butt")
                {
                    mod.animation["butt"].speed = 0.4f;
                    mod.animation.CrossFade("butt", 0.1f);
                }
                if (goani == "shoot")
                {
                    mod.animation["shoot"].speed = 0.4f;
                    mod.animation.CrossFade("shoot", 0.1f);
                }
                if (goani == "climb")
                {
                    mod.animation["climb"].speed = 0.8f;
                    mod.animation.CrossFade("climb", 0.2f);
                }
                if (goani == "climbstopped")
                {
                    mod.animation["climbstopped"].speed = 0.1f;
                    mod.animation.CrossFade("climbstopped", 0.2f);
                }
                if (goani == "kick")
                {
                    mod.animation["kick"].speed = 0.6f;
                    mod.animation.CrossFade("kick", 0.1f);
                }
                if (goani == "swim")
                {
                    mod.animation["swim"].speed = 0.3f;
                    mod.animation.CrossFade("swim", 0.3f);
                }
                if (goani == "hold")
                {
                    mod.animation["climbstopped"].speed = 0.1f;
                    mod.animation.CrossFade("climbstopped", 0.2f);
                }
            }
            // Modes 500 and 510 end once the player is standing or walking and not rising at 2 or
            // more.
            if (M.mov == 500 || M.mov == 510)
                if (goani == "stopped" || goani == "walking")
                    if (!(mot.movement.velocity.y >= 2))
                        M.mov = 0;
            // Mode 2 is dropped when M.climb is 0, and M.climb is cleared at the end of every
            // Update, so climbing lasts only while M.climb is set nonzero again before each
            // Update.
            if (M.climb == 0 && M.mov == 2)
            {
                M.mov = 0;
                M.ani = 0;
                M.dir = 0;
            }
            M.climb = 0;
        }
    }
}
