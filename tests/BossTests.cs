/*
 * Builds the clown and moon boss fights in small levels through the test host, steps frames and
 * dashes the player at a part of each boss. The tests then check the talk before each fight and
 * the hit count or HP that ends it. They also check what the win leaves behind: music, moved
 * markers, spawned orbs and the outro level.
 */
using System;
using UnityEngine;
using Xunit;

public class BossTests
{
    /// <summary>
    /// Builds volcano2 with a 40 by 40 floor under the clown, its parts and prefabs, and the two
    /// markers the win moves. The player gets 50 hp and starts 11.5 units from the boss along z (18
    /// against 29.5).
    /// </summary>
    static void Clown()
    {
        Host.Level("volcano2", () =>
        {
            GameObject floor = Program.Make("arena", new Vector3(64.5f, 38.5f, 29.5f), typeof(BoxCollider));
            floor.GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
            GameObject c = Program.Make("mechaclown", new Vector3(64.5f, 39, 29.5f), typeof(Animation), typeof(AudioSource));
            BossClown b = c.AddComponent<BossClown>();
            b.hurthim = Foe.Child(c, "hurthim", new Vector3(0, 1, -1.5f));
            b.hand1 = Foe.Child(c, "hand1", new Vector3(-2, 1, 0)); b.hand2 = Foe.Child(c, "hand2", new Vector3(2, 1, 0));
            b.contains = Foe.Pickup("Orb", typeof(GetOrb));
            b.fallball = Foe.Ball("FallBall", typeof(FallBall));
            Foe.Child(c, "closeouch", Vector3.zero, typeof(CloseOuch));
            Program.Make("cylborder2", new Vector3(64.5f, 39, 12));
            Program.Make("BackShootyDir", new Vector3(64.5f, 20, 45));
        });
        M.hpis = 50;
        M.player.position = new Vector3(64.5f, 39, 18);
    }

    // Dashes at the spot while the boss is open to them; how many times it flinched ("ouch").
    static int DashAt(Func<Transform> spot, Animation a, Func<bool> done, int frames)
    {
        int hits = 0;
        bool ouch = false;
        for (int i = 0; i < frames && !done(); i++)
        {
            if (M.mov == 0 && M.ouchtimer == 0) Foe.Dashing(spot().position);
            Scene.Frame();
            // Counts rising edges of the ouch animation, so one flinch lasting many frames counts
            // once. A null animation counts nothing, which the moon tests rely on while they judge
            // by moonhp instead.
            bool now = a != null && a.IsPlaying("ouch");
            if (now && !ouch) hits++;
            ouch = now;
        }
        return hits;
    }

    [Fact]
    public void ClownBattleStartsAfterItsTalkAndThreeDashesBeatIt()
    {
        Clown();
        // The talk must start within 5 frames of the level loading and must finish before the
        // fight music mmus7 is chosen.
        Assert.True(Host.Until(() => M.PendingNames.length > 0, 5));
        Assert.Equal("Hell Clown", Host.Until(() => M.speakername == "Hell Clown", 600) ? M.speakername : "");
        Assert.True(Host.Until(() => M.PendingNames.length == 0, 1500));
        Host.Frames(1);
        Assert.Equal(M.mmus7, M.goplay);

        GameObject clown = GameObject.Find("mechaclown");
        // done() tests clown == null, so dashing stops as soon as the third hit destroys the boss.
        Assert.Equal(3, DashAt(() => clown.transform.FindChild("hurthim"), clown.animation, () => clown == null, 4000));
        Assert.True(clown == null);
        Assert.Null(GameObject.Find("closeouch"));
        Assert.Equal(M.mmus8, M.goplay);
        Assert.Equal(100000f, GameObject.Find("cylborder2").transform.position.y);
        Assert.Equal(38.39f, GameObject.Find("BackShootyDir").transform.position.y);
        // Two orbs with ids 2 and 3 appear, in that order as FindObjectsOfType returns them, and
        // the second flies to (69, 39, 30).
        GetOrb[] orbs = (GetOrb[]) UnityEngine.Object.FindObjectsOfType(typeof(GetOrb));
        Assert.Equal(new[] { 2, 3 }, Array.ConvertAll(orbs, o => o.id));
        Assert.Equal(new Vector3(69, 39, 30), orbs[1].flyto);
    }

    [Fact]
    public void ClownIsNotHurtWhileItWalksAndItsTalkRunsOnlyOnce()
    {
        Clown();
        Host.Until(() => M.PendingNames.length == 0 && M.goplay == M.mmus7, 2000);
        GameObject clown = GameObject.Find("mechaclown");
        // The clown takes no hit in 200 frames of dashing after the talk, and going back to the
        // start spot must not queue the talk again.
        Assert.Equal(0, DashAt(() => clown.transform.FindChild("hurthim"), clown.animation, () => false, 200));
        M.player.position = new Vector3(64.5f, 39, 18);
        Host.Frames(5);
        Assert.Equal(0, M.PendingNames.length);
    }

