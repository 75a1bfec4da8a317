/*
 * Sets up walking enemies, pickups and balls the way their prefabs would carry them, then checks
 * how enemies deal with Kittey and Fatty. Each test goes through Host.Level, which starts a fresh
 * game and loads the level with the test's objects added after the level's own. It then steps
 * frames with Host.Until or Host.Frames and reads GameObject.Find results and M's statics. A
 * beaten enemy is expected to leave a "(Clone)" of its contains prefab carrying its id.
 */
using System;
using UnityEngine;
using Xunit;

// The enemies' objects as their prefabs would carry them, in a level from the example's builder.
static class Foe
{
    /// <summary>
    /// The object is made at the origin and only then parented, so local is an offset from root.
    /// For example, a root at (0,1,12) with local (0,1,0) puts the child at (0,2,12) when the root
    /// is unrotated and unscaled.
    /// </summary>
    public static Transform Child(GameObject root, string name, Vector3 local, params Type[] types)
    {
        GameObject g = Program.Make(name, Vector3.zero, types);
        g.transform.parent = root.transform;
        g.transform.localPosition = local;
        return g.transform;
    }

    // A walking enemy: its controller's feet at the pivot, a motor, the animation, its model child, tagged Enemy.
    public static T Walker<T>(GameObject go) where T : Component
    {
        go.tag = "Enemy";
        go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        // These are added before T, so they already exist when T is added.
        go.AddComponent<CharacterMotor>(); go.AddComponent<Animation>(); go.AddComponent<AudioSource>();
        Transform mod = Child(go, "mod", Vector3.zero);
        T e = go.AddComponent<T>();
        // mod is set by reflection, so every T passed here needs a public field named exactly mod.
        // Without one, GetField returns null and the SetValue call throws.
        typeof(T).GetField("mod").SetValue(e, mod);
        return e;
    }
    public static T Walker<T>(string name, Vector3 pos) where T : Component { return Walker<T>(Program.Make(name, pos)); }

    public static Transform Pickup(string name, Type script)
    {
        // The prefab is a template, so drops are instances of it, which is why tests look it up
        // with "(Clone)" appended.
        GameObject p = Scene.Prefab(name);
        p.AddComponent(script);
        return p.transform;
    }

    public static Transform Ball(string name, params Type[] scripts)
    {
        GameObject b = Scene.Prefab(name);
        b.AddComponent<Rigidbody>(); b.AddComponent<SphereCollider>(); b.AddComponent<AudioSource>(); b.AddComponent<Renderer>();
        foreach (Type t in scripts) b.AddComponent(t);
        return b.transform;
    }

    // Kittey in the middle of a dash (mov 6, buttimer past 100), at a spot.
    public static void Dashing(Vector3 at)
    {
        M.player.position = at;
        M.mov = 6;
        M.player.GetComponent<Player>().buttimer = 100;
    }
}

public class EnemyTests
{
    [Fact]
    public void DinoWalksAtKitteyHurtsHerAndADashBeatsItIntoItsCoin()
    {
        Host.Level("lunar1", () =>
        {
            ENDino d = Foe.Walker<ENDino>("E_Dino1", new Vector3(0, 0, 5));
            // id and flyto are set on the enemy, and the test expects the dropped coin to carry
            // both.
            d.contains = Foe.Pickup("Coin", typeof(GetCoin)); d.id = 4; d.flyto = new Vector3(0, 0.5f, -1);
        });
        GameObject dino = GameObject.Find("E_Dino1");
        // Until returns false if the condition never holds within the limit, so each assert also
        // bounds the time: 400 frames for the dino to reach her and take hearts from 2 to 1.
        Assert.True(Host.Until(() => M.hpis == 1, 400));
        Assert.True(Vector3.Distance(dino.transform.position, M.player.position) < 1.5f);

        // She is moved away so the dino cannot hit her again while ouchtimer and mov run back to
        // 0.
        M.player.position = new Vector3(0, 0, -8);
        Assert.True(Host.Until(() => M.ouchtimer == 0 && M.mov == 0, 200));
        // She is placed one unit on her side of the dino, so the dash meets it at once.
        Foe.Dashing(dino.transform.position + new Vector3(0, 0, -1));
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(Host.Until(() => dino == null, 100));
        GetCoin coin = GameObject.Find("Coin(Clone)").GetComponent<GetCoin>();
        Assert.Equal(4, coin.id);
        Assert.Equal(new Vector3(0, 0.5f, -1), coin.flyto);
    }

