/*
 * Checks the HUD and pointer input by reading GUI.draws after frames. Label returns the first text
 * draw starting with a prefix, and Count tallies draws of a named texture. HudTests set M's
 * statics for hearts, coins, info, dialogue, a boss battle and fades, then check the music change
 * and the credits scroll. PointerTests drive Input's mouse to check angle, distance, taps, double
 * taps, swipes and the trigger icon.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
    static string Label(string start)
    {
        foreach (Draw d in GUI.draws) if (d.text != null && d.text.StartsWith(start)) return d.text;
        return null;
    }

    static int Count(string texture)
    {
        int n = 0;
        foreach (Draw d in GUI.draws) if (d.texture != null && d.texture.name == texture) n++;
        return n;
    }

    [Fact]
    public void HudShowsHeartsCountsInfoDialogueAndFade()
    {
        Host.Start("blockislands");
        Assert.True(Host.Drawn("fadey"));
        Host.Frames(20);
        Assert.False(Host.Drawn("fadey"));
        M.hpis = 1;
        M.maxcoins[Application.loadedLevel] = 7;
        M.GetCoin(3);
        M.CountStuff();
        M.xtim1 = 5;
        M.infotext = "A sign";
        M.infotimer = 10;
        M.SayBG(M.player, "Kittey", "Meow");
        M.moonbattle = 1;
        M.moonhp = 60;
        M.LevelShowTime = 5;
        M.lvltext = new Texture2D { name = "lvlpic" };
        Host.Frames(2);
        // With hpis 1 there must be two HelloFrameB draws and one HelloFrameA. The label "1/7"
        // comes from one coin against maxcoins 7.
        Assert.Equal(2, Count("HelloFrameB"));
        Assert.Equal(1, Count("HelloFrameA"));
        Assert.Equal("1/7", Label("1/"));
        Assert.True(Host.Drawn("A sign") && Host.Drawn("Kittey") && Host.Drawn("Meow") && Host.Drawn("diag1"));
        Assert.Equal("Mr. Moon: 60/100 HP", Label("Mr. Moon"));
        Assert.True(Host.Drawn("lvlpic"));

        M.fadeout = 1;
        M.fadex = 0.5f;
        Host.Frames(1);
        Assert.True(Host.Drawn("fadey"));
    }

    [Fact]
    public void TriggerIconShowsOnlyWhenNothingBlocks()
    {
        Host.Start("blockislands");
        M.showtrigger = 2;
        Host.Frames(1);
        Assert.True(Host.Drawn("triggery"));
        // showtrigger is set again before each check, and block 1 must hide the icon.
        M.showtrigger = 2;
        M.block = 1;
        Host.Frames(1);
        Assert.False(Host.Drawn("triggery"));
    }

    [Fact]
    public void MusicFadesOutThenPlaysTheNextTune()
    {
        Host.Start("blockislands");
        AudioSource music = GameObject.Find("System").audio;
        Host.Frames(250);
        Assert.Equal(1f, music.volume, 1);
        Assert.Equal(M.goplay.name, music.clip.name);
        M.goplay = M.mmus3;
        // After goplay changes, the clip must be Music3 and playing within 250 frames.
        Host.Frames(250);
        Assert.Equal("Music3", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void CreditsRunOnTheTitle()
    {
        Host.Start();
        // The "cred" draw's x must decrease over 10 frames.
        float first = GUI.draws.Find(d => d.text == "cred").rect.x;
        Host.Frames(10);
        Assert.True(GUI.draws.Find(d => d.text == "cred").rect.x < first);
    }
}

public class PointerTests
{
    static Vector3 Kittey() { return M.maincam.WorldToScreenPoint(M.player.position); }

    [Fact]
    public void PressGivesAngleAndDistanceFromKitteyAndATapMarksMtap()
    {
        Host.Start("blockislands");
        Vector3 k = Kittey();
        // A pointer 100 pixels right of her must give inputangle 180 and mdist about 1. Releasing
        // must set mtap and reset inputangle to -1.
        Input.mousePosition = new Vector3(k.x + 100, k.y, 0);
        Input.Press("mouse 0");
        Host.Frames(4);
        Assert.Equal(180f, M.inputangle, 0);
        Assert.Equal(1f, M.mdist, 1);
        Input.Release("mouse 0");
        Host.Frames(1);
        Assert.True(M.mtap > 0);
        Assert.Equal(-1f, M.inputangle);
    }

    [Fact]
    public void TwoQuickTapsMakeADoubleTap()
    {
        Host.Start("blockislands");
        // Each Click is one pressed and one released frame, so the second press comes two frames
        // after the first.
        Host.Click(100, 100);
        Assert.False(M.dtap > 0);
        Host.Click(100, 100);
        Assert.True(M.dtap > 0);
    }

    [Fact]
    public void DragDownOrUpMakesASwipe()
    {
        Host.Start("blockislands");
        Input.mousePosition = new Vector3(400, 300, 0);
        Input.Press("mouse 0");
        Host.Frames(8);
        // A 150-pixel drag down must give swipe above 2; the same drag up must give swipe below
        // -2.
        Input.mousePosition = new Vector3(400, 150, 0);
        Input.Release("mouse 0");
        Host.Frames(1);
        Assert.True(M.swipe > 2);
        Host.Frames(30);
        Input.mousePosition = new Vector3(400, 150, 0);
        Input.Press("mouse 0");
        Host.Frames(8);
        Input.mousePosition = new Vector3(400, 300, 0);
        Input.Release("mouse 0");
        Host.Frames(1);
        Assert.True(M.swipe < -2);
    }

    [Fact]
    public void TappingTheTriggerIconRunsTheTrigger()
    {
        Host.Start("blockislands");
        M.trigger = "save1";
        M.showtrigger = 2;
        Input.mousePosition = new Vector3(720, 400, 0);
        Input.Press("mouse 0");
        Host.Frames(1);
        Input.Release("mouse 0");
        // showtrigger is renewed every frame so the icon stays up while the tapped trigger save1
        // runs and sets didsave.
        for (int i = 0; i < 15; i++) { M.showtrigger = 2; Host.Frames(1); }
        Assert.Equal(1, PlayerPrefs.GetInt("didsave"));
    }
}
