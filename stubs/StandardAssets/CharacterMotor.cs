// Stand-in for Unity's standard asset CharacterMotor: moves its CharacterController toward inputMoveDirection
// within the ground or air acceleration, falls under gravity in the air, and lands (its vertical velocity then the fall the landing step made).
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
    public bool enabled = true, jumping;
}

public class CharacterMotorSliding
{
    public bool enabled = true;
}

public class CharacterMotor : MonoBehaviour
{
    public bool canControl = true;
    public Vector3 inputMoveDirection;
    public bool inputJump;
    public CharacterMotorMovement movement = new CharacterMotorMovement();
    public CharacterMotorJumping jumping = new CharacterMotorJumping();
    public CharacterMotorSliding sliding = new CharacterMotorSliding();
    public bool grounded;
    public Vector3 groundNormal;

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        Vector3 v = movement.velocity;
        Vector3 want = inputMoveDirection;
        if (want.magnitude > 1) want = want.normalized;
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
        Vector3 step = movement.velocity * dt;
        if (grounded && vy <= 0) step.y = -0.05f - movement.gravity * dt * dt;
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
    }
}
