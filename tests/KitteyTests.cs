// Kittey (Player with CharacterMotor) in blockislands, a level with nothing but the builder's floor.
using UnityEngine;
using Xunit;

/// <summary>
/// Every getter looks up the Player object by name on each call, so it still works after a level
/// load replaces it.
/// </summary>
static class Kit
{
    public static Transform Body { get { return GameObject.Find("Player").transform; } }
    public static Player Player { get { return Body.GetComponent<Player>(); } }
    public static CharacterMotor Motor { get { return Body.GetComponent<CharacterMotor>(); } }
    /// <summary>
    /// The animation name comes from M.mod, not from the Player object that Body finds.
    /// </summary>
    public static string Ani { get { return M.mod.animation.playing; } }

    public static void Start() { Host.Start("blockislands"); }

    // A tap of the pointer at a screen point: down for one frame, then up.
    public static void Click(Vector3 at)
    {
        Input.mousePosition = at;
        Input.Press("mouse 0"); Host.Frames(1); Input.Release("mouse 0");
    }

    /// <summary>
    /// Holds a button for the given frame count, then releases it. The dash test uses it to aim
    /// while Fire3 is held.
    /// </summary>
    public static void Hold(string name, int frames) { Input.Press(name); Host.Frames(frames); Input.Release(name); }

    /// <summary>
    /// Taps Fire1 and then waits, so frames counts time from the start of the jump.
    /// </summary>
    public static void JumpUp(int frames) { Host.Tap("Fire1"); Host.Frames(frames); }
}

public class KitteyWalkJumpTests
{
    [Fact]
    public void KeysWalkThenRunAndLettingGoStops()
    {
        // 20 held frames give the 3.3 walk speed and 50 more the 4.6 run speed. After release she
        // is expected to stop past x 4 without leaving z 0.
        Kit.Start();
        Input.Press("right");
        Host.Frames(20);
        Assert.Equal("walking", Kit.Ani);
        Assert.Equal(3.3f, Kit.Motor.movement.velocity.x, 1);
        Host.Frames(50);
        Assert.Equal("running", Kit.Ani);
        Assert.Equal(4.6f, Kit.Motor.movement.velocity.x, 1);
        Input.Release("right");
        Host.Frames(20);
        Assert.Equal("stopped", Kit.Ani);
        Assert.True(Kit.Body.position.x > 4);
        Assert.Equal(0, Kit.Body.position.z, 0);
    }

    [Fact]
    public void AxesWalkRelativeToTheCamera()
    {
        Kit.Start();
        // scamyrot 90 turns the camera a quarter turn 60 frames before any input. Vertical then
        // moves Kittey along +x instead of +z.
        M.scamyrot = 90;
        Host.Frames(60);
        Input.SetAxis("Vertical", 1);
        Host.Frames(30);
        Assert.True(Kit.Body.position.x > 1.5f);
        Assert.Equal(0, Kit.Body.position.z, 0);
    }

    [Fact]
    public void Fire1JumpsFromTheGroundButNotAgainInTheAir()
    {
        Kit.Start();
        Kit.JumpUp(1);
        Assert.Equal("jumping", Kit.Ani);
        Assert.True(Kit.Motor.movement.velocity.y > 14);
        // JumpUp(30) taps Fire1 again in the air, and the tap after it checks that speed has
        // fallen below 9. So neither tap added a jump.
        Kit.JumpUp(30);
        Host.Tap("Fire1");
        Assert.True(Kit.Motor.movement.velocity.y < 9);
        // 150 frames let her land back on the floor at y 0.
        Host.Frames(150);
        Assert.True(Kit.Motor.grounded);
        Assert.Equal(0, Kit.Body.position.y, 1);
    }

    [Fact]
    public void ATapJumpsTowardTheTappedObjectAndLocksOnIt()
    {
        Kit.Start();
        // Tagged Clickable at (4,1,6). A click on its screen point is expected to set placedat and
        // move M.point onto it.
        GameObject thing = Program.Make("thing", new Vector3(4, 1, 6), typeof(BoxCollider));
        thing.tag = "Clickable";
        Kit.Click(Camera.main.WorldToScreenPoint(thing.transform.position));
        Host.Frames(40);
        Assert.Equal(thing.transform, M.placedat);
        Assert.Equal(thing.transform.position, M.point.position);
        Assert.False(Kit.Motor.grounded);
        Vector3 p = Kit.Body.position;
        // In mid-jump, a z/x ratio between 1.2 and 1.8 shows she heads toward the thing at (4,6),
        // whose ratio is 1.5.
        Assert.True(p.x > 1 && p.z > 1.5f && p.z / p.x > 1.2f && p.z / p.x < 1.8f);
    }

    [Fact]
    public void ATapOnTheGroundPointsThereAndATapOnNothingStillJumpsItsWay()
    {
        Kit.Start();
        // Screen y 150, low on the screen, is expected to hit the floor at z below -2 with no
        // placedat. Screen y 449, higher up, hits nothing and sets nogoal, yet she still jumps
        // toward +z.
        Kit.Click(new Vector3(400, 150, 0));
        Host.Frames(20);
        Assert.Null(M.placedat);
        Assert.Equal(0, M.point.position.y, 2);
        Assert.True(M.point.position.z < -2);
        Assert.True(Kit.Body.position.z < 0 && Kit.Motor.movement.velocity.y > 0);

        Kit.Start();
        Kit.Click(new Vector3(400, 449, 0));
        Host.Frames(20);
        Assert.Equal(1, M.nogoal);
        Assert.True(Kit.Body.position.z > 0 && Kit.Motor.movement.velocity.y > 0);
    }

