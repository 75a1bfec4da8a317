// Stand-in for Unity's standard asset CharacterMotor: moves its CharacterController toward inputMoveDirection
// within the ground or air acceleration, falls under gravity in the air, lands (its vertical velocity then the fall the landing
// step made), and goes with the platform it stands on.
using UnityEngine;

public class CharacterMotorMovement
{
    public float maxForwardSpeed = 10, maxSidewaysSpeed = 10, maxBackwardsSpeed = 10;
    public float maxGroundAcceleration = 30, maxAirAcceleration = 20;
    public float gravity = 10, maxFallSpeed = 20;
    public Vector3 velocity;
}

public class CharacterMotorJumping
{
    /// <summary>
    /// jumping.enabled and sliding.enabled are read nowhere in this stub, so there is no jump and
    /// no slope slide, unlike Unity's CharacterMotor, which handles both.
    /// </summary>
    public bool enabled = true, jumping;
}

public class CharacterMotorSliding
{
    public bool enabled = true;
}

public class CharacterMotorMovingPlatform
{
    public bool enabled = true;
    public Transform activePlatform;
    public Vector3 activeLocalPoint, activeGlobalPoint;
}

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection;
    public CharacterMotorMovement movement = new CharacterMotorMovement();
    public CharacterMotorJumping jumping = new CharacterMotorJumping();
    public CharacterMotorSliding sliding = new CharacterMotorSliding();
    public CharacterMotorMovingPlatform movingPlatform = new CharacterMotorMovingPlatform();
    public bool grounded;
    public Vector3 groundNormal;

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        Vector3 v = movement.velocity;
        Vector3 want = inputMoveDirection;
        if (want.magnitude > 1) want = want.normalized;
        // Every direction is capped by maxForwardSpeed here, and maxSidewaysSpeed and
        // maxBackwardsSpeed are never read, unlike Unity's motor, which scales the cap between
        // them by move direction.
        want = new Vector3(want.x, 0, want.z) * movement.maxForwardSpeed;
        Vector3 flat = new Vector3(v.x, 0, v.z);
        Vector3 change = want - flat;
        float maxChange = (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * dt;
        if (change.magnitude > maxChange) change = change.normalized * maxChange;
        flat = flat + change;
        float vy = v.y;
        if (!grounded || vy > 0) vy = Mathf.Clamp(vy - movement.gravity * dt, -movement.maxFallSpeed, float.MaxValue);
        movement.velocity = new Vector3(flat.x, vy, flat.z);

        CharacterController controller = GetComponent<CharacterController>();
        if (controller == null) return;
        // Standing on a platform that moved since the last step: go with it.
        CharacterMotorMovingPlatform mp = movingPlatform;
        if (mp.enabled && grounded && mp.activePlatform != null && mp.activePlatform.TransformPoint(mp.activeLocalPoint) != mp.activeGlobalPoint)
            controller.Move(mp.activePlatform.TransformPoint(mp.activeLocalPoint) - mp.activeGlobalPoint);
        Vector3 step = movement.velocity * dt;
        if (grounded && vy <= 0) step.y = -0.05f - movement.gravity * dt * dt;
        groundNormal = Vector3.zero;
        float was = transform.position.y;
        controller.Move(step);
        if (controller.isGrounded)
        {
            grounded = true;
            groundNormal = Vector3.up;
            movement.velocity.y = System.Math.Min(0f, (transform.position.y - was) / dt); // as Unity's motor: the fall the landing step really made
            jumping.jumping = false;
        }
        else grounded = false;
        RaycastHit hit;
        mp.activePlatform = null;
        if (grounded && Physics.Raycast(controller.bounds.center, -Vector3.up, out hit, controller.bounds.extents.y + 0.1f))
        {
            mp.activePlatform = hit.transform;
            mp.activeGlobalPoint = transform.position;
            mp.activeLocalPoint = hit.transform.InverseTransformPoint(transform.position);
        }
    }
}
