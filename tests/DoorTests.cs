/*
 * Builds levels through the test host with door, gate and exit objects and moves Kittey near them.
 * The tests step frames to check door rotation and the info text, the fade and level load, and
 * where and how she arrives in the next level.
 */
using UnityEngine;
using Xunit;

// Doors that open, gates and exits that take Kittey to another level.
public class DoorTests
{
    /// <summary>
    /// Gives the gate a child named Weird with a Renderer at its origin, and the tests read that
    /// renderer's enabled flag as the gate's lit state.
    /// </summary>
    static Gate MakeGate(string name, Vector3 at, string goallvl, string goalgate)
    {
        GameObject g = Program.Make(name, at, typeof(BoxCollider));
        Transform weird = new GameObject("Weird").transform;
        weird.gameObject.AddComponent<Renderer>();
        weird.parent = g.transform;
        weird.localPosition = Vector3.zero;
        Gate gate = g.AddComponent<Gate>();
        gate.goallvl = goallvl; gate.goalgate = goalgate;
        return gate;
    }

    [Fact]
    public void DoorOpensNearKitteyOnlyWithEnoughDreamstonesAndClosesWhenSheLeaves()
    {
        Host.Level("blockislands", () =>
        {
            DoorOpen opener = Program.Make("doorway", new Vector3(0, 0, 10), typeof(DoorOpen)).GetComponent<DoorOpen>();
            opener.door = Program.Make("door", new Vector3(0, 0, 10)).transform;
            opener.minorbs = 2;
        });
        Transform door = GameObject.Find("door").transform;
        Quaternion open = Quaternion.Euler(0, 0, 90);
        // Kittey stands 4 units from a door that needs 2 orbs, so it stays shut and the info text
        // names the count.
        Host.KitteyTo(0, 6);
        Host.Frames(60);
        Assert.Equal(Quaternion.identity, door.rotation);
        Assert.Equal("This door needs 2 dreamstones to open!", M.infotext);

        // With two orbs counted the door turns 90 degrees about z, and going back to z -10 shuts
        // it again.
        M.GetOrb(0); M.GetOrb(1); M.CountStuff();
        Host.Frames(60);
        Assert.True(Quaternion.Angle(door.rotation, open) < 1);

        Host.KitteyTo(0, -10);
        Host.Frames(60);
        Assert.True(Quaternion.Angle(door.rotation, Quaternion.identity) < 1);
    }

    [Fact]
    public void GateTakesKitteyInFadesAndLoadsItsLevelAtTheGoalGate()
    {
        Host.Start();
        // Each level's builder adds its own gate, so loading either level brings that gate back.
        Scene.Register("blockislands", () => { Program.Build("blockislands"); MakeGate("Gate2", new Vector3(0, 1, 8), "volcano1", "Gate1"); });
        Scene.Register("volcano1", () => { Program.Build("volcano1"); MakeGate("Gate1", new Vector3(20, 1, 20), "blockislands", "Gate2"); });
        Host.Load("blockislands");
        Host.KitteyTo(0, 6);
        Host.Frames(40);
        Assert.Equal("blockislands", Application.loadedLevelName);
        Assert.Equal(1, M.fadeout);
        // The load comes within 30 more frames. goalgate still names Gate1 on arrival and is
        // cleared within 2 frames.
        for (int i = 0; i < 30 && Application.loadedLevelName != "volcano1"; i++) Host.Frames(1);
        Assert.Equal("volcano1", Application.loadedLevelName);
        Assert.Equal("Gate1", M.goalgate);
        Host.Frames(2);
        Assert.Equal("", M.goalgate);
        // Kittey lands at (20, 0, 21.5), which is Gate1's x and z moved 1.5 along z, at floor
        // height. Staying there 100 more frames must not send her back.
        Assert.True(Vector3.Distance(M.player.position, new Vector3(20, 0, 21.5f)) < 1, M.player.position.ToString());
        Host.Frames(100);
        Assert.Equal("volcano1", Application.loadedLevelName);
    }

    [Fact]
    public void GateWithAnOnkeyStaysShutAndDarkUntilTheKeyIsSet()
    {
        Host.Level("blockislands", () => MakeGate("Gate2", new Vector3(0, 1, 8), "volcano1", "Gate1").onkey = "gateopen");
        Renderer weird = GameObject.Find("Weird").renderer;
        Host.Frames(50);
        // While gateopen is unset the gate stays dark and M.mov does not reach 200 even with
        // Kittey beside it.
        Assert.False(weird.enabled);
        Host.KitteyTo(0, 7);
        Host.Frames(50);
        Assert.NotEqual(200, M.mov);

        M.SetVal("gateopen", 1);
        Host.Frames(45);
        // Once the key is set the gate lights within 45 frames, sets mov to 200 and aims at
        // volcano1.
        Assert.True(weird.enabled);
        Assert.Equal(200, M.mov);
        Assert.Equal("volcano1", M.goallvl);
    }

    [Fact]
    public void ExitLeavesToItsLevelAndKitteyWalksInFromTheGoalCube()
    {
        Host.Start();
        Scene.Register("blockislands", () =>
        {
            Program.Build("blockislands");
            EnterLeave exit = Program.Make("exit", new Vector3(0, 0, 10), typeof(EnterLeave)).GetComponent<EnterLeave>();
            exit.loadlvl = "volcano1"; exit.goalcube = "cubeWest";
        });
        Scene.Register("volcano1", () =>
        {
            Program.Build("volcano1");
            Program.Make("cubeNorth", new Vector3(-30, 0, 60), typeof(EnterLeave));
            EnterLeave back = Program.Make("cubeWest", new Vector3(30, 0, 30), typeof(EnterLeave)).GetComponent<EnterLeave>();
            back.loadlvl = "blockislands"; back.goalcube = "exit";
        });
        Host.Load("blockislands");
        Host.Frames(30);
        Host.KitteyTo(0, 9);
        Host.Frames(10);
        Assert.Equal(1, M.fadeout);
        Assert.Equal("blockislands", Application.loadedLevelName);
        Host.Frames(10);
        // Kittey arrives at cubeWest (30, 0, 30) with goalcube cleared. On the next frame she
        // starts a walk to (30, 0, 34), 4 units along z.
        Assert.Equal("volcano1", Application.loadedLevelName);
        Assert.Equal("", M.goalcube);
        Assert.True(Vector3.Distance(M.player.position, new Vector3(30, 0, 30)) < 0.5f, M.player.position.ToString());
        Host.Frames(1);
        Assert.Equal("walk", M.action);
        Assert.Same(M.player, M.act);
        Assert.Equal(new Vector3(30, 0, 34), M.apos);
        Host.Frames(60);
        Assert.True(M.player.position.z > 31, M.player.position.ToString());
    }
}
