// Kittey hurt and dying, swimming in a Water volume, and Fatty, in blockislands as the example builds it.
using UnityEngine;
using Xunit;

public class HurtTests
{
    [Fact]
    public void OuchTakesAHeartBlinksAndStopsHerAWhile()
    {
        // Walking right first makes the zero velocity checked after the hit come from the hurt and
        // not from standing still. Right stays held throughout, so the final 3.3 check shows
        // walking resumes once the stun ends.
        Kit.Start();
        Input.Press("right");
        Host.Frames(20);
        M.ouch = 1;
        Host.Frames(1);
        Assert.Equal(1, M.hpis);
        Assert.Equal(-1, M.mov);
        Assert.Equal("ouch", Kit.Ani);
        Assert.Equal(Vector3.zero, Kit.Motor.movement.velocity);
        Renderer body = Kit.Player.mod2.renderer;
        bool hidden = false;
        // The body may be hidden on any of these six frames, so the loop ORs together every frame
        // where the renderer was off instead of sampling one frame.
        for (int i = 0; i < 6; i++) { Host.Frames(1); hidden |= !body.enabled; }
        Assert.True(hidden);
        // A second hit during the blink is expected to cost nothing, leaving hpis at 1.
        M.ouch = 1;
        Host.Frames(1);
        Assert.Equal(1, M.hpis);
        // After 30 more frames the stun is expected to be over: mov back to 0 and, with right
        // still held, x velocity back at the 3.3 walk speed.
        Host.Frames(30);
        Assert.Equal(0, M.mov);
        Assert.Equal(3.3f, Kit.Motor.movement.velocity.x, 1);
    }

    [Fact]
    public void NoHeartsLeftSpinsFadesAndEndsOnTheTitleWithTwoHearts()
    {
        Kit.Start();
        // One heart left makes the hit fatal. A maximum of 4 is set so the final checks can show
        // that both hpis and HitPointsMax are reset to 2 once the title loads.
        M.hpis = 1;
        M.HitPointsMax = 4;
        M.ouch = 1;
        Host.Frames(60);
        Assert.Equal(0, M.hpis);
        // A localScale below 0.5 and fadeout 1 within 60 frames are the test's signs of the spin
        // and the fade.
        Assert.True(Kit.Body.localScale.x < 0.5f);
        Assert.Equal(1, M.fadeout);
        // 110 frames in all are expected to be enough for the fade to finish and title1 to load.
        Host.Frames(50);
        Assert.Equal("title1", Application.loadedLevelName);
        Assert.Equal(2, M.hpis);
        Assert.Equal(2, M.HitPointsMax);
    }

    [Fact]
    public void FallingBelowYdieKillsKitteyAndSendsFattyBackToHer()
    {
        Kit.Start();
        // With ydie at -5, moving Kittey to x 600 is expected to make her fall past that height
        // within 60 frames. An ouchtimer above 900 marks this fall death, and it is expected back
        // at 0 after the title.
        Kit.Player.ydie = -5;
        Kit.Body.position = new Vector3(600, 0, 0);
        Host.Frames(60);
        Assert.Equal(0, M.hpis);
        Assert.True(M.ouchtimer > 900);
        Assert.True(Host.Until(() => Application.loadedLevelName == "title1", 120));
        Host.Frames(60);
        Assert.Equal(2, M.hpis);
        Assert.Equal(0, M.ouchtimer);

        // The same fall is repeated with Fatty in control. This time the test expects focus
        // (focon) to return to Kittey's transform.
        Kit.Start();
        Kit.Player.ydie = -5;
        M.GoFatty();
        M.fatty.position = new Vector3(600, 0, 0);
        Host.Frames(50);
        Assert.Equal(M.player, M.focon);
    }
}

public class SwimTests
{
    /// <summary>
    /// Builds blockislands with a 20x4x20 trigger tagged Water centred at y 1, spanning y -1 to 3,
    /// so Kittey starts inside it.
    /// </summary>
    static void StartInWater()
    {
        Host.Level("blockislands", () =>
        {
            BoxCollider water = Program.Make("Water", new Vector3(0, 1, 0), typeof(BoxCollider)).GetComponent<BoxCollider>();
            water.tag = "Water";
            water.isTrigger = true;
            water.size = new Vector3(20, 4, 20);
        });
    }

