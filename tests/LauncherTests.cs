using UnityEngine;
using Xunit;

// Jobs 52-59 and 64: bounce pads, balloons, launch and warp vases, updrafts, ladders, handles, bubbles and the bullet ride.
public class LauncherTests
{
    static T Add<T>(string name, Vector3 pos, params System.Type[] more) where T : Component
    {
        GameObject go = Program.Make(name, pos, more);
        return (T) go.AddComponent(typeof(T));
    }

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
        JumpOn pad = Add<JumpOn>("pad", new Vector3(6, 0.25f, 0), typeof(BoxCollider));
        pad.GetComponent<BoxCollider>().size = new Vector3(2, 0.5f, 2);
        Host.Frames(5);
        Assert.Equal(0, pad.donk);
        M.player.position = new Vector3(6, 0.5f, 0);
        Host.Frames(1);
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
        Jumpaloon loon = Add<Jumpaloon>("loon", new Vector3(-6, 1, 0), typeof(Animation));
        Host.Frames(5);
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
        Add<Jumpaloon>("loon", new Vector3(-6, 1, 0), typeof(Animation));
        M.GoFatty();
        M.fatty.position = new Vector3(-6, 1.5f, 0);
        Host.Frames(2);
        Assert.True(M.fattyrig.velocity.y > 20);
        Assert.Contains(Host.System.fxboing2, M.fatty.audio.played);
    }

    static Shooty Vase(string name)
    {
        Shooty vase = Add<Shooty>(name, new Vector3(3, 1.5f, 0));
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
        M.player.position = new Vector3(3, 1, 1);
        Host.Frames(20);
        Assert.Equal(500, M.mov);
        Assert.True(Vector3.Distance(M.player.position, new Vector3(3, 1, 0)) < 0.1f);
        Assert.NotEmpty(Object.FindObjectsOfType(typeof(Dotty)));
        Host.Tap("Fire1");
        Assert.Equal(510, M.mov);
        Assert.Equal(30, M.mot.movement.velocity.y, 1);
        Assert.Equal(0.5f, M.mot.inputMoveDirection.x, 3);
        Assert.Contains(Host.System.SoundJump, M.player.audio.played);
        Host.Frames(30);
        Assert.True(M.player.position.x > 3.5f && M.player.position.y > 10);
    }

    [Fact]
    public void ShootyLaunchesStraightUpWhenNamedUp()
    {
        Host.Start("deb1");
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
}
