/*
 * Runs the level scripts of hub1, town1, home1, cakemoon1, moonworld1, thefall1, factory1 and the
 * outros by starting or loading each level and checking what they set: music, camera, coin maxima,
 * story keys, queued scene lines and who is hidden. Several tests reload a level after its scene
 * has played, expecting the story key set on the first load to keep the scene from queueing again.
 * PlayThrough taps through a scene until nothing is pending or blocking, and Hidden picks out
 * people moved below -1000.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level scripts (RunLVLs) in levels built by the example host.
public class LevelScriptTests
{
    // Plays the queued scene to its end, tapping through its lines.
    static bool PlayThrough(int max = 4000)
    {
        // Taps the pointer only once dtimer passes 5, so each line shows before it is skipped. The
        // scene counts as done when no names are pending and both block counters are at or below
        // 0. The tests assert the result is true.
        return Host.Until(() => { if (M.dtimer > 5) Host.Tap("mouse 0"); return M.PendingNames.length == 0 && M.block <= 0 && M.block2 <= 0; }, max);
    }

    /// <summary>
    /// Keeps, in the given order, the names whose objects are below y -1000. The array equality
    /// asserts depend on that order.
    /// </summary>
    static string[] Hidden(params string[] names) { return names.Where(n => GameObject.Find(n).transform.position.y < -1000).ToArray(); }

    [Fact]
    public void HubSetsItsMusicCameraAndMaximaAndRunsItsSceneOnce()
    {
        Host.Start("hub1");
        Assert.Same(Host.System.Music3, M.goplay);
        // Camera x rotation, y rotation and distance are packed into one vector, so a single
        // assert checks all three.
        Assert.Equal(new Vector3(30, 15, -32), new Vector3(M.scamxrot, M.scamyrot, M.scamdist));
        Assert.Equal(8, M.maxcoins[8]);
        Assert.Equal(4, M.maxdiams[8]);
        Assert.Equal(1, M.GetVal("hub1"));
        Assert.True(Host.Until(() => M.dtext == "Wop.", 200));
        Assert.True(PlayThrough());
        Assert.Equal("Anyone?", M.dtext);

        // After the scene, with hub1 set, a reload is expected to queue nothing and leave Kittey
        // at the origin.
        Host.Load("hub1");
        Assert.Equal(0, M.PendingNames.length);
        Assert.True(Vector3.Distance(Vector3.zero, M.player.position) < 0.1f);
    }

    [Fact]
    public void TownIntroRunsOnce()
    {
        Host.Start("town1");
        Assert.Equal(1, M.GetVal("intro1"));
        Assert.Same(Host.System.Music10, M.goplay);
        Assert.Equal(1, M.cutcam);
        Assert.True(Host.Until(() => M.dtext == "Once upon a time, there was a town.", 200));
        Assert.Null(M.speaker);
        Assert.True(PlayThrough());
        // cutcam is 1 during the intro, 0 after it, and still 0 on reload because intro1 is set.
        Assert.Equal(0, M.cutcam);

        Host.Load("town1");
        Assert.Equal(0, M.PendingNames.length);
        Assert.Equal(0, M.cutcam);
    }

    [Fact]
    public void TownAndOutroKeepKitteyFromLeaving()
    {
        Host.Start();
        // intro1 and outro are set so neither level runs its opening scene. x 29 is inside, and x
        // 31 is past the edge where bgtimer goes to 10 and Kittey says the line.
        M.SetVal("intro1", 1);
        M.SetVal("outro", 1);
        foreach (string level in new[] { "town1", "outro2" })
        {
            Host.Load(level);
            M.player.position = new Vector3(29, 1, 0);
            Host.Frames(2);
            Assert.Equal(0, M.bgtimer);
            M.player.position = new Vector3(31, 1, 0);
            Host.Frames(1);
            Assert.Equal(10, M.bgtimer);
            Assert.Same(M.player, M.speaker);
            Assert.Contains(level == "town1" ? "go home" : "Kitty Island", M.dtext);
        }
    }

    [Fact]
    public void HomeRunsAngusScenesAtItsTwoSpotsOnce()
    {
        Host.Start("home1");
        // Nothing is queued at load. The scenes start only at x -11 (intro1 to 2) and x 11 (intro1
        // to 3), and each moves Angus to its spot.
        Assert.Equal(0, M.PendingNames.length);
        M.player.position = new Vector3(-11, 1, 0);
        Host.Frames(2);
        Assert.Equal(2, M.GetVal("intro1"));
        Assert.True(Host.Until(() => M.speakername == "Angus", 200));
        Assert.True(PlayThrough());
        Assert.Equal("stopped", GameObject.Find("Angus").animation.playing);
        Transform angus = GameObject.Find("Angus").transform;
        Assert.True(Vector2.Distance(new Vector2(angus.position.x, angus.position.z), new Vector2(16, -43)) < 0.8f, angus.position.ToString());

        M.player.position = new Vector3(11, 1, 0);
        Host.Frames(2);
        Assert.Equal(3, M.GetVal("intro1"));
        Assert.True(PlayThrough());
        Assert.True(Vector2.Distance(new Vector2(angus.position.x, angus.position.z), new Vector2(21.5f, -37.5f)) < 0.8f);
        Assert.True(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.z), new Vector2(17.5f, -39)) < 0.8f);
        // Going back to x -11 queues nothing, since intro1 is already 3.
        M.player.position = new Vector3(-11, 1, 0);
        Host.Frames(2);
        Assert.Equal(0, M.PendingNames.length);
    }

    [Fact]
    public void CakemoonSceneRunsOnlyWhenKitteyArrivesNearGate1()
    {
        Host.Start("cakemoon1");
        Assert.Equal(-1, M.GetVal("cakemoon1"));
        Assert.Equal(6, M.maxcoins[5]);

        // Re-registers the build to move Gate1 beside Kittey at (2,1,0), so the next load brings
        // her near the gate.
        Scene.Register("cakemoon1", () => { Program.Build("cakemoon1"); GameObject.Find("Gate1").transform.position = new Vector3(2, 1, 0); });
        Host.Load("cakemoon1");
        Assert.Equal(1, M.GetVal("cakemoon1"));
        Assert.True(Host.Until(() => M.speakername == "Angus", 600));
        // Lines named Angus are expected to come from kittymon, with monfront 1 and Kittey beyond
        // x 4.2.
        Assert.Same(GameObject.Find("kittymon").transform, M.speaker);
        Assert.Equal(1, M.monfront);
        Assert.True(M.player.position.x > 4.2f);
    }

    [Fact]
    public void MoonworldHidesMoonmanOrGate2ByMetmoon()
    {
        Host.Start("moonworld1");
        // z -10000000 is how these objects are hidden. Without metmoon, Gate2 is hidden and
        // moonman shown; with it, the other way round.
        Assert.Equal(new[] { -10000000f, 0 }, new[] { GameObject.Find("Gate2").transform.position.z, GameObject.Find("moonman").transform.position.z });
        M.SetVal("metmoon", 1);
        Host.Load("moonworld1");
        Assert.Equal(new[] { 0, -10000000f }, new[] { GameObject.Find("Gate2").transform.position.z, GameObject.Find("moonman").transform.position.z });
    }

    [Fact]
    public void TheFallRunsItsSceneAndBelowMinus440FadesAndLoadsHub()
    {
        Host.Start("thefall1");
        Assert.Equal(1, M.GetVal("fall1"));
        Assert.True(M.player.position.y > 90);
        Assert.Contains("Huh...", M.Queue3);
        // -435 starts the fade but stays in thefall1. -445 loads hub1.
        M.player.position = new Vector3(1, -435, 0);
        Host.Frames(1);
        Assert.Equal(1, M.fadeout);
        Assert.Equal("thefall1", Application.loadedLevelName);
        M.player.position = new Vector3(1, -445, 0);
        Host.Frames(1);
        Assert.Equal("hub1", Application.loadedLevelName);
    }

    [Fact]
    public void FactorySceneRunsOnceAndNotInDebug()
    {
        Host.Start();
        // With debug 1, the factory scene neither sets factscene1 nor queues anything. The next
        // load with debug 0 runs it.
        M.debug = 1;
        Host.Load("factory1");
        Assert.Equal(-1, M.GetVal("factscene1"));
        Assert.Equal(0, M.PendingNames.length);
        M.debug = 0;
        Host.Load("factory1");
        Assert.Equal(1, M.GetVal("factscene1"));
        Assert.Equal("walk", M.action);
        Assert.Contains("Buah. I don't like factories.", M.Queue3);
    }

    [Fact]
    public void OutroFreesFriendsByDreamstonesThenGoesToOutro2()
    {
        // Pairs of orbcount and expected outrolvl: 31 gives 0, 32 gives 1, 44 gives 2 and 56 gives
        // 3. outrolvl also equals the number of hide entries queued.
        foreach (int[] c in new[] { new[] { 31, 0 }, new[] { 32, 1 }, new[] { 44, 2 }, new[] { 56, 3 } })
        {
            Host.Start();
            M.orbcount = c[0];
            Host.Load("outro1");
            Assert.Equal(c[1], M.outrolvl);
            Assert.Equal(c[1], M.PendingNames.Count(n => (string) n == "hide"));
        }
        // The loop leaves its last case (56 orbs, level 3) loaded, so the elder thaws and every
        // friend is shown in outro2.
        Transform frozen = GameObject.Find("elder_frozen").transform;
        Assert.True(Host.Until(() => { if (M.dtimer > 5) Host.Tap("mouse 0"); return !frozen.renderer.enabled; }, 6000));
        Assert.True(Host.Until(() => { if (M.dtimer > 5) Host.Tap("mouse 0"); return Application.loadedLevelName == "outro2"; }, 6000));
        Host.Frames(5);
        Assert.Empty(Hidden("elder1", "gk1", "Darling", "starguy1", "starguy2", "magiclady", "moonman"));
        Assert.Contains("I did it! Everyone's back! Let's check on them.", M.Queue3);
    }

    [Fact]
    public void OutrosHideWhoWasNotFreed()
    {
        // Everyone in two and three is expected hidden at level 0. Higher levels show more of
        // them: level 1 frees gk1 and magiclady, and level 2 also frees Darling and starguy1.
        string[] two = { "elder1", "gk1", "Darling", "starguy1", "starguy2", "magiclady", "moonman" }, three = { "glasses1", "heartguy1" };
        Host.Start();
        M.outrolvl = 0;
        Host.Load("outro2");
        Assert.Equal(two, Hidden(two));
        Host.Load("outro3");
        Assert.Equal(three, Hidden(three));
        M.outrolvl = 1;
        Host.Load("outro2");
        Assert.Equal(new[] { "elder1", "Darling", "starguy1", "starguy2", "moonman" }, Hidden(two));
        M.outrolvl = 2;
        Host.Load("outro2");
        Assert.Equal(new[] { "elder1", "starguy2", "moonman" }, Hidden(two));
        Host.Load("outro3");
        Assert.Equal(new[] { "glasses1" }, Hidden(three));
    }
}