    /// <summary>
    /// Builds lastboss with a 60 by 60 arena, the moon's parts, a shot prefab and a dino minion. It
    /// sets debug, then waits up to 6000 frames for moonbattle to become 1; that wait is not
    /// asserted.
    /// </summary>
    static void Moon(int debug)
    {
        Host.Level("lastboss", () =>
        {
            GameObject arena = Program.Make("arena", new Vector3(480, -0.5f, 0), typeof(BoxCollider));
            arena.GetComponent<BoxCollider>().size = new Vector3(60, 1, 60);
            GameObject b = Program.Make("bossy", new Vector3(480, 0, 10), typeof(AudioSource));
            Bossmoon m = b.AddComponent<Bossmoon>();
            m.mod = Foe.Child(b, "mod", Vector3.zero, typeof(Animation));
            m.hand1 = Foe.Child(b, "hand1", new Vector3(-3, 3, 0)); m.hand2 = Foe.Child(b, "hand2", new Vector3(3, 3, 0));
            m.torso = Foe.Child(b, "torso", new Vector3(0, 3, 0)); m.head = Foe.Child(b, "head", new Vector3(0, 7, 0));
            m.nose = Foe.Child(b, "nose", new Vector3(0, 7, 2));
            m.rend = Foe.Child(b, "rend", Vector3.zero, typeof(Renderer));
            m.part = Foe.Child(b, "part", Vector3.zero, typeof(ParticleSystem));
            m.arena = arena.transform; m.goatk = 1;
            GameObject shot = Scene.Prefab("ShootBall");
            shot.layer = 2; shot.AddComponent<SphereCollider>(); shot.AddComponent<ShootForw>();
            m.shootball = shot.transform;
            m.fallball = Foe.Ball("FallBall", typeof(FallBall));
            GameObject dino = Scene.Prefab("E_Dino1");
            Foe.Walker<ENDino>(dino);
            m.edino = dino.transform;
        });
        M.debug = debug;
        M.hpis = 50;
        M.player.position = new Vector3(460, 0, 0);
        Host.Until(() => M.moonbattle == 1, 6000);
    }

    static string Hud()
    {
        // Returns the first GUI text this frame that starts with the boss HP label, or null when
        // none is drawn.
        foreach (Draw d in GUI.draws) if (d.text != null && d.text.StartsWith("Mr. Moon:")) return d.text;
        return null;
    }

    [Fact]
    public void MoonBattleAfterItsTalkDashesTakeItsHpAndItsEndLoadsOutro1()
    {
        Moon(0);
        Assert.Equal(1, M.GetVal("lastboss"));
        Assert.Equal(100, M.moonhp);
        Host.Frames(1);
        Assert.Equal("Mr. Moon: 100/100 HP", Hud());
        // One hit takes 15 HP, from 100 to 85, and the HUD shows the new value at once.
        DashAt(() => GameObject.Find("nose").transform, null, () => M.moonhp < 100, 100);
        Assert.Equal(85, M.moonhp);
        Assert.Equal("Mr. Moon: 85/100 HP", Hud());

        DashAt(() => GameObject.Find("nose").transform, null, () => M.moonhp == 0, 3000);
        Assert.Equal(0, M.moonhp);
        Assert.True(Host.Until(() => M.dtext == "Nooo...! I have been beaten!", 200));
        Assert.True(Host.Until(() => M.fadeout == 1 && M.moonbattle == 0, 1000));
        Assert.True(Host.Until(() => Application.loadedLevelName == "outro1", 200));
    }

    [Fact]
    public void MoonAttacksInTurnShotsThenADinoOrFallingBallsThenVanishesThenLifts()
    {
        Moon(0);
        Transform moon = GameObject.Find("bossy").transform;
        bool shots = false, minion = false, hidden = false, lifted = false;
        // Each flag latches only after the one before it, so the loop proves the order shots,
        // minion, vanish, lift. A minion seen before any shot does not count.
        for (int i = 0; i < 3000 && !lifted; i++)
        {
            Scene.Frame();
            shots |= GameObject.Find("ShootBall(Clone)") != null;
            minion |= shots && (GameObject.Find("E_Dino1(Clone)") != null || GameObject.Find("FallBall(Clone)") != null);
            hidden |= minion && !moon.FindChild("rend").renderer.enabled;
            lifted |= hidden && moon.FindChild("part").particleSystem.enableEmission;
        }
        Assert.True(lifted);
    }

    [Fact]
    public void MoonHasOneHpInDebug()
    {
        Moon(1);
        Assert.Equal(1, M.moonhp);
    }
}