    [Fact]
    public void BigIsRolledOverByFattyAndDropsItsDreamstone()
    {
        Host.Level("lunar1", () =>
        {
            EN_Big b = Foe.Walker<EN_Big>("E_Big", new Vector3(0, 0, 4));
            b.contains = Foe.Pickup("Orb", typeof(GetOrb)); b.id = 2;
        });
        GameObject big = GameObject.Find("E_Big");
        M.GoFatty();
        // Fatty rolls at 6 units per second along +z, straight at the enemy at z 4.
        M.fattyrig.velocity = new Vector3(0, 0, 6);
        // hpis below zero is read as beaten. Destruction and the orb drop may come frames later,
        // so they are checked separately.
        Assert.True(Host.Until(() => big.GetComponent<EN_Big>().hpis < 0, 60));
        Assert.True(Host.Until(() => big == null, 150));
        Assert.Equal(2, GameObject.Find("Orb(Clone)").GetComponent<GetOrb>().id);
    }

    [Fact]
    public void JumpsyJumpsAtKitteyAndABlastEndsIt()
    {
        Host.Level("lunar1", () =>
        {
            ENJumpsy j = Foe.Walker<ENJumpsy>("E_Jumpsy", new Vector3(0, 0, 6));
            j.contains = Foe.Pickup("Coin", typeof(GetCoin)); j.id = 7;
        });
        GameObject jumpsy = GameObject.Find("E_Jumpsy");
        // Each of two jumps must rise above y 1 and then report grnd 1 again, so a single high
        // reading cannot pass.
        for (int jump = 0; jump < 2; jump++)
        {
            Assert.True(Host.Until(() => jumpsy.transform.position.y > 1, 200));
            Assert.True(Host.Until(() => jumpsy.GetComponent<ENJumpsy>().grnd == 1, 200));
        }
        Assert.True(jumpsy.transform.position.z < 5.5f);

        // The blast is set by hand, centred on the jumper with range 3. One frame must be enough
        // to end it and drop coin 7.
        M.exptimer = 10; M.exppos = jumpsy.transform.position; M.exprange = 3;
        Host.Frames(1);
        Assert.True(jumpsy == null);
        Assert.Equal(7, GameObject.Find("Coin(Clone)").GetComponent<GetCoin>().id);
    }

    [Fact]
    public void LandingOnADinoBouncesKitteyAndHurtsOnlyTheDino()
    {
        Host.Level("lunar1", () => Foe.Walker<ENDino>("E_Dino1", new Vector3(0, 0, 30)));
        GameObject dino = GameObject.Find("E_Dino1");
        // She starts 2.5 units above the dino's pivot, so she falls onto it.
        M.player.position = dino.transform.position + new Vector3(0, 2.5f, 0);
        // mov -1 is read as the dino's hurt state. The checks below expect it down to 1 hp, her
        // bounced upward faster than 5, and her hearts still 2.
        Assert.True(Host.Until(() => dino.GetComponent<ENDino>().mov == -1, 30));
        Assert.Equal(1, dino.GetComponent<ENDino>().hpis);
        Assert.True(M.mot.movement.velocity.y > 5);
        Assert.Equal(2, M.hpis);
        // hurt but not beaten, it gets up and walks again
        Assert.True(Host.Until(() => dino.GetComponent<ENDino>().mov == 0, 100));
        Assert.True(dino != null);
    }

    [Fact]
    public void EnemiesStandStillFarFromKitteyAndHurtNobodyWhilePaused()
    {
        // far is 80 units out, while near is half a unit from her start.
        Host.Level("lunar1", () => { Foe.Walker<ENDino>("far", new Vector3(0, 0, 80)); Foe.Walker<ENDino>("near", new Vector3(0, 0, 0.5f)); });
        Assert.Equal(0f, GameObject.Find("far").GetComponent<ENDino>().xs);
        // Pause is set directly; over 20 paused frames near's animation must be off, and touching
        // her costs no heart.
        M.pause = 2;
        Host.Frames(20);
        Assert.False(GameObject.Find("near").animation.enabled);
        M.pause = 0;
        Assert.Equal(2, M.hpis);
    }

    [Fact]
    public void JumpsyFallingBelowItsFloorVanishesAndABeatenEnemyWithoutAnIdDropsNothing()
    {
        Host.Level("lunar1", () =>
        {
            ENJumpsy j = Foe.Walker<ENJumpsy>("E_Jumpsy", new Vector3(0, 0, 40));
            // ydie 5 is above its spawn height of 0, so it must already be gone once the level has
            // loaded.
            j.ydie = 5;
            ENDino d = Foe.Walker<ENDino>("E_Dino1", new Vector3(30, 0, 0));
            d.contains = Foe.Pickup("Coin", typeof(GetCoin));
        });
        Assert.Null(GameObject.Find("E_Jumpsy"));
        // This dino has a contains prefab but no id, so Destro must remove it without any coin
        // appearing.
        GameObject.Find("E_Dino1").GetComponent<ENDino>().Destro();
        Host.Frames(1);
        Assert.Null(GameObject.Find("E_Dino1"));
        Assert.Null(GameObject.Find("Coin(Clone)"));
    }
}
