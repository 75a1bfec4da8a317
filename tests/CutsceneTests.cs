/*
 * Queues scripted actions by name with M.QAdd in the deb1 level and steps frames to check that
 * they run in order. A blocking action holds back later ones until it ends, is skipped or gives
 * up. The tests also check what each action leaves in M's fields, the GUI draws, the transforms
 * and the camera.
 */
using System;
using UnityEngine;
using Xunit;

// The cutscene queue (QAdd, ProcessActions) in a level built by the example host.
public class CutsceneTests
{
    /// <summary>
    /// Gives the angle in degrees between two vectors. The dot product is clamped to [-1, 1] so
    /// rounding cannot push Acos out of its domain and give NaN.
    /// </summary>
    static float Angle(Vector3 a, Vector3 b) { return (float) (Math.Acos(Mathf.Clamp(Vector3.Dot(a.normalized, b.normalized), -1, 1)) * 180 / Math.PI); }

    /// <summary>
    /// Measures distance in the x-z plane, ignoring height.
    /// </summary>
    static float Flat(Transform t, float x, float z) { return Vector2.Distance(new Vector2(t.position.x, t.position.z), new Vector2(x, z)); }

    [Fact]
    public void QueuedSceneRunsInOrderAndWaitsWhileBlocked()
    {
        Host.Start("deb1");
        M.QAdd("walk", M.player, M.mod, 1.8f, 6, 1, 2, 0, 1);
        M.QAdd("say", M.player, "Kittey", "Made it!");
        M.QAdd("wait", 20);
        M.QAdd("setval", "scene", 1);
        M.QAdd("goroom", "hub1", 1);

        Host.Frames(20);
        Assert.Equal("walk", M.action);
        Assert.Equal("", M.dtext);
        // The line is shown only after the walk, and the player then stands within 0.8 of (6, 2)
        // in x-z.
        Assert.True(Host.Until(() => M.dtext == "Made it!", 400));
        Assert.True(Flat(M.player, 6, 2) < 0.8f);
        Assert.Same(M.player, M.speaker);
        Host.Frames(60);
        Assert.Equal(1, M.block);
        // GetVal gives -1 for a key never set; the wait still blocks, so the setval behind it has
        // not run.
        Assert.Equal(-1, M.GetVal("scene"));

        Assert.True(Host.Until(() => M.block <= 0, 200));
        Host.Frames(10);
        Assert.Equal(-1, M.GetVal("scene"));
        // scene reads 1 only once hub1 has loaded.
        Assert.True(Host.Until(() => Application.loadedLevelName == "hub1", 40));
        Assert.Equal(1, M.GetVal("scene"));
        Assert.Equal(1f, M.enterlvl);
    }

    [Fact]
    public void SayBlocksUntilATapSkipsItButSaybgDoesNotBlock()
    {
        Host.Start("deb1");
        M.QAdd("say", M.player, "Kittey", "A long line that would block for a good while.");
        M.QAdd("setval", "after", 1);
        Host.Frames(20);
        Assert.Equal(-1, M.GetVal("after"));
        Assert.Contains(GUI.draws, d => d.text == "Kittey");

        // A tap cuts the say's timer to 5, and the queued setval follows within 20 frames.
        Host.Tap("mouse 0");
        Assert.Equal(5, M.dtimer);
        Assert.True(Host.Until(() => M.GetVal("after") == 1, 20));

        // saybg with no speaker does not block, so the setval behind it runs in the same frame.
        M.QAdd("saybg", null, "Mystery Voice", "In the background.");
        M.QAdd("setval", "after", 2);
        Host.Frames(1);
        Assert.Equal(2, M.GetVal("after"));
        Assert.Equal(0, M.block);
        Assert.Contains(GUI.draws, d => d.text == "In the background.");
    }

    [Fact]
    public void StuckWalkGivesUpInsteadOfBlockingForever()
    {
        Host.Start("deb1");
        Transform npc = Program.Make("npc", new Vector3(-5, 1, 0)).transform;
        M.QAdd("walk", npc, npc, 0, 5, 1, 0, 0, 1);
        M.QAdd("setval", "after", 1);
        // The npc never moves, yet the walk gives up and the queue goes on within 120 frames.
        Assert.True(Host.Until(() => M.GetVal("after") == 1, 120));
        Assert.Equal(new Vector3(-5, 1, 0), npc.position);
    }

