/*
 * Drives the start-up, title and pause menus through the example host and checks the loaded level,
 * values on M, what the HUD drew and whether the application quit. Progress set on M before a tap
 * is what New, Load or the pause menu then clears or restores.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void InitLoadsTheTitleAndTheSystemObjectStaysOne()
    {
        // Output is captured only around Host.Start and put back in finally, so a start that
        // throws does not leave later tests writing into this log.
        TextWriter was = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Host.Start(); }
        finally { Console.SetOut(was); }
        Assert.Contains("Loaded Mus!", log.ToString());
        Assert.Contains("Init the game!", log.ToString());
        Assert.Equal("title1", Application.loadedLevelName);
        GameObject system = GameObject.Find("System");
        Assert.NotNull(system);

        // Loading init again must end on title1 and keep the one System object, not add a second
        // one.
        Host.Load("init");
        Host.Frames(2);
        Assert.Equal("title1", Application.loadedLevelName);
        Assert.Single(GameObject.FindGameObjectsWithTag("System"));
        Assert.True(system == GameObject.Find("System"));
    }
}

public class TitleMenuTests
{
    /// <summary>
    /// Every title test starts from a fresh host and 110 frames before the first tap.
    /// </summary>
    static void Title()
    {
        Host.Start();
        Host.Frames(110);
    }

    [Fact]
    public void Fire1OnNewResetsTheProgressAndLoadsTown1()
    {
        Title();
        M.gotdash = 1;
        Assert.True(Host.Drawn("load1") && Host.Drawn("NewTexture") && Host.Drawn("quit1") && Host.Drawn("halp1"));
        Host.Tap("Fire1");
        Host.Frames(60);
        Assert.Equal("town1", Application.loadedLevelName);
        Assert.Equal(0, M.gotdash);
    }

    [Fact]
    public void LoadWorksOnlyWhenASaveExists()
    {
        Title();
        // With no save, one left then Fire1 leaves the title where it is.
        Host.Tap("left");
        Host.Tap("Fire1");
        Host.Frames(60);
        Assert.Equal("title1", Application.loadedLevelName);

        // Once a save exists, Fire1 with no left loads it: gotglide comes back as 1, where New
        // would have cleared it.
        M.gotglide = 1;
        M.SaveGame();
        M.ResetStuff();
        Host.Load("title1");
        Host.Frames(110);
        Host.Tap("Fire1");
        Host.Frames(60);
        Assert.Equal("town1", Application.loadedLevelName);
        Assert.Equal(1, M.gotglide);
    }

    [Fact]
    public void HelpShowsAndHidesAndQuitQuits()
    {
        Title();
        Host.Tap("left");
        Host.Tap("F1");
        Host.Frames(1);
        Assert.True(Host.Drawn("help"));
        Host.Tap("Escape");
        Host.Frames(1);
        Assert.False(Host.Drawn("help"));

        // Two lefts in all from the start choice end on quit.
        Host.Tap("left");
        Host.Tap("Fire1");
        Host.Frames(60);
        Assert.True(Application.quit);
    }

    [Fact]
    public void TapOnNewStartsANewGame()
    {
        Title();
        Host.Click(395, 40);
        Host.Frames(60);
        Assert.Equal("town1", Application.loadedLevelName);
    }
}

public class PauseMenuTests
{
    [Fact]
    public void EscapePausesAndResumeGoesOn()
    {
        Host.Start("blockislands");
        Vector3 at = M.player.position;
        Host.Tap("Escape");
        // Pausing happens at once; holding right for 20 frames must leave Kittey's x unchanged to
        // two decimals.
        Assert.Equal(2, M.pause);
        Input.Press("right");
        Host.Frames(20);
        Input.Release("right");
        Assert.Equal(at.x, M.player.position.x, 2);
        Assert.True(Host.Drawn("play1") && Host.Drawn("menu1") && Host.Drawn("quit1"));
        Assert.False(Host.Drawn("Fps60Icon"));
        Host.Tap("Fire1");
        Assert.Equal(0, M.pause);
    }

    [Fact]
    public void MenuResetsAndGoesBackToTheTitleAndQuitQuits()
    {
        Host.Start("blockislands");
        M.gotbash = 1;
        Host.Tap("Escape");
        Host.Tap("right");
        Host.Tap("Fire1");
        Host.Frames(3);
        Assert.Equal("title1", Application.loadedLevelName);
        Assert.Equal(0, M.gotbash);

        // The same three keys now quit instead of going to the title, so the pause cursor has not
        // returned to its first choice.
        Host.Load("blockislands");
        Host.Tap("Escape");
        Host.Tap("right");
        Host.Tap("Fire1");
        Assert.True(Application.quit);
    }

    [Fact]
    public void FpsAndResolutionButtonsInDebug()
    {
        Host.Start("blockislands");
        M.debug = 1;
        Host.Tap("Escape");
        Host.Frames(1);
        Assert.True(Host.Drawn("Fps60Icon") && Host.Drawn("reshi"));
        // Two lefts reach the frame-rate button; one right from there reaches resolution, and res
        // 1 turns the camera's ContrastEnhance off.
        Host.Tap("left");
        Host.Tap("left");
        Host.Tap("Fire1");
        Assert.Equal(30, M.fps);
        Assert.Equal(30, Application.targetFrameRate);
        Host.Tap("right");
        Host.Tap("Fire1");
        Assert.Equal(1, M.res);
        Assert.False(Camera.main.GetComponent<ContrastEnhance>().enabled);
    }
}
