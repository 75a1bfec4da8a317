/*
 * Checks four groups of GameController behaviour: effects and sounds, per-frame timers, debug
 * keys, and the InWater point test. Effects emit by name from the particle systems found as Part1
 * to Part3, and sounds are recorded on the object's AudioSource. The timers must count down per
 * frame and hold while paused. F2 hurts her only once debug is set, and InWater is checked against
 * Water-tagged colliders built in beach1.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    [Fact]
    public void EffectsEmitFromTheirSlotAndSoundsPlayOnTheObject()
    {
        Host.Start("blockislands");
        ParticleSystem stars = GameObject.Find("Part1").particleSystem, clouds = GameObject.Find("Part2").particleSystem;
        ParticleSystem smacks = GameObject.Find("Part3").particleSystem;
        int s = stars.emitted, c = clouds.emitted, k = smacks.emitted;
        M.Eff(new Vector3(1, 2, 3), "star1");
        M.Eff(Vector3.zero, "cloud1");
        // cloud1 and cloud2 both emit from Part2, so its count rises by 2.
        M.Eff(Vector3.zero, "cloud2");
        M.Eff(Vector3.zero, "smack1");
        Assert.Equal(s + 1, stars.emitted);
        Assert.Equal(new Vector3(1, 2, 3), stars.emittedAt[stars.emittedAt.Count - 1]);
        Assert.Equal(c + 2, clouds.emitted);
        Assert.Equal(k + 1, smacks.emitted);

        M.PlaySound(M.player, M.sfxget1);
        Assert.Contains(M.sfxget1, M.player.audio.played);
    }
}

public class TimerTests
{
    [Fact]
    public void ABlockingSayEndsWithItsTimerAndInfoTextClears()
    {
        Host.Start("blockislands");
        M.dtext = "Hi";
        M.dtimer = 3;
        M.block = 1;
        M.infotext = "Sign";
        M.infotimer = 2;
        M.kick = 2; M.exptimer = 2; M.bgtimer = 2; M.vasetimer = 2; M.block2 = 2;
        // After one frame dtimer 3 still blocks. Two more must run both timers out, clearing block
        // and infotext.
        Host.Frames(1);
        Assert.Equal(1, M.block);
        Assert.Equal("Sign", M.infotext);
        Host.Frames(2);
        Assert.Equal(0, M.block);
        Assert.Equal("", M.infotext);
        Assert.True(M.kick <= 0 && M.exptimer <= 0 && M.bgtimer <= 0 && M.vasetimer <= 0);
    }

    [Fact]
    public void NothingCountsWhilePaused()
    {
        Host.Start("blockislands");
        M.pause = 2;
        M.dtimer = 3;
        M.infotimer = 3;
        M.exptimer = 3;
        Host.Frames(5);
        Assert.Equal(3, M.dtimer);
        Assert.Equal(3, M.infotimer);
        Assert.Equal(3, M.exptimer);
    }
}

public class DebugKeyTests
{
    [Fact]
    public void DebugKeysPauseSwitchSaveLoadAndTest()
    {
        Host.Start("blockislands");
        M.debug = 1;
        Host.Tap("F1");
        Assert.Equal(2, M.pause);
        Host.Frames(1);
        Host.Tap("F1");
        Assert.Equal(0, M.pause);

        Host.Tap("Alpha2");
        Assert.True(M.focon == M.fatty);
        Host.Tap("Alpha1");
        Assert.True(M.focon == M.player);

        M.gotdash = 1;
        Host.Tap("F9");
        Assert.Equal(1, PlayerPrefs.GetInt("didsave"));
        M.gotdash = 0;
        Host.Tap("F10");
        Assert.Equal(1, M.gotdash);

        // Holding Q and W together for one frame must grant bash and glide.
        Input.Press("Q"); Input.Press("W");
        Host.Frames(1);
        Input.Release("Q"); Input.Release("W");
        Assert.True(M.gotbash == 1 && M.gotglide == 1);

        Host.Tap("F6");
        Assert.Equal("Hey no! This is my duty!", M.dtext);
        Host.Frames(200);
        Host.Tap("F5");
        Assert.True(M.PendingNames.length > 0);
    }

    [Fact]
    public void F2HurtsKitteyOnlyInDebug()
    {
        Host.Start("blockislands");
        Host.Tap("F2");
        Assert.Equal(2, M.hpis);
        M.debug = 1;
        Host.Tap("F2");
        Host.Frames(1);
        Assert.Equal(1, M.hpis);
    }
}

public class WaterTests
{
    [Fact]
    public void InWaterTellsPointsInsideWaterSpheresAndBoxes()
    {
        Host.Level("beach1", () =>
        {
            GameObject pool = Program.Make("pool", new Vector3(10, 0, 0), typeof(BoxCollider));
            pool.tag = "Water";
            pool.transform.localScale = new Vector3(4, 2, 4);
            GameObject bubble = Program.Make("bubble", new Vector3(-10, 5, 0), typeof(SphereCollider));
            bubble.tag = "Water";
            bubble.transform.localScale = new Vector3(6, 6, 6);
        });
        // Default collider sizes scale with the transform. The box spans x 8 to 12, y -1 to 1 and
        // z -2 to 2, so (11,0.5,-1) is inside and (13,0,0) is not. The sphere's radius is 3 around
        // y 5, so y 7.5 is inside and 8.5 is outside.
        Assert.Equal(1, M.InWater(new Vector3(11, 0.5f, -1)));
        Assert.Equal(1, M.InWater(new Vector3(-10, 7.5f, 0)));
        Assert.Equal(0, M.InWater(new Vector3(-10, 8.5f, 0)));
        Assert.Equal(0, M.InWater(new Vector3(13, 0, 0)));
    }
}