    [Fact]
    public void InWaterKitteySinksSlowlySwimsUpAndJumpsOutAtTheTop()
    {
        StartInWater();
        // Gravity 8 and the swim animation right after loading show that she is in the water from
        // the start.
        Assert.Equal(8, Kit.Motor.movement.gravity);
        Assert.Equal("swim", Kit.Ani);
        Host.Tap("Fire1");
        Assert.Equal(6, Kit.Motor.movement.velocity.y, 1);
        float top = 0;
        // The loop stops once she rises past 2.05 or after 60 frames, keeping the last height in
        // top. 2.05 is the height the test treats as the top of the swim, below the box's upper
        // face at 3.
        for (int i = 0; i < 60 && Kit.Body.position.y < 2.05f; i++) { Host.Frames(1); top = Kit.Body.position.y; }
        Assert.True(top > 2.05f);
        // At the top, a tap is expected to give the full 15 jump instead of the 6 swim stroke. 15
        // frames later she is above y 4 and inwater is 0.
        Host.Tap("Fire1");
        Assert.Equal(15, Kit.Motor.movement.velocity.y, 1);
        Host.Frames(15);
        Assert.True(Kit.Body.position.y > 4);
        Assert.Equal(0, Kit.Player.inwater);
    }

    [Fact]
    public void ATapInWaterSwimsUpInsteadOfPickingAJumpPoint()
    {
        StartInWater();
        // In water, a tap that could otherwise pick a jump point is expected to give a swim
        // stroke, with placedat staying null.
        Kit.Click(new Vector3(400, 300, 0));
        Host.Frames(2);
        Assert.Equal(6, Kit.Motor.movement.velocity.y, 0);
        Assert.Null(M.placedat);
    }
}

public class FattyTests
{
    /// <summary>
    /// Read through M.fatty on each use, so it follows whatever Fatty object is current.
    /// </summary>
    static Rigidbody Body { get { return M.fatty.rigidbody; } }

    [Fact]
    public void GoFattyRollsAndJumpsThenGoPlayerBringsKitteyBack()
    {
        Kit.Start();
        // Switching is expected to give Fatty focus, start her at y 1.4 and, within 30 frames,
        // park Kittey below -1000.
        M.GoFatty();
        Assert.Equal(M.fatty, M.focon);
        Assert.Equal(1.4f, M.fatty.position.y, 1);
        Host.Frames(30);
        Assert.True(Kit.Body.position.y < -1000);
        Input.Press("right");
        Host.Frames(30);
        Input.Release("right");
        // Release comes before the assert, so the check reads the speed built up over the 30 held
        // frames.
        Assert.True(M.fatty.position.x > 1 && Body.velocity.x > 5);
        Host.Tap("Fire1");
        Host.Frames(1);
        Assert.True(Body.velocity.y > 10);
        Host.Frames(100);
        Vector3 at = M.fatty.position;
        // GoPlayer is expected to put Kittey at Fatty's spot, 0.4 lower, and to move Fatty below
        // -999 two frames later.
        M.GoPlayer();
        Assert.Equal(M.player, M.focon);
        Assert.Equal(at.x, Kit.Body.position.x, 3);
        Assert.Equal(at.y - 0.4f, Kit.Body.position.y, 3);
        Host.Frames(2);
        Assert.True(M.fatty.position.y < -999);
    }

    [Fact]
    public void AxesRollFattyTheWayKeysAndKitteyGo()
    {
        Kit.Start();
        M.GoFatty();
        Host.Frames(30);
        Input.SetAxis("Horizontal", 1);
        Host.Frames(20);
        Assert.True(Body.velocity.x > 5);
        // Horizontal is zeroed before Vertical is set, so the z speed checked next comes only from
        // Vertical.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 1);
        Host.Frames(40);
        Assert.True(Body.velocity.z > 5);
    }

    [Fact]
    public void FattyRollsTowardThePointerAndJumpsOnATapButNotInTheAir()
    {
        Kit.Start();
        M.GoFatty();
        Host.Frames(30);
        Vector3 s = Camera.main.WorldToScreenPoint(M.fatty.position);
        // Holding the pointer 200 pixels left of Fatty's screen position should roll her along -x
        // with almost no z speed.
        Input.mousePosition = new Vector3(s.x - 200, s.y, 0);
        Input.Press("mouse 0");
        Host.Frames(20);
        Input.Release("mouse 0");
        Assert.True(Body.velocity.x < -5 && System.Math.Abs(Body.velocity.z) < 0.5f);
        Host.Frames(20);
        Kit.Click(Input.mousePosition);
        Host.Frames(3);
        Assert.True(Body.velocity.y > 10);
        Host.Frames(5);
        // vy is sampled in the air. A Fire1 tap there must not jump again, so y speed is only
        // expected to drop.
        float vy = Body.velocity.y;
        Host.Tap("Fire1");
        Host.Frames(1);
        Assert.True(Body.velocity.y < vy);
    }
}
