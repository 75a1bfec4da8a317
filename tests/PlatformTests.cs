/*
 * Builds BackForth, PHBackForth and BFRotate objects into blockislands and steps frames to check
 * where they go. Reaches polls one frame at a time, so a test waits for an endpoint under a frame
 * limit without relying on an exact speed.
 */
using UnityEngine;
using Xunit;

// Platforms that go and come back, and swinging ones.
public class PlatformTests
{
    // Frames until the object is within 0.5 of the point (at most max); true when it got there.
    static bool Reaches(Transform t, Vector3 point, int max)
    {
        for (int i = 0; i < max; i++) { if (Vector3.Distance(t.position, point) <= 0.5f) return true; Host.Frames(1); }
        return false;
    }

    [Fact]
    public void PlatformGoesToItsOffsetAndComesBack()
    {
        // p2 is taken as an offset from the start (0,3,10), so the far end is (6,3,10); the test
        // then sees the platform reach far, start and far again.
        Host.Level("blockislands", () => Program.Make("platform", new Vector3(0, 3, 10), typeof(BackForth)).GetComponent<BackForth>().p2 = new Vector3(6, 0, 0));
        Transform platform = GameObject.Find("platform").transform;
        Assert.True(Reaches(platform, new Vector3(6, 3, 10), 300));
        Host.Frames(20);
        Assert.True(Reaches(platform, new Vector3(0, 3, 10), 300));
        Host.Frames(20);
        Assert.True(Reaches(platform, new Vector3(6, 3, 10), 300));
    }

    [Fact]
    public void PlatformBetweenTwoFixedPointsGoesToTheFirstOneFirst()
    {
        Host.Level("blockislands", () =>
        {
            BackForth bf = Program.Make("platform", new Vector3(0, 3, 10), typeof(BackForth)).GetComponent<BackForth>();
            // With both points absolute, the platform is already at x below 0 on the first check
            // and reaches p1 before p2.
            bf.p1objpos = false; bf.p2isoffset = false; bf.p1 = new Vector3(-5, 3, 10); bf.p2 = new Vector3(5, 3, 10);
        });
        Transform platform = GameObject.Find("platform").transform;
        Assert.True(platform.position.x < 0);
        Assert.True(Reaches(platform, new Vector3(-5, 3, 10), 300));
        Assert.True(Reaches(platform, new Vector3(5, 3, 10), 400));
    }

    [Fact]
    public void PhysicsPlatformWithAConditionWaitsForItsKey()
    {
        Host.Level("blockislands", () =>
        {
            foreach (string key in new[] { "", "lift1" })
            {
                // The free lift is built at x 0 and the keyed one at x 5 * 10 = 50; each has p2
                // set to rise 8, to y 11.
                GameObject go = Program.Make("lift" + key, new Vector3(key.Length * 10, 3, 10), typeof(BoxCollider), typeof(Rigidbody));
                go.rigidbody.isKinematic = true;
                PHBackForth ph = go.AddComponent<PHBackForth>();
                ph.p2 = new Vector3(0, 8, 0); ph.condition = key;
            }
        });
        Transform free = GameObject.Find("lift").transform, keyed = GameObject.Find("liftlift1").transform;
        Assert.True(Reaches(free, new Vector3(0, 11, 10), 300));
        // Until the value lift1 is set, the keyed lift keeps its exact build position through a
        // whole trip of the free one.
        Assert.Equal(new Vector3(50, 3, 10), keyed.position);
        Assert.True(Reaches(free, new Vector3(0, 3, 10), 300));
        Assert.Equal(new Vector3(50, 3, 10), keyed.position);

        M.SetVal("lift1", 1);
        Assert.True(Reaches(keyed, new Vector3(50, 11, 10), 350));
    }

    [Fact]
    public void SwingingPlatformSwingsToBothSidesOfItsStart()
    {
        Host.Level("blockislands", () => Program.Make("swing", new Vector3(0, 3, 10), typeof(BFRotate)).GetComponent<BFRotate>().deltarot = new Vector3(0, 0, 30));
        Transform swing = GameObject.Find("swing").transform;
        float max = 0, min = 0;
        for (int i = 0; i < 300; i++)
        {
            Host.Frames(1);
            // DeltaAngle turns eulerAngles' 0 to 360 into -180 to 180, so a tilt read as 340
            // counts as -20 toward min.
            float z = Mathf.DeltaAngle(0, swing.eulerAngles.z);
            if (z > max) max = z;
            if (z < min) min = z;
        }
        // A deltarot of 30 on z must swing past 20 degrees each way without going beyond 30.
        Assert.True(max > 20 && max <= 30, "max " + max);
        Assert.True(min < -20 && min >= -30, "min " + min);
    }
}
