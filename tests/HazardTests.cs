/*
 * Checks the hazards that threaten the player: CloseOuch spikes, Boundshurt triggers, Canonny
 * cannons, kicked BombyBall bombs, FallBall and SkullShooter shots. Objects come from Host.Level's
 * callback, and a second Host.Level starts a fresh game for each follow-up case. Two local helpers
 * wire up parts: one gives a cannon its barrel child and projectile template, the other gives a
 * bomb its model, its light and range 6. Host.Until bounds every expected effect to a number of
 * frames.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
    [Fact]
    public void CloseOuchHurtsKitteyAndFattyNearItButNotWhilePaused()
    {
        // Only spikes is near her start, half a unit away; far at (9,0,9) must not matter. Five
        // frames must be enough to cost one heart.
        Host.Level("lunar1", () => { Program.Make("spikes", new Vector3(0, 0.6f, 0.5f), typeof(CloseOuch)); Program.Make("far", new Vector3(9, 0, 9), typeof(CloseOuch)); });
        Assert.True(Host.Until(() => M.hpis == 1, 5));

        // A null callback gives a fresh game with no extra objects.
        Host.Level("lunar1", null);
        M.GoFatty();
        // Kittey is moved 20 units off so only Fatty is near the spikes made next.
        M.player.position = new Vector3(0, 0, -20);
        Host.Frames(20);
        // The spikes are made while paused. Three paused frames must leave hearts at 2, and the
        // heart must go within 5 frames of unpausing.
        M.pause = 2;
        Program.Make("spikes", M.fatty.position + new Vector3(0.5f, 0, 0), typeof(CloseOuch));
        Host.Frames(3);
        Assert.Equal(2, M.hpis);
        M.pause = 0;
        Assert.True(Host.Until(() => M.hpis == 1, 5));
    }

    [Fact]
    public void BoundshurtTakesAHeartOrAllOfThemWithInstakill()
    {
        // A trigger collider lets her stand inside the lava rather than on it.
        Host.Level("lunar1", () => Program.Make("lava", new Vector3(0, 0, 5), typeof(BoxCollider), typeof(Boundshurt)).collider.isTrigger = true);
        M.player.position = new Vector3(0, 0, 5);
        Assert.True(Host.Until(() => M.hpis == 1, 5));

        Host.Level("lunar1", () => { GameObject pit = Program.Make("pit", new Vector3(0, 0, 5), typeof(BoxCollider), typeof(Boundshurt)); pit.collider.isTrigger = true; pit.GetComponent<Boundshurt>().instakill = true; });
        M.player.position = new Vector3(0, 0, 5);
        // With instakill, hearts drop to 0 with ouchtimer above 500. Then the game must reach
        // title1 within 200 frames, and 60 frames later hearts are 2 and ouchtimer 0.
        Assert.True(Host.Until(() => M.hpis == 0 && M.ouchtimer > 500, 5));
        Assert.True(Host.Until(() => Application.loadedLevelName == "title1", 200));
        Host.Frames(60);
        Assert.Equal(2, M.hpis);
        Assert.Equal(0, M.ouchtimer);
    }

    static Canonny Cannon(Transform ball)
    {
        // The cannon sits at (0,1,12) with its barrel one unit above it, and it fires copies of
        // createme.
        GameObject c = Program.Make("canon", new Vector3(0, 1, 12), typeof(AudioSource));
        Canonny k = c.AddComponent<Canonny>();
        k.can = Foe.Child(c, "can", new Vector3(0, 1, 0));
        k.createme = ball;
        return k;
    }

    [Fact]
    public void CanonnyAimsAtKitteyAndShootsABongBallThatBouncesThenVanishes()
    {
        Host.Level("lunar1", () => Cannon(Foe.Ball("BongBall", typeof(BongyBall))));
        M.player.position = new Vector3(3, 0, 7);
        Transform can = GameObject.Find("can").transform;
        Assert.True(Host.Until(() => GameObject.Find("BongBall(Clone)") != null, 300));
        // This is the yaw from the barrel to her. The barrel must be within 10 degrees of it, and
        // DeltaAngle handles the wrap at 360.
        float toKittey = Quaternion.LookRotation(M.player.position - can.position).eulerAngles.y;
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(can.eulerAngles.y, toKittey)) < 10);
        BongyBall ball = GameObject.Find("BongBall(Clone)").GetComponent<BongyBall>();
        // After its second bounce the ball must still be rising, and it must be destroyed within
        // 300 more frames.
        Assert.True(Host.Until(() => ball.bouncetimes == 2, 100));
        Assert.True(ball.rigidbody.velocity.y > 0);
        Assert.True(Host.Until(() => ball == null, 300));
    }

    static BombyBall Bomb(GameObject bomb)
    {
        BombyBall bb = bomb.GetComponent<BombyBall>();
        bb.gobomb = false; bb.range = 6;
        // Both children sit at the bomb's origin. lighted's renderer is read as whether the fuse
        // is lit.
        bb.model = Foe.Child(bomb, "model", Vector3.zero, typeof(Animation));
        bb.lighted = Foe.Child(bomb, "lighted", Vector3.zero, typeof(Renderer));
        return bb;
    }

    [Fact]
    public void AKickLightsABombBallThatExplodesHurtingKitteyAndEnemiesNearIt()
    {
        Host.Level("lunar1", () =>
        {
            Bomb(Program.Make("BombBall", new Vector3(0, 0.5f, 3), typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource), typeof(BombyBall)));
            Foe.Walker<ENDino>("E_Dino1", new Vector3(20, 0, 30));
        });
        BombyBall b = GameObject.Find("BombBall").GetComponent<BombyBall>();
        // Sixty untouched frames must leave t2 at 0 and the light off.
        Host.Frames(60);
        Assert.Equal(0, b.t2);
        Assert.False(b.lighted.renderer.enabled);

        // Holding up walks her into the ball; the kick must light it and push it along +z.
        Input.Press("up");
        Assert.True(Host.Until(() => b.gobomb, 60));
        Input.Release("up");
        Host.Frames(1);
        Assert.True(b.lighted.renderer.enabled);
        Assert.True(b.rigidbody.velocity.z > 0);
        Assert.True(Host.Until(() => b.rigidbody.velocity.magnitude < 0.1f, 150));
        // Once the ball stops, she is placed 4 units behind it, inside range 6.
        M.player.position = b.transform.position + new Vector3(0, -0.5f, -4);
        Assert.True(Host.Until(() => M.exptimer > 0, 250));
        // The dino is moved within reach only once exptimer runs. It ends up sqrt(2²+0.5²+4²) =
        // 4.5 from exppos, inside range 6, and must be destroyed with the bomb.
        GameObject.Find("E_Dino1").transform.position = M.exppos + new Vector3(2, -0.5f, 4);
        Assert.Equal(6f, M.exprange);
        Assert.Equal(b.transform.position, M.exppos);
        Assert.True(Host.Until(() => M.hpis == 1, 3));
        Assert.Null(GameObject.Find("BombBall"));
        Assert.Null(GameObject.Find("E_Dino1"));

        // a ball just behind her right shoulder while she walks off left is not kicked
        Host.Level("lunar1", () => Bomb(Program.Make("BombBall", new Vector3(6, 0.5f, 6), typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource), typeof(BombyBall))));
        b = GameObject.Find("BombBall").GetComponent<BombyBall>();
        Host.Frames(20);
        // Yaw 270 faces -x and makes +z her right. The ball at +0.6 x and +1 z is therefore behind
        // her and to her right. Walking left must take her past x -1 without setting gobomb.
        M.mod.rotation = Quaternion.Euler(0, 270, 0);
        b.transform.position = M.player.position + new Vector3(0.6f, 0.5f, 1);
        Input.Press("left");
        Host.Frames(20);
        Input.Release("left");
        Assert.False(b.gobomb);
        Assert.True(M.player.position.x < -1);
    }

    [Fact]
    public void CanonnyShootsAnUnlitBombBallWithItsRangeAndTimer()
    {
        // The template's range is 6, but the cannon's bombrange 4 must be what the clone carries,
        // along with t2 5 and no light.
        Host.Level("lunar1", () => { Transform bomb = Foe.Ball("BombBall", typeof(BombyBall)); Bomb(bomb.gameObject); Cannon(bomb).bombrange = 4; });
        M.player.position = new Vector3(3, 0, 7);
        Assert.True(Host.Until(() => GameObject.Find("BombBall(Clone)") != null, 300));
        BombyBall b = GameObject.Find("BombBall(Clone)").GetComponent<BombyBall>();
        Assert.Equal(4f, b.range);
        Assert.Equal(5, b.t2);
        Assert.False(b.gobomb);
    }

    [Fact]
    public void FallBallShakesFallsBouncesFollowsKitteyAndVanishes()
    {
        Host.Level("lunar1", () =>
        {
            Transform f = Foe.Ball("FallBall", typeof(FallBall));
            // The ball is instantiated by hand at (0,4,8), so the settings apply to the clone the
            // test reads.
            FallBall fb = ((Transform) Object.Instantiate(f, new Vector3(0, 4, 8), Quaternion.identity)).GetComponent<FallBall>();
            fb.bounce = true; fb.followspeed = 0.05f; fb.desttimer = 300;
        });
        Transform ball = GameObject.Find("FallBall(Clone)").transform;
        Host.Frames(20);
        // With her 8 units away it must stay exactly put. Moving her to z 4 must start it moving
        // while it is still kinematic.
        Assert.Equal(new Vector3(0, 4, 8), ball.position);
        M.player.position = new Vector3(0, 0, 4);
        Host.Frames(10);
        Assert.NotEqual(new Vector3(0, 4, 8), ball.position);
        Assert.True(ball.rigidbody.isKinematic);
        // It must then drop, fall below y 0.6, bounce up faster than 4, and have moved toward her
        // to below z 7.5.
        Assert.True(Host.Until(() => !ball.rigidbody.isKinematic, 50));
        Assert.True(Host.Until(() => ball.position.y < 0.6f, 60));
        Assert.True(Host.Until(() => ball.rigidbody.velocity.y > 4, 20));
        Assert.True(ball.position.z < 7.5f);
        // It hides its renderer first and is destroyed within 60 frames after.
        Assert.True(Host.Until(() => !ball.renderer.enabled, 250));
        Assert.True(Host.Until(() => ball == null, 60));
    }

    [Fact]
    public void SkullShotsGrowFlyAtKitteyHurtHerAndVanish()
    {
        Host.Level("lunar1", () =>
        {
            GameObject shot = Scene.Prefab("Shoot");
            shot.layer = 2; shot.AddComponent<SphereCollider>(); shot.AddComponent<ShootForw>();
            GameObject skull = Program.Make("skull", new Vector3(0, 0, 12));
            skull.transform.rotation = Quaternion.Euler(-90, 180, 0); // a model imported on its back, facing Kittey
            SkullShooter s = skull.AddComponent<SkullShooter>();
            // Each shot must start below half scale, grow to exactly 1, and travel past z 2 to
            // cost her a heart. It must then be destroyed.
            s.starter = Foe.Child(skull, "starter", Vector3.zero); s.shootme = shot.transform; s.desttimer = 15;
        });
        Assert.True(Host.Until(() => GameObject.Find("Shoot(Clone)") != null, 50));
        Transform shot1 = GameObject.Find("Shoot(Clone)").transform;
        Host.Frames(3);
        Assert.True(shot1.localScale.x < 0.5f);
        Assert.True(Host.Until(() => shot1.localScale.x == 1, 80));
        Assert.True(Host.Until(() => M.hpis == 1, 100));
        Assert.True(shot1.position.z < 2);
        Assert.True(Host.Until(() => shot1 == null, 150));
    }
}