    [Fact]
    public void MovesAndTurnsReachTheirTargetsBeforeTheQueueGoesOn()
    {
        Host.Start("deb1");
        Transform npc = Program.Make("npc", new Vector3(-5, 1, 0)).transform;
        M.QAdd("movetoxy", npc, npc, 1, -5, 4, 3, 0, 1);
        M.QAdd("turntoxy", npc, 10, 1, 3, 1);
        M.QAdd("setval", "m", 1);
        M.QAdd("glidetoxy", npc, npc, 3, 0, 4, 3, 0, 1);
        M.QAdd("turntorot", npc, 0, 0, 0, 1, 1);
        M.QAdd("setval", "m", 2);
        Host.Frames(3);
        // block reads 2 while the first move and turn are both under way, and the first setval
        // waits until both reach their targets.
        Assert.Equal(2, M.block);
        Assert.True(Host.Until(() => M.GetVal("m") == 1, 300));
        Assert.True(Vector3.Distance(npc.position, new Vector3(-5, 4, 3)) < 0.2f);
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(npc.eulerAngles.y, 90)) <= 1);
        Assert.True(Host.Until(() => M.GetVal("m") == 2, 300));
        Assert.True(Vector3.Distance(npc.position, new Vector3(0, 4, 3)) < 0.3f);
        Assert.True(Quaternion.Angle(npc.rotation, Quaternion.identity) <= 1);
    }

    [Fact]
    public void SetposShowHideEffectShakeFadeAndAnimationsAct()
    {
        Host.Start("deb1");
        Transform box = Program.Make("box", Vector3.zero, typeof(Renderer), typeof(Animation)).transform;
        Camera cam = GameObject.Find("Camera").camera;
        int clouds = M.psys2.emitted;
        M.QAdd("setpos", box, 3, 4, 5);
        M.QAdd("hide", box);
        M.QAdd("effect", 1, 2, 3, "cloud1");
        M.QAdd("aniloop", box, "wave", 0.2f, 0.5f);
        M.QAdd("shake", 5);
        M.QAdd("fadeout");
        M.QAdd("monfront", 1);
        M.QAdd("kittymon", 1);
        // A single frame runs all of these actions: one cloud is emitted at (1, 2, 3), the shake
        // narrows the view and the fade draws its texture.
        Host.Frames(1);
        Assert.Equal(new Vector3(3, 4, 5), box.position);
        Assert.False(box.renderer.enabled);
        Assert.Equal(clouds + 1, M.psys2.emitted);
        Assert.Equal(new Vector3(1, 2, 3), M.psys2.emittedAt[M.psys2.emittedAt.Count - 1]);
        Assert.Equal("wave", box.animation.playing);
        Assert.Equal(0.5f, box.animation["wave"].speed);
        Assert.Equal(1, M.IsCAni(box));
        Assert.InRange(cam.fieldOfView, 29.2f, 30.8f);
        Assert.Equal(1, M.fadeout);
        Assert.Contains(GUI.draws, d => d.texture != null && d.texture.name == "fadey");
        Assert.Equal(1, M.monfront);
        Assert.Equal(1, M.kittymon);

        M.QAdd("show", box);
        M.QAdd("anistop", box);
        M.QAdd("fadein");
        // Within 20 frames the shake has also ended, so the view is back to 60.
        Host.Frames(20);
        Assert.True(box.renderer.enabled);
        Assert.Equal(0, M.IsCAni(box));
        Assert.Equal(0, M.fadeout);
        Assert.Equal(60f, cam.fieldOfView);
    }

    [Fact]
    public void CutsceneCameraCommandsDriveMyCamUntilOff()
    {
        Host.Start("deb1");
        Transform cam = GameObject.Find("Camera").transform;
        M.QAdd("ccon");
        M.QAdd("ccspeed", 2);
        M.QAdd("ccpos", 20, 5, -10);
        M.QAdd("cclookat", 20, 0, 10);
        Host.Frames(200);
        Assert.True(Vector3.Distance(cam.position, new Vector3(20, 5, -10)) < 0.1f);
        // From (20, 5, -10), the look point (20, 0, 10) lies along (0, -5, 20).
        Assert.True(Angle(cam.forward, new Vector3(0, -5, 20)) < 1);

        M.QAdd("ccreset");
        M.QAdd("ccmove", 0, 0, 1);
        Host.Frames(10);
        // ccreset puts cutspeed back to 1 and clears cutpos, and ccmove then carries the camera
        // more than 1.5 from its old place.
        Assert.Equal(1f, M.cutspeed);
        Assert.Equal(Vector3.zero, M.cutpos);
        Assert.True(Vector3.Distance(cam.position, new Vector3(20, 5, -10)) > 1.5f);

        M.QAdd("ccoff");
        Host.Frames(300);
        // After ccoff the camera goes back to following, ending far from the cutscene spot and
        // facing the player.
        Assert.Equal(0, M.cutcam);
        Assert.True(Vector3.Distance(cam.position, new Vector3(20, 5, -10)) > 10);
        Assert.True(Angle(cam.forward, M.player.position - cam.position) < 1);
    }
}
