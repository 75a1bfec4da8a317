/*
 * Checks how story keys, read with M.GetVal and written with M.SetVal, drive objects in
 * blockislands: a switch pressed by a butt bash, an object shown by its key, a place that sets a
 * key once Kittey passes it, the moon ring and the moon's story. Each test builds its objects
 * inside the Host.Level callback, and the tests expect them to be there again after Host.Load.
 * Several tests reload after setting a key, because the shown objects are expected to read their
 * keys only when the level loads.
 */
using UnityEngine;
using Xunit;

// Things that story values (keys) set or show: switches, hidden objects, places that set a key, the moon's ring and story.
public class KeyTests
{
    [Fact]
    public void SwitchPressedByABashBouncesKitteyAndStaysDownByItsSavekey()
    {
        Host.Level("blockislands", () =>
        {
            Switch1 sw = Program.Make("switchbase", new Vector3(0, 0, 0), typeof(Switch1)).GetComponent<Switch1>();
            sw.sw = Program.Make("button", new Vector3(0, 0.5f, 0), typeof(BoxCollider)).transform;
            sw.savekey = "bridge1"; sw.shake = true;
        });
        Transform button = GameObject.Find("button").transform;
        // The bash needs gotbash and the air: a jump, 15 frames of rising, then Fire2 to slam onto
        // the button.
        M.gotbash = 1;
        Host.Tap("Fire1");
        Host.Frames(15);
        Host.Tap("Fire2");
        // Polls for up to 40 frames, so the moment the bash lands need not be exact.
        for (int i = 0; i < 40 && M.GetVal("bridge1") != 1; i++) Host.Frames(1);
        Assert.Equal(1, M.GetVal("bridge1"));
        // The button sunk by 1 on z, shake 20 and an upward bounce are the expected effects. 60
        // frames later it must still be down.
        Assert.Equal(new Vector3(0, 0.5f, -1), button.position);
        Assert.Equal(20, M.shake);
        Assert.True(M.mot.movement.velocity.y > 0);
        Host.Frames(60);
        Assert.Equal(new Vector3(0, 0.5f, -1), button.position);

        // After a reload the button is expected to start pressed because bridge1 is set.
        Host.Load("blockislands");
        Assert.Equal(new Vector3(0, 0.5f, -1), GameObject.Find("button").transform.position);
    }

    [Fact]
    public void KeyedObjectIsShownOnlyWhenItsKeyWasSetBeforeTheLevelLoaded()
    {
        Host.Level("blockislands", () => Program.Make("bridge", Vector3.zero, typeof(Renderer), typeof(VisibleIfKey)).GetComponent<VisibleIfKey>().key = "bridge1");
        Assert.False(GameObject.Find("bridge").renderer.enabled);
        // Setting the key mid-level must not show the bridge; only a reload does.
        M.SetVal("bridge1", 1);
        Host.Frames(5);
        Assert.False(GameObject.Find("bridge").renderer.enabled);
        Host.Load("blockislands");
        Assert.True(GameObject.Find("bridge").renderer.enabled);
    }

    [Fact]
    public void PlacePastItsBoundSetsItsKeyOnce()
    {
        Host.Level("blockislands", () =>
        {
            PosSetKeyOn place = Program.Make("place", Vector3.zero, typeof(PosSetKeyOn)).GetComponent<PosSetKeyOn>();
            place.key = "pastbridge"; place.xmax = 10;
        });
        // x 5 is inside the xmax bound of 10, so pastbridge stays -1. At x 12 she is past the
        // bound.
        Host.KitteyTo(5, 0);
        Host.Frames(2);
        Assert.Equal(-1, M.GetVal("pastbridge"));
        Host.KitteyTo(12, 0);
        Host.Frames(2);
        Assert.Equal(1, M.GetVal("pastbridge"));
        // Resetting the key to 0 while Kittey is still past the bound shows that the key is set
        // once and not on every frame.
        M.SetVal("pastbridge", 0);
        Host.Frames(2);
        Assert.Equal(0, M.GetVal("pastbridge"));
    }

    [Fact]
    public void MoonRingComesDownOnlyAfterBothMoonChallenges()
    {
        Host.Level("blockislands", () => Program.Make("ring", new Vector3(5, 2, 5), typeof(RingAppear)));
        // Until both moon keys are set, the ring is expected 70 above its placed y, at 72 instead
        // of 2.
        Assert.Equal(new Vector3(5, 72, 5), GameObject.Find("ring").transform.position);
        M.SetVal("moonchallenge1", 1);
        Host.Load("blockislands");
        Host.Frames(100);
        Assert.Equal(new Vector3(5, 72, 5), GameObject.Find("ring").transform.position);

        M.SetVal("moonchallenge2", 1);
        Host.Load("blockislands");
        // 120 frames allow the ring to come down to within 0.5 of its placed spot.
        Host.Frames(120);
        Assert.True(Vector3.Distance(GameObject.Find("ring").transform.position, new Vector3(5, 2, 5)) < 0.5f);
    }

    [Fact]
    public void MoonTellsTheStoryPartOfWhereKitteyIs()
    {
        Host.Level("blockislands", () =>
        {
            MoonStory moon = Program.Make("moon", new Vector3(0, 30, 0), typeof(Animation), typeof(MoonStory)).GetComponent<MoonStory>();
            moon.fr1 = Program.Make("fr1", new Vector3(100, 10, 0)).transform;
            moon.fr2 = Program.Make("fr2", new Vector3(220, 10, 0)).transform;
            moon.fr3 = Program.Make("fr3", new Vector3(300, 10, 0)).transform;
        });
        Transform moon = GameObject.Find("moon").transform;
        // With Kittey near x 0, the moon is expected at fr1's x with y 4 and z 20, playing story1
        // at speed 0.2.
        Host.Frames(150);
        Assert.True(Vector3.Distance(moon.position, new Vector3(100, 4, 20)) < 2);
        Assert.Equal("story1", moon.animation.playing);
        Assert.Equal(0.2f, moon.animation["story1"].speed);

        // x 200 lies between fr1 at 100 and fr2 at 220. The moon is expected to stop first, then
        // to arrive at fr2's x with story2.
        Host.KitteyTo(200, 0);
        Host.Frames(5);
        Assert.Equal("stopped", moon.animation.playing);
        Host.Frames(150);
        Assert.True(Vector3.Distance(moon.position, new Vector3(220, 4, 20)) < 2);
        Assert.Equal("story2", moon.animation.playing);
    }
}
