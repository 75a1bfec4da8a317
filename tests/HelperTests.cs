/*
 * Exercises small behaviour scripts one by one, mostly on deb1 started by Host.Start, with objects
 * from Host.Add, which adds the script after any other components. Each test steps a fixed number
 * of frames and compares positions, angles, scales, animation state or M's statics against values
 * worked out from its settings. Escape tapped through Host.Tap toggles pause, which the tests read
 * as M.pause 2 and 0.
 */
using UnityEngine;
using Xunit;

// Objects that turn, sink, fall, follow, pause, shadow, scroll, aim dots and NPCs.
public class HelperTests
{
    [Fact]
    public void RotTurnsEachPhysicsStepOrByTimeAndHoldsWhilePaused()
    {
        Host.Start("deb1");
        Rot wheel = Host.Add<Rot>("wheel", new Vector3(3, 1, 0));
        // rot (0,2,0) is 2 degrees a step. Ten frames give wheel 20, while slow with usefixed off
        // reaches only 12.
        wheel.rot = new Vector3(0, 2, 0);
        Rot slow = Host.Add<Rot>("slow", new Vector3(6, 1, 0));
        slow.rot = new Vector3(0, 2, 0);
        slow.usefixed = false;
        Host.Frames(10);
        Assert.Equal(20, wheel.transform.eulerAngles.y, 2);
        Assert.Equal(12, slow.transform.eulerAngles.y, 2);
        Host.Tap("Escape");
        Host.Frames(5);
        Assert.Equal(2, M.pause);
        // The tap's own frame adds 2 degrees before pause holds it at 22.
        Assert.Equal(22, wheel.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void SinkingIslandShakesThenSinks()
    {
        Host.Level("sinking1", () => { Program.Make("island", new Vector3(0, -2, 0), typeof(Sinking)); });
        Transform island = GameObject.Find("island").transform;
        // After 75 frames the shake and bam sound have begun, but the island is still at y -2.
        Host.Frames(75);
        Assert.True(M.shake > 0);
        Assert.Contains(Host.System.fxbam2, M.player.audio.played);
        Assert.Equal(-2, island.position.y, 3);
        Host.Frames(20);
        float y = island.position.y;
        Host.Frames(10);
        // Once it is sinking, 10 frames drop it 0.3, or 0.03 a frame.
        Assert.Equal(y - 0.3f, island.position.y, 3);
        island.position = new Vector3(0, -149.5f, 0);
        Host.Frames(5);
        Assert.Equal(-149.5f, island.position.y);
    }

    [Fact]
    public void SlowFallShakesOnlyUnderKitteyThenFalls()
    {
        Host.Start("deb1");
        SlowFall plank = Host.Add<SlowFall>("plank", new Vector3(10, 2, 0));
        plank.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        plank.fallstart = 3;
        // Without her on it, 40 frames leave it exactly in place.
        Host.Frames(40);
        Assert.Equal(new Vector3(10, 2, 0), plank.transform.position);
        // 0.6 above its centre is the top of the 1-high box. She must register it as onobj, and it
        // must shake within 0.4 of its start, then fall below 1.8.
        M.player.position = new Vector3(10, 2.6f, 0);
        Host.Frames(10);
        Assert.Equal(plank.transform, M.onobj);
        Assert.NotEqual(new Vector3(10, 2, 0), plank.transform.position);
        Assert.True(Vector3.Distance(plank.transform.position, new Vector3(10, 2, 0)) < 0.4f);
        Host.Frames(40);
        Assert.True(plank.transform.position.y < 1.8f);
    }

    [Fact]
    public void RelPosToKeepsItsOffsetToItsParent()
    {
        Host.Start("deb1");
        Transform boat = Program.Make("boat", new Vector3(2, 0, 2)).transform;
        RelPosTo flag = Host.Add<RelPosTo>("flag", new Vector3(2, 3, 1));
        flag.par = boat;
        Host.Frames(1);
        boat.position = new Vector3(10, 1, -4);
        Host.Frames(1);
        // The offset taken at start is flag minus boat = (0,3,-1). After boat moves to (10,1,-4),
        // that gives (10,4,-5).
        Assert.Equal(new Vector3(10, 4, -5), flag.transform.position);
    }

    [Fact]
    public void PausePhysFreezesABodyWhilePausedAndGivesItsSpeedBack()
    {
        Host.Start("deb1");
        Rigidbody ball = Host.Add<Rigidbody>("ball", new Vector3(0, 30, 5));
        ball.gameObject.AddComponent<PausePhys>();
        ball.velocity = new Vector3(4, 0, 0);
        Host.Frames(5);
        Host.Tap("Escape");
        // This is captured after pausing and must hold for 20 frames. Unpausing must restore x
        // speed 4 and let the ball move on and fall.
        Vector3 at = ball.transform.position;
        Host.Frames(20);
        Assert.Equal(at, ball.transform.position);
        Host.Tap("Escape");
        Host.Frames(3);
        Assert.Equal(0, M.pause);
        Assert.Equal(4, ball.velocity.x, 3);
        Assert.True(ball.transform.position.x > at.x && ball.transform.position.y < at.y);
    }

    [Fact]
    public void FollowMonFloatsBehindKitteyWhenShownAndShrinksIntoHerWhenNot()
    {
        Host.Start("beach1");
        // Yaw 90 faces +x, so (0,1.7,-1.5) rotated is 1.5 units toward -x and 1.7 up from her.
        M.mod.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frames(100);
        Transform mon = M.kmon, prop = mon.GetComponent<FollowMon>().prop;
        Assert.Same(mon, prop.parent);
        // prop must be parented to the follower and still turn from one frame to the next.
        Quaternion turned = prop.rotation;
        Host.Frames(1);
        Assert.NotEqual(turned, prop.rotation);
        Assert.Equal(1, M.kittymon);
        Assert.Equal(Vector3.one, mon.localScale);
        Vector3 behind = M.player.position + M.mod.rotation * new Vector3(0, 1.7f, -1.5f);
        Assert.True(Vector3.Distance(mon.position, behind) < 0.1f);
        // With kittymon at 0, within 30 frames its scale must be zero and it must sit on her.
        M.kittymon = 0;
        Host.Frames(30);
        Assert.Equal(Vector3.zero, mon.localScale);
        Assert.True(Vector3.Distance(mon.position, M.player.position) < 0.1f);
    }

    [Fact]
    public void MakeShadowPutsItsShadowOnTheGroundBelowButNotOnEnemies()
    {
        Host.Start("deb1");
        Transform blob = Scene.Prefab("blob").transform;
        MakeShadow bird = Host.Add<MakeShadow>("bird", new Vector3(5, 10, 0));
        bird.shadow = blob;
        Host.Frames(2);
        Transform shad = bird.transform.FindChild("blob(Clone)");
        // Ground below (5,10,0) puts the shadow at y 0.1. An Enemy-tagged collider in between, or
        // moving the bird to x 900, parks it at -10000.
        Assert.Equal(new Vector3(5, 0.1f, 0), shad.position);
        GameObject dino = Program.Make("dino", new Vector3(5, 3, 0), typeof(BoxCollider));
        dino.tag = "Enemy";
        Host.Frames(1);
        Assert.Equal(-10000, shad.position.y);
        bird.transform.position = new Vector3(900, 10, 0);
        Host.Frames(1);
        Assert.Equal(-10000, shad.position.y);
    }

    [Fact]
    public void WeirdScrollsItsTextureWithTheCamera()
    {
        Host.Start("deb1");
        Weird sky = Host.Add<Weird>("sky", new Vector3(0, 0, 50));
        sky.gameObject.AddComponent<Renderer>();
        Host.Frames(3);
        Vector3 c = Camera.main.transform.position;
        Vector2 off = sky.renderer.material.mainTextureOffset;
        Assert.True(sky.pls > 0);
        // The offset is camera (x+z)*0.05 and y*0.1, each plus pls. For example, a camera at
        // (2,4,6) with pls 0.1 gives (0.5,0.5).
        Assert.Equal((c.x + c.z) * 0.05f + sky.pls, off.x, 4);
        Assert.Equal(c.y * 0.1f + sky.pls, off.y, 4);
    }

    [Fact]
    public void DottyFliesAheadDroppingDotsThatSitOnTheGroundThenVanish()
    {
        Host.Start("deb1");
        GameObject dot2 = Scene.Prefab("dot2");
        dot2.AddComponent<Dotty2>();
        GameObject dot = Scene.Prefab("dot");
        dot.AddComponent<Dotty>().dot2 = dot2.transform;
        // Yaw 90 faces +x, so after 12 frames it must be past x 23, and every dropped dot must sit
        // at y 0.5.
        Transform aim = ((GameObject) Object.Instantiate(dot, new Vector3(20, 3, 0), Quaternion.Euler(0, 90, 0))).transform;
        Host.Frames(12);
        Assert.True(aim.position.x > 23);
        Dotty2[] drops = (Dotty2[]) Object.FindObjectsOfType(typeof(Dotty2));
        Assert.NotEmpty(drops);
        foreach (Dotty2 d in drops) Assert.Equal(0.5f, d.transform.position.y, 3);
        Host.Frames(30);
        // The aimer and its dots must be gone within 30 frames. A dot made 5 above her must vanish
        // within 2 frames.
        Assert.True(aim == null);
        Assert.Empty(Object.FindObjectsOfType(typeof(Dotty2)));
        Object.Instantiate(dot2, M.player.position + new Vector3(0, 5, 0), Quaternion.identity);
        Host.Frames(2);
        Assert.Empty(Object.FindObjectsOfType(typeof(Dotty2)));
    }

    [Fact]
    public void NPCStaysOnTheGroundAndSwitchesBetweenItsIdles()
    {
        Host.Start("deb1");
        GameObject elder = Program.Make("elder", new Vector3(4, 0.8f, 4), typeof(Animation));
        elder.tag = "NPC";
        NPC npc = elder.AddComponent<NPC>();
        npc.idle1 = "idle"; npc.idle2 = "wave"; npc.switchy = 1;
        Host.Frames(40);
        // Made at 0.8, it must settle at y 0.5 and end on layer 0.
        Assert.Equal(0.5f, elder.transform.position.y, 3);
        Assert.Equal(0, elder.layer);
        // With switchy 1 it shows wave after 40 frames and idle 25 later, at speed 0.2. Pausing
        // turns its Animation off.
        Assert.Equal("wave", elder.animation.playing);
        Host.Frames(25);
        Assert.Equal("idle", elder.animation.playing);
        Assert.Equal(0.2f, elder.animation["idle"].speed);
        Host.Tap("Escape");
        Host.Frames(1);
        Assert.False(elder.animation.enabled);
    }
}
