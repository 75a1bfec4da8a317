/*
 * Builds levels with an LVLinfo door, a FreeMeFor guard or a Sign, moves Kittey near them and
 * checks the text M publishes and what the HUD drew. Pickups are made through M on earlier loads,
 * so the door's figures come from progress kept across loads.
 */
using UnityEngine;
using Xunit;

// What the level says near its objects: the level doors' totals, the friends to free, the signs.
public class NoticeTests
{
    // Whether the HUD drew this text or this picture in the last frame.
    static bool Drawn(object what) { return GUI.draws.Exists(d => what is string ? d.text == (string) what : ReferenceEquals(d.texture, what)); }

    /// <summary>
    /// The door sits at (10,1,0); tests bring Kittey to x 8 to read it and to x -8 to step away.
    /// </summary>
    static LVLinfo Info(Texture2D picture)
    {
        LVLinfo info = Program.Make("info", new Vector3(10, 1, 0), typeof(Renderer), typeof(LVLinfo)).GetComponent<LVLinfo>();
        info.lvl1 = 11; info.lvl2 = 12; info.glideinside = true; info.lvltext = picture;
        return info;
    }

    [Fact]
    public void LevelDoorShowsItsLevelsDreamstonesCoinsPictureAndAMoveToFind()
    {
        Texture2D picture = new Texture2D();
        Host.Start();
        Scene.Register("blockislands", () => { Program.Build("blockislands"); Info(picture); });
        Host.Load("volcano1");
        // One dreamstone and two coins on the first load and one dreamstone on the second: the
        // door reports 2 of each, added across both loads.
        M.GetOrb(0); M.GetCoin(3); M.GetCoin(4);
        Host.Load("volcano2");
        M.GetOrb(1);
        Host.Load("blockislands");
        Assert.False(GameObject.Find("info").renderer.enabled);
        Assert.Equal("", M.infotext);

        Host.KitteyTo(8, 0);
        Host.Frames(1);
        Assert.Equal("Dreamstones: 2/12 Coins: 2/18 !New move to find!", M.infotext);
        Assert.Same(picture, M.lvltext);
        Assert.True(Drawn(picture));

        // The move hint goes once the glide is owned, already on the next frame.
        M.gotglide = 1;
        Host.Frames(1);
        Assert.Equal("Dreamstones: 2/12 Coins: 2/18", M.infotext);
    }

    [Fact]
    public void LevelDoorToALevelNotSeenYetHidesItsTotals()
    {
        Host.Start();
        Scene.Register("blockislands", () => { Program.Build("blockislands"); Info(null); });
        Host.Load("volcano1");
        Host.Load("blockislands");
        Host.KitteyTo(8, 0);
        Host.Frames(1);
        // With one of its two levels visited, the totals are followed by (???).
        Assert.Equal("Dreanstones: 0/8 Coins: 0/14 (???) !New move to find!", M.infotext);

        // With lvl1 also pointing at an unvisited level the totals go; stepping away and back
        // makes the door show its text again.
        GameObject.Find("info").GetComponent<LVLinfo>().lvl1 = 12;
        Host.KitteyTo(-8, 0);
        Host.Frames(1);
        Host.KitteyTo(8, 0);
        Host.Frames(1);
        Assert.Equal("(???) !New move to find!", M.infotext);
    }

    [Fact]
    public void FriendToFreeTellsHowManyDreamstonesItNeedsWhileNothingElseIsSaid()
    {
        Host.Level("blockislands", () => Program.Make("guard", new Vector3(10, 0, 0), typeof(FreeMeFor)));
        Assert.Equal("", M.infotext);
        Host.KitteyTo(5, 0);
        // While block is 1 the guard stays silent even though Kittey is in range.
        M.block = 1;
        Host.Frames(1);
        Assert.Equal("", M.infotext);
        M.block = 0;
        Host.Frames(1);
        Assert.Equal("Guard Kitty needs the power of 25 dreamstones!", M.infotext);
        Assert.True(Drawn(M.infotext));
    }

    [Fact]
    public void SignSaysItsTextToKitteyFacingItsLooker()
    {
        Host.Level("blockislands", () =>
        {
            Sign sign = Program.Make("sign", new Vector3(0, 1, 5), typeof(Sign)).GetComponent<Sign>();
            sign.looker = Program.Make("looker", new Vector3(0, 0, 4)).transform;
            sign.title = "Old Sign"; sign.signtext = "Beware of the cheese!";
        });
        Assert.Equal("", M.dtext);
        Host.KitteyTo(0, 3);
        // Kittey stands at z 3, the looker at z 4 and the sign at z 5; facing away at 180 degrees
        // nothing is said, while at a yaw of 20 the sign speaks its title and text.
        M.mod.rotation = Quaternion.Euler(0, 180, 0);
        Host.Frames(1);
        Assert.Equal("", M.dtext);

        M.mod.rotation = Quaternion.Euler(0, 20, 0);
        Host.Frames(1);
        Assert.Equal("Beware of the cheese!", M.dtext);
        Assert.Equal("Old Sign", M.speakername);
        Assert.Equal("sign", M.speaker.name);
        Assert.True(Drawn("Old Sign") && Drawn("Beware of the cheese!"));
    }
}
