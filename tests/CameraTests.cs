// MyCam (with CamChange zones and the cutscene camera), AspectCamera, HCamy and FaceCam in blockislands as the example builds it.
using UnityEngine;
using Xunit;

public class MyCamTests
{
    static Transform Cam { get { return Camera.main.transform; } }

    /// <summary>
    /// Passes when the points lie closer than within (0.3 by default) and puts both points in the
    /// failure message.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.3f)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// Compares the camera's forward axis with the unit direction to the target, within 0.05.
    /// </summary>
    static void LooksAt(Vector3 target) { Near((target - Cam.position).normalized, Cam.forward, 0.05f); }

    [Fact]
    public void TheCameraFollowsTheFocusAtTheLevelsAnglesAndDistance()
    {
        Kit.Start();
        // After Kit.Start the camera sits at (0, 15, -27.71), and later checks expect that offset
        // from the new focus. The body at (10, 0, 5) gives (10, 15, -22.71); after GoFatty, the
        // fatty at (-10, 0.5, 0) gives (-10, 15.5, -27.71).
        Near(new Vector3(0, 15, -27.71f), Cam.position);
        LooksAt(Kit.Body.position);
        Kit.Body.position = new Vector3(10, 0, 5);
        Host.Frames(150);
        Near(new Vector3(10, 15, -22.71f), Cam.position);
        LooksAt(Kit.Body.position);
        M.GoFatty();
        M.fatty.position = new Vector3(-10, 0.5f, 0);
        Host.Frames(150);
        Near(new Vector3(-10, 15.5f, -27.71f), Cam.position);
    }

    /// <summary>
    /// Modes 1 and 2 place the camera at campos and mode 4 at camhere. Mode 2 also takes camrot as
    /// its rotation and mode 4 takes camhere's facing, while the others look at the body. Moving
    /// the body to the origin, outside the box spanning x 7 to 13, returns cammode to 0.
    /// </summary>
    [Theory]
    [InlineData(1, 10, 5, -10)]
    [InlineData(2, 10, 5, -10)]
    [InlineData(3, 5, 7.66f, 0)]
    [InlineData(4, 20, 8, -5)]
    public void ACamChangeZoneSetsItsModeWhileTheFocusIsInside(int mode, float x, float y, float z)
    {
        Kit.Start();
        GameObject zone = Program.Make("zone", new Vector3(10, 1, 0), typeof(BoxCollider), typeof(CamChange));
        zone.GetComponent<BoxCollider>().isTrigger = true;
        zone.GetComponent<BoxCollider>().size = new Vector3(6, 6, 6);
        CamChange c = zone.GetComponent<CamChange>();
        c.cammode = mode; c.campos = new Vector3(10, 5, -10); c.camrot = new Vector3(20, 30, 0);
        c.camxrot = 60; c.camyrot = 90; c.camdist = -10;
        c.camhere = Program.Make("here", new Vector3(20, 8, -5)).transform;
        c.camhere.eulerAngles = new Vector3(10, 320, 0);
        Kit.Body.position = new Vector3(10, 0, 0);
        Host.Frames(150);
        Assert.Equal(mode, M.cammode);
        Near(new Vector3(x, y, z), Cam.position);
        if (mode == 2) Near(new Vector3(20, 30, 0), Cam.eulerAngles, 1);
        else if (mode == 4) Near(c.camhere.forward, Cam.forward, 0.05f);
        else LooksAt(Kit.Body.position);
        Kit.Body.position = Vector3.zero;
        Host.Frames(10);
        Assert.Equal(0, M.cammode);
    }

    [Fact]
    public void AnInstantZoneSnapsTheCameraThereLookingBetweenTheFocusAndItsOtherFocus()
    {
        Kit.Start();
        GameObject zone = Program.Make("zone", new Vector3(0, 1, 0), typeof(BoxCollider), typeof(CamChange));
        zone.GetComponent<BoxCollider>().isTrigger = true;
        zone.GetComponent<BoxCollider>().size = new Vector3(6, 6, 6);
        CamChange c = zone.GetComponent<CamChange>();
        c.campos = new Vector3(3, 4, -5);
        c.doinsta = 1;
        c.alsofoc = Program.Make("friend", new Vector3(6, 2, 4)).transform;
        Host.Frames(2);
        Near(c.campos, Cam.position, 0.01f);
        // (3, 1, 2) is the midpoint of the body at the origin and the other focus at (6, 2, 4).
        LooksAt(new Vector3(3, 1, 2));
    }