    [Fact]
    public void LandingOnAnNpcsHeadBounces()
    {
        Kit.Start();
        // The 2x2x2 box centred at y 1 has its top at y 2. Kittey dropped from y 4 lands on it,
        // and the loop keeps the highest upward speed seen over 60 frames, expected to be the 10
        // bounce.
        GameObject npc = Program.Make("npc", new Vector3(3, 1, 0), typeof(BoxCollider));
        npc.tag = "NPC";
        npc.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        Kit.Body.position = new Vector3(3, 4, 0);
        float top = 0;
        for (int i = 0; i < 60; i++) { Host.Frames(1); top = System.Math.Max(top, Kit.Motor.movement.velocity.y); }
        Assert.Equal(10, top, 1);
    }
}

public class KitteyMoveTests
{
    [Fact]
    public void GlidingHoldsTheFallAtMinusThreeWithTheHatOpen()
    {
        Kit.Start();
        // With gotglide, holding Fire1 while falling after the 70-frame jump holds the fall at -3
        // and hatsize at 12. Releasing lets her fall past -3.5.
        M.gotglide = 1;
        Kit.JumpUp(70);
        Input.Press("Fire1");
        Host.Frames(30);
        Assert.Equal(-3, Kit.Motor.movement.velocity.y, 1);
        Assert.Equal(12, Kit.Player.hatsize);
        Assert.Equal("glide", Kit.Ani);
        Input.Release("Fire1");
        Host.Frames(25);
        Assert.True(Kit.Motor.movement.velocity.y < -3.5f);
    }

    [Fact]
    public void WithoutTheGlideMoveHoldingFire1JustFalls()
    {
        Kit.Start();
        // The same fall without gotglide passes -4, and the hat stays at 0.
        Kit.JumpUp(70);
        Input.Press("Fire1");
        Host.Frames(30);
        Assert.True(Kit.Motor.movement.velocity.y < -4);
        Assert.Equal(0, Kit.Player.hatsize);
    }

    [Fact]
    public void ButtBashPreparesSlamsDownAndBouncesUp()
    {
        Kit.Start();
        M.gotbash = 1;
        Kit.JumpUp(20);
        // y is taken in mid-jump. During prep (mov 5) her height should stay at y. The butt then
        // slams at -15, and once mov is back to 0 she bounces above 3.
        float y = Kit.Body.position.y;
        Host.Tap("Fire2");
        Host.Frames(10);
        Assert.Equal(5, M.mov);
        Assert.Equal("prep", Kit.Ani);
        Assert.Equal(y, Kit.Body.position.y, 0);
        Host.Frames(15);
        Assert.Equal("butt", Kit.Ani);
        Assert.Equal(-15, Kit.Motor.movement.velocity.y);
        Host.Frames(30);
        Assert.Equal(0, M.mov);
        Assert.Equal(1, Kit.Player.didbutt);
        Assert.True(Kit.Motor.movement.velocity.y > 3);
    }

    [Fact]
    public void BashNeedsTheMoveAndTheAirAndASwipeDownDoesItToo()
    {
        Kit.Start();
        Kit.JumpUp(10);
        // Fire2 without gotbash does nothing. With gotbash but on the ground after 150 frames, it
        // still does nothing. In the air, swipe 2.4 is expected to start the bash as Fire2 would.
        Host.Tap("Fire2");
        Assert.Equal(0, M.mov);
        M.gotbash = 1;
        Host.Frames(150);
        Host.Tap("Fire2");
        Assert.Equal(0, M.mov);
        Kit.JumpUp(10);
        M.swipe = 2.4f;
        Host.Frames(1);
        Assert.Equal(5, M.mov);
    }

    [Fact]
    public void DashAimsWhileFire3IsHeldThenShootsThatWay()
    {
        Kit.Start();
        M.gotdash = 1;
        // Right is pressed one frame before Fire3 so the dash has a direction. Holding Fire3 for
        // 25 frames aims (mov 6, prep), and after release she shoots at 12 along x with no z.
        Input.Press("right");
        Host.Frames(1);
        Kit.Hold("Fire3", 25);
        Input.Release("right");
        Assert.Equal(6, M.mov);
        Assert.Equal("prep", Kit.Ani);
        Host.Frames(15);
        Assert.Equal("shoot", Kit.Ani);
        Assert.Equal(12, Kit.Motor.movement.velocity.x, 0);
        Assert.Equal(0, Kit.Motor.movement.velocity.z, 0);
        Host.Frames(60);
        Assert.Equal(0, M.mov);
        Assert.True(Kit.Body.position.x > 5);
    }

    [Fact]
    public void DashNeedsTheMoveAndRestsAfterwardAndASwipeUpAimsTillATap()
    {
        Kit.Start();
        Host.Tap("Fire3");
        Assert.Equal(0, M.mov);
        M.gotdash = 1;
        // Swipe -2.4 is expected to start the aim as Fire3 would. The aim holds for 60 frames
        // until a click fires the dash.
        M.swipe = -2.4f;
        Host.Frames(1);
        Assert.Equal(6, M.mov);
        Host.Frames(60);
        Assert.Equal("prep", Kit.Ani);
        Kit.Click(new Vector3(700, 225, 0));
        Host.Frames(15);
        Assert.Equal("shoot", Kit.Ani);
        Host.Frames(60);
        Assert.Equal(0, M.mov);
        // dashtimer above 0 after the shot is the rest, during which Fire3 must not start another
        // dash.
        Assert.True(M.dashtimer > 0);
        Host.Tap("Fire3");
        Assert.Equal(0, M.mov);
    }
}
