/*
 * Tests launchers and carriers in deb1, and the bullet ride in bullet1. Each test adds one object
 * with Host.Add or Program.Make, puts Kittey or Fatty on it through M.player or M.fatty, and
 * checks values such as M.mov, motor velocity, position and the sound played. Helpers build a
 * sized box, a vase with its aim transform and dot prefabs, and a bubble maker with its bubble
 * prefab. Holding objects set M.mov to their own value (1000, 500, 2, 3), and the tests expect it
 * back at 0 once Kittey is let go.
 */
using UnityEngine;
using Xunit;

// Bounce pads, balloons, launch and warp vases, updrafts, ladders, handles, bubbles and the bullet ride.
public class LauncherTests
{
    /// <summary>
    /// Makes a box collider object at pos with the given size. The fly cone test uses it as a roof
    /// and the bullet ride as a seat.
    /// </summary>
    static BoxCollider Block(string name, Vector3 pos, Vector3 size)
    {
        BoxCollider box = Program.Make(name, pos, typeof(BoxCollider)).GetComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    [Fact]
    public void JumpOnBouncesKitteyStandingOnItAndDips()
    {
        Host.Start("deb1");
        JumpOn pad = Host.Add<JumpOn>("pad", new Vector3(6, 0.25f, 0), typeof(BoxCollider));
        // A 2x0.5x2 pad centred at y 0.25 has its top at y 0.5, which is where Kittey is placed.
        pad.GetComponent<BoxCollider>().size = new Vector3(2, 0.5f, 2);
        Host.Frames(5);
        Assert.Equal(0, pad.donk);
        M.player.position = new Vector3(6, 0.5f, 0);
        Host.Frames(1);
        // On the pad she is expected, within one frame, to be bounced at 18 with jumping set and
        // fxboing2 played. After 5 frames she is above 1.5, the pad has sunk below 0.25, and donk
        // is back to 0 later.
        Assert.Equal(18, M.mot.movement.velocity.y, 1);
        Assert.True(M.mot.jumping.jumping);
        Assert.Contains(Host.System.fxboing2, M.player.audio.played);
        Host.Frames(5);
        Assert.True(M.player.position.y > 1.5f);
        Assert.True(pad.transform.position.y < 0.25f);
        Host.Frames(30);
        Assert.Equal(0, pad.donk);
    }

    [Fact]
    public void JumpaloonHoldsKitteyThenThrowsHerHigh()
    {
        Host.Start("deb1");
        Jumpaloon loon = Host.Add<Jumpaloon>("loon", new Vector3(-6, 1, 0), typeof(Animation));
        Host.Frames(5);
        // Kittey at z 0.5 under the balloon at y 1 is caught: mov 1000, bounce playing, and held
        // within 0.1 of it. After 30 frames she is thrown at over 25.
        M.player.position = new Vector3(-6, 0, 0.5f);
        Host.Frames(10);
        Assert.Equal(1000, M.mov);
        Assert.Equal("bounce", loon.animation.playing);
        Assert.True(Vector3.Distance(M.player.position, loon.transform.position) < 0.1f);
        Host.Frames(30);
        Assert.Equal(0, M.mov);
        Assert.True(M.mot.movement.velocity.y > 25);
        Assert.Contains(Host.System.fxboing2, M.player.audio.played);
    }

    [Fact]
    public void JumpaloonBouncesFatty()
    {
        Host.Start("deb1");
        Host.Add<Jumpaloon>("loon", new Vector3(-6, 1, 0), typeof(Animation));
        M.GoFatty();
        // Fatty is bounced through her rigidbody, expected above 20 within two frames.
        M.fatty.position = new Vector3(-6, 1.5f, 0);
        Host.Frames(2);
        Assert.True(M.fattyrig.velocity.y > 20);
        Assert.Contains(Host.System.fxboing2, M.fatty.audio.played);
    }

    /// <summary>
    /// The aim transform is pitched -60 and turned 90, so its forward is (0.5, 0.866, 0), tilted up
    /// toward +x. dot gets a Dotty with dot2 for the aim display.
    /// </summary>
    static Shooty Vase(string name)
    {
        Shooty vase = Host.Add<Shooty>(name, new Vector3(3, 1.5f, 0));
        vase.main = Program.Make("aim", new Vector3(3, 2, 0)).transform;
        vase.main.rotation = Quaternion.Euler(-60, 90, 0);
        GameObject dot = Scene.Prefab("dot");
        dot.AddComponent<Dotty>().dot2 = Scene.Prefab("dot2").transform;
        vase.dot = dot.transform;
        return vase;
    }

    [Fact]
    public void ShootyCatchesKitteyShowsItsAimAndLaunchesHerAlongIt()
    {
        Host.Start("deb1");
        Shooty vase = Vase("vase");
        Host.Frames(2);
        // Kittey at z 1 is pulled to (3,1,0) and held with mov 500 while Dotty objects show the
        // aim.
        M.player.position = new Vector3(3, 1, 1);
        Host.Frames(20);
        Assert.Equal(500, M.mov);
        Assert.True(Vector3.Distance(M.player.position, new Vector3(3, 1, 0)) < 0.1f);
        Assert.NotEmpty(Object.FindObjectsOfType(typeof(Dotty)));
        Host.Tap("Fire1");
        Assert.Equal(510, M.mov);
        Assert.Equal(30, M.mot.movement.velocity.y, 1);
        // 0.5 is the x part of the aim's forward, worked out at the helper.
        Assert.Equal(0.5f, M.mot.inputMoveDirection.x, 3);
        Assert.Contains(Host.System.SoundJump, M.player.audio.played);
        Host.Frames(30);
        Assert.True(M.player.position.x > 3.5f && M.player.position.y > 10);
    }

    [Fact]
    public void ShootyLaunchesStraightUpWhenNamedUp()
    {
        Host.Start("deb1");
        // Named vaseUp, the same vase is expected to launch straight up: 30 upward, no x, and mov
        // already 0.
        Vase("vaseUp");
        Host.Frames(2);
        M.player.position = new Vector3(3, 1, 0);
        Host.Frames(20);
        Host.Tap("Fire1");
        Assert.Equal(0, M.mov);
        Assert.Equal(30, M.mot.movement.velocity.y, 1);
        Assert.Equal(0, M.mot.movement.velocity.x, 3);
    }

    [Fact]
    public void ShootyThrowsFattyAndCanTurnKitteyIntoFatty()
    {
        Host.Start("deb1");
        Shooty vase = Vase("vase");
        // turnfatty is expected to hand control to Fatty when Kittey enters, grow the vase to 1.4
        // while holding, and on Fire1 throw Fatty up and along +x.
        vase.turnfatty = true;
        Host.Frames(2);
        M.player.position = new Vector3(3, 1, 1);
        Host.Frames(2);
        Assert.Equal(M.fatty, M.focon);
        Host.Frames(20);
        Assert.Equal(new Vector3(1.4f, 1.4f, 1.4f), vase.transform.localScale);
        Host.Tap("Fire1");
        Host.Frames(1);
        Assert.True(M.fattyrig.velocity.x > 2 && M.fattyrig.velocity.y > 5);
    }

    [Fact]
    public void ShootyCanTurnFattyBackIntoKittey()
    {
        Host.Start("deb1");
        // turnnormal does the reverse: Fatty at the vase is expected to give control back to
        // Kittey, held with mov 500.
        Vase("vase").turnnormal = true;
        M.GoFatty();
        M.fatty.position = new Vector3(3, 2, 0);
        Host.Frames(2);
        Assert.Equal(M.player, M.focon);
        Assert.Equal(500, M.mov);
    }

    [Fact]
    public void PottyWarpsKitteyToItsGoalOnceUntilItsTimerRunsOut()
    {
        Host.Start("deb1");
        Potty pot = Host.Add<Potty>("pot", new Vector3(4, 0.78f, 0));
        pot.goal = Program.Make("goal", new Vector3(20, 5, 0)).transform;
        pot.goangle = 90;
        pot.instcam = true;
        Host.Frames(2);
        // stars is read before the warp, so the five emissions it adds can be counted.
        int stars = M.psys1.emitted;
        M.player.position = new Vector3(4, 0, 0.3f);
        Host.Frames(1);
        // The goal is at (20,5,0), and she is expected one above it. jangle 90 comes from goangle,
        // camchanged -6 is checked with instcam set, and the pot itself stays in place.
        Assert.Equal(new Vector3(20, 6, 0), M.player.position);
        Assert.Equal(15, M.mot.movement.velocity.y);
        Assert.Equal(90, M.jangle);
        Assert.Equal(-6, M.camchanged);
        Assert.Equal(stars + 5, M.psys1.emitted);
        Assert.Contains(Host.System.fxget2, M.player.audio.played);
        Assert.Equal(new Vector3(4, 0.78f, 0), pot.transform.position);
        // Re-entering at once does not warp her (x stays 4). After 30 frames the pot is expected
        // to warp her again.
        M.player.position = new Vector3(4, 0, 0);
        M.mot.movement.velocity = Vector3.zero;
        Host.Frames(1);
        Assert.Equal(4, M.player.position.x);
        Host.Frames(30);
        Assert.Equal(20, M.player.position.x);
    }

    [Fact]
    public void FlyConeLiftsKitteyInTheAirInsideItUnlessSomethingIsAboveHer()
    {
        Host.Start("deb1");
        FlyCone cone = Host.Add<FlyCone>("cone", new Vector3(0, 0, 10), typeof(BoxCollider));
        BoxCollider box = cone.GetComponent<BoxCollider>();
        // The trigger, 20 high and centred at 10, spans y 0 to 20. height is expected to read 20,
        // and Kittey at y 6 inside rises with her fall held above -4.
        box.size = new Vector3(4, 20, 4); box.center = new Vector3(0, 10, 0); box.isTrigger = true;
        M.player.position = new Vector3(0, 6, 10);
        Host.Frames(30);
        Assert.Equal(20, cone.height);
        Assert.True(M.player.position.y > 6);
        Assert.True(M.mot.movement.velocity.y > -4);
        // A roof 1.8 above her blocks the lift, so she should sink below y within 10 frames.
        Block("roof", new Vector3(0, M.player.position.y + 1.8f, 10), new Vector3(4, 0.2f, 4));
        float y = M.player.position.y;
        Host.Frames(10);
        Assert.True(M.player.position.y < y);
    }

    [Fact]
    public void ClimbTakesKitteyUpTheLadderToItsTopAndFire1JumpsOff()
    {
        Host.Start("deb1");
        Climb ladder = Host.Add<Climb>("ladder", new Vector3(0, 0, 3));
        // Kittey at z 2.5 is caught (mov 2), set to z 2.2 with gravity 0. Holding up climbs with
        // the climb animation and stops between 3.5 and 4.5 on the 5-high ladder.
        ladder.height = 5;
        M.player.position = new Vector3(0, 0, 2.5f);
        Host.Frames(2);
        Assert.Equal(2, M.mov);
        Assert.Equal(2.2f, M.player.position.z, 2);
        Assert.Equal(0, M.mot.movement.gravity);
        Input.Press("up");
        Host.Frames(10);
        Assert.True(M.player.position.y > 0.5f);
        Assert.Equal("climb", M.mod.animation.playing);
        Host.Frames(60);
        Input.Release("up");
        Assert.InRange(M.player.position.y, 3.5f, 4.5f);
        // Fire1 jumps off at 12, with gravity restored from M.gravwas and SoundJump played.
        Host.Tap("Fire1");
        Assert.Equal(0, M.mov);
        Assert.Equal(12, M.mot.movement.velocity.y);
        Assert.Equal(M.gravwas, M.mot.movement.gravity);
        Assert.Contains(Host.System.SoundJump, M.player.audio.played);
    }

    [Fact]
    public void HoldMeHangsKitteyOnItUntilFire1JumpsHerOff()
    {
        Host.Start("deb1");
        HoldMe bar = Host.Add<HoldMe>("bar", new Vector3(0, 3, 6));
        // After the 90 turn the bar's forward is +x, so she is expected to hang at (-0.5,2.5,6):
        // 0.5 behind the bar at (0,3,6), 0.5 under it, and facing 90.
        bar.transform.rotation = Quaternion.Euler(0, 90, 0);
        M.player.position = new Vector3(0, 2, 6.5f);
        Host.Frames(5);
        Assert.Equal(bar.transform, M.holding);
        Assert.Equal(3, M.mov);
        Assert.True(Vector3.Distance(M.player.position, new Vector3(-0.5f, 2.5f, 6)) < 0.01f);
        Assert.Equal(90, M.mod.rotation.eulerAngles.y, 1);
        // Fire1 lets go at 16 upward. holding is still null 10 frames later, so she is not caught
        // again on the way up.
        Host.Tap("Fire1");
        Assert.Null(M.holding);
        Assert.Equal(0, M.mov);
        Assert.Equal(16, M.mot.movement.velocity.y);
        Host.Frames(10);
        Assert.True(M.player.position.y > 4);
        Assert.Null(M.holding);
    }

    static MakeBlubb Bubbler(Vector3 pos)
    {
        // Bubbles rise with velo set from yy 0.2.
        MakeBlubb maker = Host.Add<MakeBlubb>("bubbler", pos);
        maker.blubb = Scene.Prefab("blubb").AddComponent<Blubberer>().transform;
        maker.yy = 0.2f;
        maker.btimer = 10;
        return maker;
    }

    [Fact]
    public void MakeBlubbBlowsBubblesThatGrowRiseAndPop()
    {
        Host.Start("deb1");
        Bubbler(new Vector3(10, 1, 10));
        // No bubble exists at 49 frames, but one does by 51.
        Host.Frames(49);
        Assert.Empty(Object.FindObjectsOfType(typeof(Blubberer)));
        Host.Frames(2);
        Blubberer b = (Blubberer) Object.FindObjectsOfType(typeof(Blubberer))[0];
        Assert.Equal(new Vector3(0, 0.2f, 0), b.velo);
        // 25 frames later it is full size and above 1.2. Within 40 more it is destroyed, and the b
        // == null check relies on Unity's equality for destroyed objects, with one psys3 emission
        // for the pop.
        Host.Frames(25);
        Assert.Equal(Vector3.one, b.transform.localScale);
        Assert.True(b.transform.position.y > 1.2f);
        int smacks = M.psys3.emitted;
        Host.Frames(40);
        Assert.True(b == null);
        Assert.Equal(smacks + 1, M.psys3.emitted);
    }

    [Fact]
    public void BlubbererCarriesKitteyUntilFire1JumpsHerOut()
    {
        Host.Start("deb1");
        Bubbler(new Vector3(10, 1, 10));
        Host.Frames(60);
        Blubberer b = (Blubberer) Object.FindObjectsOfType(typeof(Blubberer))[0];
        // One below the bubble she is caught (mov 3) and held about 0.6 under it. Fire1 jumps her
        // out at 16, and she is not caught again within 10 frames.
        M.player.position = b.transform.position + new Vector3(0, -1, 0);
        Host.Frames(5);
        Assert.Equal(3, M.mov);
        Assert.True(Vector3.Distance(M.player.position, b.transform.position + new Vector3(0, -0.6f, 0)) < 0.2f);
        Host.Tap("Fire1");
        Assert.Equal(0, M.mov);
        Assert.Equal(16, M.mot.movement.velocity.y);
        Host.Frames(10);
        Assert.Equal(0, M.mov);
    }

    [Fact]
    public void BulletrideTalksThenRollsOnFasterWhenBashedAndSaysBye()
    {
        Host.Level("bullet1", () =>
        {
            Transform seat = Block("seat", new Vector3(-20, 0.5f, 0), new Vector3(4, 1, 2)).transform;
            // The ride is named bullet1 at x -20, with the seat as both its child and its obj.
            seat.parent = Program.Make("bullet1", new Vector3(-20, 0.5f, 0), typeof(Bulletride)).transform;
            seat.parent.GetComponent<Bulletride>().obj = seat;
        });
        Bulletride ride = GameObject.Find("bullet1").GetComponent<Bulletride>();
        // At load the ride is M.OtherObject and Kittey says Plong. The ride stays at -20 until the
        // talk ends.
        Assert.Equal(ride.transform, M.OtherObject);
        Assert.Equal("Kittey", M.speakername);
        Assert.Equal("Plong.", M.dtext);
        Assert.Equal(-20, ride.transform.position.x);
        while (M.PendingNames.length > 0) Host.Frames(10);
        Assert.Equal("Grumble!!", M.dtext);
        float x = ride.transform.position.x;
        Host.Frames(10);
        Assert.Equal(x + 0.5f, ride.transform.position.x, 3);
        while (M.block > 0) Host.Frames(10);
        // Stood on the seat, Kittey moves with it at the same 0.5 per 10 frames.
        M.player.position = ride.obj.position + new Vector3(0, 0.5f, 0);
        Host.Frames(5);
        x = M.player.position.x;
        Host.Frames(10);
        Assert.Equal(x + 0.5f, M.player.position.x, 2);
        // A jump then Fire2 bashes the ride: Owchies!!, shake, and over 0.9 per 10 frames
        // afterwards.
        M.gotbash = 1;
        Host.Tap("Fire1");
        Host.Tap("Fire2");
        Host.Frames(30);
        Assert.Equal("Owchies!!", M.dtext);
        Assert.True(M.shake > 0);
        x = ride.transform.position.x;
        Host.Frames(10);
        Assert.True(ride.transform.position.x - x > 0.9f);
        // Moving it to x 313 is expected to end the ride with Byebye!!.
        ride.transform.position = new Vector3(313, 0.5f, 0);
        Host.Frames(1);
        Assert.Equal("Byebye!!", M.dtext);
    }
}