    [Fact]
    public void TheCutsceneCameraGoesToItsPlaceLooksAndMovesThenFollowingResumes()
    {
        Kit.Start();
        M.cutcam = 1;
        M.cutpos = new Vector3(5, 5, 5);
        M.cutlookat = new Vector3(0, 1, 0);
        Host.Frames(100);
        Near(M.cutpos, Cam.position);
        LooksAt(M.cutlookat);
        M.cutpos = Vector3.zero;
        M.cutlookat = Vector3.zero;
        M.cutmove = new Vector3(0, 0, 1);
        Vector3 was = Cam.position, ahead = Cam.forward;
        Host.Frames(10);
        // cutmove is in the camera's own axes, so (0, 0, 1) for 10 frames carries the camera 2
        // units along its forward.
        Near(was + ahead * 2, Cam.position, 0.05f);
        M.cutcam = 0;
        Host.Frames(150);
        Near(new Vector3(0, 15, -27.71f), Cam.position);
    }

    [Fact]
    public void ShakeJittersTheViewThenGivesItBack()
    {
        Kit.Start();
        M.shake = 10;
        Host.Frames(5);
        // Five frames into the shake the view narrows to about half of 60. Fifteen frames later
        // shake has run down to 0 and the field of view is back to 60.
        Assert.InRange(M.cam.fieldOfView, 29.2f, 30.8f);
        Host.Frames(15);
        Assert.Equal(0, M.shake);
        Assert.Equal(60, M.cam.fieldOfView);
    }

    [Fact]
    public void TheCameraStaysWithinItsBounds()
    {
        Kit.Start();
        MyCam mc = M.cam.GetComponent<MyCam>();
        mc.max_x = 5; mc.min_z = -20; mc.max_y = 12;
        Kit.Body.position = new Vector3(20, 0, 0);
        Host.Frames(150);
        // Following the body at (20, 0, 0) would give (20, 15, -27.71), and max_x, max_y and min_z
        // clamp that to (5, 12, -20).
        Near(new Vector3(5, 12, -20), Cam.position);
    }
}

public class ViewHelperTests
{
    [Fact]
    public void AspectCameraLetterboxesAndPillarboxesTo16By9()
    {
        Kit.Start();
        Camera cam = M.cam;
        cam.gameObject.AddComponent<AspectCamera>();
        // The finally block puts back 800 by 450 even when an assertion fails.
        try
        {
            Screen.SetResolution(800, 600, false);
            Host.Frames(1);
            // 800 by 600 is 4:3, and a 16:9 view 800 wide needs 450 rows. So the height is 450/600
            // = 0.75 and the bars take (1 - 0.75)/2 = 0.125 above and below.
            Assert.Equal(0, cam.rect.x); Assert.Equal(0.125f, cam.rect.y, 4);
            Assert.Equal(1, cam.rect.width); Assert.Equal(0.75f, cam.rect.height, 4);
            Screen.SetResolution(1200, 450, false);
            Host.Frames(1);
            // 1200 by 450 is wider: 450 rows need 800 columns, so the width is 800/1200 = 2/3 and
            // x = (1 - 2/3)/2 = 1/6.
            Assert.Equal(1 / 6f, cam.rect.x, 4); Assert.Equal(0, cam.rect.y);
            Assert.Equal(2 / 3f, cam.rect.width, 4); Assert.Equal(1, cam.rect.height);
            Screen.SetResolution(800, 450, false);
            Host.Frames(1);
            Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
        }
        finally { Screen.SetResolution(800, 450, false); }
    }

    [Fact]
    public void HCamyKeepsTheHelperCameraOnTheMainOneExceptDuringATap()
    {
        Kit.Start();
        Transform h = M.hcam.transform;
        // MyCam is turned off so only the test moves the main camera, and while mtap is set the
        // helper keeps its last pose.
        M.cam.GetComponent<MyCam>().enabled = false;
        M.cam.transform.position = new Vector3(1, 2, 3);
        M.cam.transform.eulerAngles = new Vector3(10, 20, 0);
        Host.Frames(1);
        Assert.Equal(M.cam.transform.position, h.position);
        Assert.Equal(M.cam.transform.rotation, h.rotation);
        M.mtap = 3;
        M.cam.transform.position = new Vector3(4, 5, 6);
        Host.Frames(1);
        Assert.Equal(new Vector3(1, 2, 3), h.position);
    }

    [Fact]
    public void FaceCamTurnsItsFaceToTheCamera()
    {
        Kit.Start();
        Transform sign = Program.Make("sign", new Vector3(5, 2, 5), typeof(FaceCam)).transform;
        Host.Frames(1);
        // The sign's up axis, not its forward, points at the camera, and it still does after the
        // camera follows the body to (-20, 0, 0).
        Assert.Equal((Camera.main.transform.position - sign.position).normalized, sign.up);
        Kit.Body.position = new Vector3(-20, 0, 0);
        Host.Frames(100);
        Assert.Equal((Camera.main.transform.position - sign.position).normalized, sign.up);
    }
}
