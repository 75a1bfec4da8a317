/*
 * Builds pickups into blockislands with Host.Level, brings Kittey to them by moving her or by the
 * bash input, and checks the counts M keeps by id. Each test then reloads the level or spawns a
 * clone to show that an id once taken stays taken: the object is absent after the reload and the
 * counters keep their values.
 */
using System;
using UnityEngine;
using Xunit;

// Coins, dreamstones, boxes that spill them, and skill pickups, in a level built by the example host.
public class PickupTests
{
    static GameObject Coin(string name, int id, Vector3 at)
    {
        GameObject c = Program.Make(name, at, typeof(GetCoin));
        c.GetComponent<GetCoin>().id = id;
        return c;
    }

    [Fact]
    public void CoinNearKitteyIsCountedOnceAndStaysTakenWhenTheLevelLoadsAgain()
    {
        // Both coins carry id 5; after Kittey takes them, GottenCoin(5), lvlcoincount and
        // coincount are each 1, so one id counts once.
        Host.Level("blockislands", () => { Coin("Coin", 5, new Vector3(4, 0.5f, 0)); Coin("Coin2", 5, new Vector3(4, 0.5f, 1)); });
        Assert.Equal(0, M.GottenCoin(5));
        Host.KitteyTo(4, 0.5f);
        Host.Frames(10);
        Assert.Equal(1, M.GottenCoin(5));
        Assert.Equal(1, M.lvlcoincount);
        Assert.Equal(1, M.coincount);
        Assert.Null(GameObject.Find("Coin"));
        Assert.Contains(Host.System.fxget1, M.player.audio.played);

        Host.Load("blockislands");
        Assert.Null(GameObject.Find("Coin"));
        Assert.Equal(1, M.coincount);
    }

    [Fact]
    public void DreamstoneNearKitteyIsCountedOnceAndStaysTakenWhenTheLevelLoadsAgain()
    {
        Host.Level("blockislands", () => Program.Make("Orb", new Vector3(-4, 0.5f, 0), typeof(GetOrb)).GetComponent<GetOrb>().id = 2);
        Assert.Equal(0, M.orbcount);
        Host.KitteyTo(-4, 0);
        Host.Frames(5);
        Assert.Equal(1, M.GottenOrb(2));
        Assert.Equal(1, M.orbcount);
        // The dreamstone is counted within 5 frames, but its object lasts longer and is gone only
        // after the further 80.
        Host.Frames(80);
        Assert.Null(GameObject.Find("Orb"));

        Host.Load("blockislands");
        Assert.Null(GameObject.Find("Orb"));
        Assert.Equal(1, M.lvlorbcount);
    }

    [Fact]
    public void BoxBashedByKitteySpillsItsCoinTowardFlyto()
    {
        Host.Level("blockislands", () =>
        {
            GameObject prefab = Scene.Prefab("Coin");
            prefab.AddComponent<GetCoin>();
            Boxes box = Program.Make("box", new Vector3(0, 0.5f, 0), typeof(BoxCollider), typeof(Boxes)).GetComponent<Boxes>();
            box.contains = prefab.transform; box.id = 7; box.flyto = new Vector3(6, 1, 0);
        });
        // gotbash 1 with Fire1, 15 frames, then Fire2 is the input that breaks the box here.
        M.gotbash = 1;
        Host.Tap("Fire1");
        Host.Frames(15);
        Host.Tap("Fire2");
        Host.Frames(40);
        Assert.Null(GameObject.Find("box"));
        Transform coin = GameObject.Find("Coin(Clone)").transform;
        // The spawned clone carries the box's id 7 but is not counted while it flies; after 90
        // frames it rests within 0.3 of flyto and counts only once Kittey walks to it.
        Assert.Equal(0, M.GottenCoin(7));
        Host.Frames(90);
        Assert.True(Vector3.Distance(coin.position, new Vector3(6, 1, 0)) <= 0.3f);
        Assert.Equal(0, M.GottenCoin(7));
        Host.KitteyTo(6, 0);
        Host.Frames(10);
        Assert.Equal(1, M.GottenCoin(7));
    }

    [Fact]
    public void BombOnlyBoxWithstandsABashAndABlastBreaksItIntoItsDreamstone()
    {
        Host.Level("blockislands", () =>
        {
            GameObject prefab = Scene.Prefab("Orb");
            prefab.AddComponent<GetOrb>();
            Boxes box = Program.Make("box", new Vector3(0, 0.5f, 0), typeof(BoxCollider), typeof(Boxes)).GetComponent<Boxes>();
            box.contains = prefab.transform; box.id = 4; box.bombonly = true;
        });
        M.gotbash = 1;
        Host.Tap("Fire1");
        Host.Frames(15);
        Host.Tap("Fire2");
        Host.Frames(40);
        // bombonly makes the same bash leave the box in place.
        Assert.NotNull(GameObject.Find("box"));

        // Kittey is moved off so only the blast set up on M can break the box; its dreamstone
        // clone takes the box's id 4.
        Host.KitteyTo(-10, 0);
        M.exppos = new Vector3(2, 0, 0);
        M.exprange = 2;
        M.exptimer = 5;
        Host.Frames(2);
        Assert.Null(GameObject.Find("box"));
        Assert.Equal(4, GameObject.Find("Orb(Clone)").GetComponent<GetOrb>().id);
    }

    [Fact]
    public void SkillPickupRunsItsTriggerOnceWhenNoTalkBlocksAndIsGoneWhenTheLevelLoadsAgain()
    {
        Host.Level("blockislands", () =>
        {
            GetSkill skill = Program.Make("skill", new Vector3(5, 0.5f, 0), typeof(GetSkill)).GetComponent<GetSkill>();
            skill.trigger = "getbash1"; skill.destrostring = "gotbashstone";
        });
        // While block is 1 the pickup waits even with Kittey on it; one frame after block returns
        // to 0, its trigger grants the bash, sets its destrostring value to 1 and queues steps in
        // PendingNames.
        M.block = 1;
        Host.KitteyTo(5, 0);
        Host.Frames(3);
        Assert.Equal(0, M.gotbash);
        M.block = 0;
        Host.Frames(1);
        Assert.Equal(1, M.gotbash);
        Assert.Equal(1, M.GetVal("gotbashstone"));
        Assert.Null(GameObject.Find("skill"));
        Assert.True(M.PendingNames.length > 0);

        Host.Load("blockislands");
        Assert.Null(GameObject.Find("skill"));
    }
}
