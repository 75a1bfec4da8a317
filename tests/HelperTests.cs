using UnityEngine;
using Xunit;

// Jobs 47-51 and 60-63, 65: objects that turn, sink, fall, follow, pause, shadow, scroll, aim dots and NPCs.
public class HelperTests
{
    static T Add<T>(string name, Vector3 pos) where T : Component { return (T) Program.Make(name, pos, typeof(T)).GetComponent(typeof(T)); }

    [Fact]
    public void RotTurnsEachPhysicsStepOrByTimeAndHoldsWhilePaused()
    {
        Host.Start("deb1");
        Rot wheel = Add<Rot>("wheel", new Vector3(3, 1, 0));
        wheel.rot = new Vector3(0, 2, 0);
        Rot slow = Add<Rot>("slow", new Vector3(6, 1, 0));
        slow.rot = new Vector3(0, 2, 0);
        slow.usefixed = false;
        Host.Frames(10);
        Assert.Equal(20, wheel.transform.eulerAngles.y, 2);
        Assert.Equal(12, slow.transform.eulerAngles.y, 2);
        Host.Tap("Escape");
        Host.Frames(5);
        Assert.Equal(2, M.pause);
        Assert.Equal(22, wheel.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void SinkingIslandShakesThenSinks()
    {
        Host.Start();
        Scene.Register("sinking1", () => { Program.Build("sinking1"); Program.Make("island", new Vector3(0, -2, 0), typeof(Sinking)); });
        Host.Load("sinking1");
        Transform island = GameObject.Find("island").transform;
        Host.Frames(75);
        Assert.True(M.shake > 0);
        Assert.Contains(Host.System.fxbam2, M.player.audio.played);
        Assert.Equal(-2, island.position.y, 3);
        Host.Frames(30);
        Assert.True(island.position.y < -2.5f);
    }

    [Fact]
    public void SlowFallShakesOnlyUnderKitteyThenFalls()
    {
        Host.Start("deb1");
        SlowFall plank = Add<SlowFall>("plank", new Vector3(10, 2, 0));
        plank.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        plank.fallstart = 3;
        Host.Frames(40);
        Assert.Equal(new Vector3(10, 2, 0), plank.transform.position);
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
        RelPosTo flag = Add<RelPosTo>("flag", new Vector3(2, 3, 1));
        flag.par = boat;
        Host.Frames(1);
        boat.position = new Vector3(10, 1, -4);
        Host.Frames(1);
        Assert.Equal(new Vector3(10, 4, -5), flag.transform.position);
    }

    [Fact]
    public void PausePhysFreezesABodyWhilePausedAndGivesItsSpeedBack()
    {
        Host.Start("deb1");
        Rigidbody ball = Add<Rigidbody>("ball", new Vector3(0, 30, 5));
        ball.gameObject.AddComponent<PausePhys>();
        ball.velocity = new Vector3(4, 0, 0);
        Host.Frames(5);
        Host.Tap("Escape");
        Vector3 at = ball.transform.position;
        Host.Frames(20);
        Assert.Equal(at, ball.transform.position);
        Host.Tap("Escape");
        Host.Frames(3);
        Assert.Equal(0, M.pause);
        Assert.Equal(4, ball.velocity.x, 3);
        Assert.True(ball.transform.position.x > at.x && ball.transform.position.y < at.y);
    }
}
