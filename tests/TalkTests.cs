/*
 * Places hotspots and speakers into deb1 and runs talks either through input or straight through
 * M.RunTrigger, then reads the queue M keeps. PendingNames holds the kind of each queued step; for
 * say and saybg steps, Queue1, Queue2 and Queue3 at the same index hold the speaker transform, its
 * shown name and the text. Host.Until waits for dtext to show a given line within a frame limit,
 * since talks play out over frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Hotspots (Trigger) and the talks RunTrigger queues.
public class TalkTests
{
    // An NPC with a Trigger whose looker is itself, as a hotspot's inspector sets it up.
    static Trigger Hotspot(string name, string act, Vector3 pos)
    {
        GameObject go = Program.Make(name, pos, typeof(Animation), typeof(Renderer), typeof(Trigger));
        Trigger t = go.GetComponent<Trigger>();
        t.looker = go.transform; t.triggeract = act; t.infotext = "Talk to " + name;
        return t;
    }


    // The lines queued so far: "speaker name: text".
    static List<string> Lines()
    {
        var lines = new List<string>();
        // Only say and saybg steps become lines; other steps stay in the queue but are skipped
        // here.
        for (int i = 0; i < M.PendingNames.length; i++)
            if ((string) M.PendingNames[i] == "say" || (string) M.PendingNames[i] == "saybg") lines.Add(M.Queue2[i] + ": " + M.Queue3[i]);
        return lines;
    }

    [Fact]
    public void HotspotFacingKitteyShowsItsTextAndFire2RunsItsTalk()
    {
        Host.Start("deb1");
        Transform elder = Hotspot("elder1", "elder1", new Vector3(0, 1, 1.5f)).transform;
        Host.Frames(2);
        // A hotspot at (0,1,1.5) facing Kittey is in reach after two frames, so its text and the
        // triggery icon are drawn.
        Assert.True(Host.Drawn("Talk to elder1"));
        Assert.True(Host.Drawn("triggery"));

        Host.Tap("Fire2");
        // Kittey speaks first as M.player, and the icon stays hidden while the talk runs; the
        // elder's line follows within 400 more frames.
        Assert.True(Host.Until(() => M.dtext == "Hay elder! What'chu doing?", 300));
        Assert.Same(M.player, M.speaker);
        Assert.False(Host.Drawn("triggery"));
        Assert.True(Host.Until(() => M.dtext == "Darkness is coming...", 400));
        Assert.Same(elder, M.speaker);
        Assert.Equal("Elder Kitty", M.speakername);
    }

    [Fact]
    public void HotspotNeedsKitteyCloseAndFacingItsLooker()
    {
        Host.Start("deb1");
        Trigger t = Hotspot("elder1", "elder1", new Vector3(0, 1, 1.5f));
        // Turned to face the other way, the hotspot offers nothing and Fire2 queues nothing.
        t.transform.rotation = Quaternion.Euler(0, 180, 0);
        Host.Frames(2);
        Assert.False(Host.Drawn("Talk to elder1"));
        Assert.False(Host.Drawn("triggery"));
        Host.Tap("Fire2");
        Assert.Equal(0, M.PendingNames.length);

        t.transform.rotation = Quaternion.identity;
        // Facing again but moved to z 3, twice as far, it is out of reach.
        t.transform.position = new Vector3(0, 1, 3);
        Host.Frames(5);
        Assert.False(Host.Drawn("Talk to elder1"));
        Host.Tap("Fire2");
        Assert.Equal(0, M.PendingNames.length);
    }

    [Fact]
    public void Fire3OrATapOnTheTriggerIconRunsTheTrigger()
    {
        Host.Start("deb1");
        Hotspot("mailbox", "mail1", new Vector3(0, 1, 1.5f));
        Host.Frames(2);
        Host.Tap("Fire3");
        Assert.True(Host.Until(() => M.dtext == "It's empty! I'm not surprised.", 30));
        // A single mouse 0 tap lets the talk end within 30 frames: both block values fall to 0 or
        // below and the queue empties.
        Host.Tap("mouse 0");
        Assert.True(Host.Until(() => M.block <= 0 && M.block2 <= 0 && M.PendingNames.length == 0, 30));
        M.dtext = "";

        Host.Frames(5);
        // A tap at this screen point queues nothing at once, yet the mailbox text still appears
        // within 40 frames, as it did with Fire3.
        Input.mousePosition = new Vector3(720, 380, 0);
        Host.Tap("mouse 0");
        Assert.Equal(0, M.PendingNames.length);
        Assert.True(Host.Until(() => M.dtext == "It's empty! I'm not surprised.", 40));
    }

    [Fact]
    public void EveryTalkQueuesItsLinesWithItsSpeakers()
    {
        Host.Start("deb1");
        // Each talk name maps to the object that must speak in it; Player stands for Kittey and is
        // not built.
        var talks = new Dictionary<string, string> {
            { "gk1", "gk1" }, { "gk2", "gk1" }, { "moon1", "moonman" }, { "moon2", "moonman" }, { "moonx", "moonman" },
            { "weirdo1", "glasses1" }, { "elder1", "elder1" }, { "elder2", "elder1" }, { "angus1", "Angus" }, { "angus2", "Angus" },
            { "darling1", "Darling" }, { "darling2", "Darling" }, { "starguy1", "starguy1" }, { "starguy2", "starguy2" },
            { "story1", "signstory1" }, { "story2", "signstory2" }, { "story3", "signstory3" }, { "lastboss", "bossy" },
            { "boss1", "mechaclown" }, { "lady1", "magiclady" }, { "lady1end", "magiclady" }, { "starguy1end", "starguy1" },
            { "starguy2end", "starguy2" }, { "heart1end", "heartguy1" }, { "heart1", "heartguy1" }, { "mail1", "Player" }, { "debug1", "Player" } };
        // One object per distinct speaker; splat, CamCubeX and ShootyUpX also exist before any
        // talk runs.
        foreach (string name in new HashSet<string>(talks.Values)) if (name != "Player") Program.Make(name, new Vector3(5, 1, 5), typeof(Animation));
        foreach (string name in new[] { "splat", "CamCubeX", "ShootyUpX" }) Program.Make(name, Vector3.zero);

        foreach (var talk in talks)
        {
            M.ResetStuff();
            M.RunTrigger(talk.Key);
            Transform who = GameObject.Find(talk.Value).transform;
            // Every talk except mail1 must queue at least two spoken lines, and every talk needs a
            // say step whose speaker transform is the mapped object.
            Assert.True(Lines().Count >= 2 || talk.Key == "mail1", talk.Key);
            bool spoke = false;
            for (int i = 0; i < M.PendingNames.length; i++)
                if ((string) M.PendingNames[i] == "say" && M.Queue1[i] as Transform == who) spoke = true;
            Assert.True(spoke, talk.Key);
        }
    }

    [Fact]
    public void FindingAMoveGrantsItAndExplainsTheControls()
    {
        Host.Start("deb1");
        M.RunTrigger("getbash1");
        M.RunTrigger("getglide1");
        M.RunTrigger("getdash1");
        Assert.Equal(1, M.gotbash);
        Assert.Equal(1, M.gotglide);
        Assert.Equal(1, M.gotdash);
        // This bash line is expected word for word, and no line about swiping down while Kittey is
        // in the air may appear.
        Assert.Contains("Mystery Voice: Right!! Swiping down or hitting s/x/alt when in the air triggers a butt bash!", Lines());
        Assert.DoesNotContain(Lines(), l => l.Contains("Swipe down when Kittey is in the air"));
    }

    [Fact]
    public void HeartguySellsHeartsForCoins()
    {
        Host.Start("deb1");
        Program.Make("heartguy1", new Vector3(5, 1, 5), typeof(Animation));
        // 19 coins is one short of the first heart, so nothing changes and the price line is said.
        M.coincount = 19;
        M.RunTrigger("heart1");
        Assert.Equal(2, M.HitPointsMax);
        Assert.Equal(0, M.coinspent);
        Assert.Contains(Lines(), l => l.Contains("For a measly 20 coins"));

        M.coincount = 20;
        M.RunTrigger("heart1");
        Assert.Equal(3, M.HitPointsMax);
        Assert.Equal(3, M.hpis);
        Assert.Equal(20, M.coinspent);

        // With 20 already spent, 59 coins fails the 40-coin heart and 60 buys it, which matches
        // coins minus coinspent: 39 is short and 40 is enough; coinspent then reads 20 + 40 = 60.
        M.coincount = 59;
        M.RunTrigger("heart1");
        Assert.Equal(3, M.HitPointsMax);
        Assert.Contains(Lines(), l => l.Contains("For 40 coins"));

        M.coincount = 60;
        M.RunTrigger("heart1");
        Assert.Equal(4, M.HitPointsMax);
        Assert.Equal(4, M.hpis);
        Assert.Equal(60, M.coinspent);

        // At 4 hearts a further talk only heals: hpis goes from 1 back to 4 and the maximum stays.
        M.hpis = 1;
        M.RunTrigger("heart1");
        Assert.Equal(4, M.hpis);
        Assert.Equal(4, M.HitPointsMax);
        Assert.Contains(Lines(), l => l.Contains("You're all loved up!"));
    }

    [Fact]
    public void MagicLadyTellsThePercentOfTheQuest()
    {
        Host.Start("deb1");
        Program.Make("magiclady", new Vector3(5, 1, 5), typeof(Animation));
        // 32 of 64 dreamstones and 53 of 106 coins are each one half, and the expected figure is
        // 50%.
        M.orbcount = 32;
        M.coincount = 53;
        M.gotdash = 1;
        M.RunTrigger("lady1");
        Assert.Contains("Magic Lady: ...so far, you've finished 50% of your quest!", Lines());
        Assert.Contains("Magic Lady: You've found 32 of 64 dreamstones and 53 of 106 coins!", Lines());
        Assert.Contains("Magic Lady: You also have 1 of 3 Kitty Moves!", Lines());
        Assert.Equal(1, M.GetVal("lady1"));

        M.ResetStuff();
        // With lady1 already 1, the opening reads "So far"; with every stone and coin but no
        // moves, the expected percent is 100.
        M.SetVal("lady1", 1);
        M.orbcount = 64;
        M.coincount = 106;
        M.RunTrigger("lady1");
        Assert.Contains("Magic Lady: So far, you've finished 100% of your quest!", Lines());
        Assert.Contains("Magic Lady: Impressive!! You've found EVERYTHING! Well done!", Lines());
        Assert.Contains("Magic Lady: You haven't found any Kitty Moves yet. Better look for them!", Lines());
    }

    [Fact]
    public void SaveSpotSavesTheGameAndSaysSo()
    {
        Host.Start("deb1");
        Hotspot("savepoint", "save1", new Vector3(0, 1, 1.5f));
        M.gotglide = 1;
        Host.Frames(2);
        // Fire2 at the save spot writes the save at once, gotglide included, before any frame
        // passes.
        Host.Tap("Fire2");
        Assert.Equal(1, PlayerPrefs.GetInt("didsave"));
        Assert.Equal(1, PlayerPrefs.GetInt("gotglide"));
        Assert.True(Host.Drawn("Game Saved!"));
        Assert.Equal("fxget1", M.player.audio.played[M.player.audio.played.Count - 1].name);
    }
}
