/*
 * Keeps one persistent controller object alive across scene loads and, each frame, turns mouse or
 * touch input into shared static state that the rest of the game reads. Start copies
 * inspector-assigned sounds, materials and particle slots into static fields, picks a platform
 * string, and sends the "init" scene on to "title1". Update steps LoadGame while the loaded
 * counter is between 1 and 4, runs RunLVLs and the debug keys, and re-acquires scene objects
 * during the first tenth of a second after a level loads. It then measures an input angle and
 * distance from the focused object on an 800x450 virtual screen, updates the tap, double-tap,
 * trigger and swipe timers, and calls ProcessActions last; the "title1" scene returns before the
 * trigger and swipe handling.
 */
using System;

public partial class GameController : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        this.resolutions = UnityEngine.Screen.resolutions;

        // Only one object tagged "System" should survive; Object.Destroy takes effect at the end
        // of the frame, so the rest of Start still runs on this instance.
        if (UnityEngine.GameObject.FindGameObjectsWithTag("System").Length > 1)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }

        // Gives getset a two-element default when it is empty; a non-empty getset carried over
        // from earlier is kept.
        if (GameController.getset.length <= 0)
        {
            GameController.getset = new UnityScript.Lang.Array(new string[] {
                "lol",
                "1"});
        }

        // Keeps this object, and the references it hands out, through every later LoadLevel call.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        this.origres.x = UnityEngine.Screen.width;
        this.origres.y = UnityEngine.Screen.height;
        // Copies the inspector clips into static fields so other code can play them without a
        // reference to this instance.
        GameController.sfxjump = this.SoundJump;
        GameController.sfxouch1 = this.fxouch1;
        GameController.sfxouch2 = this.fxouch2;
        GameController.sfxwoosh = this.SoundWoosh;
        GameController.sfxbam1 = this.fxbam1;
        GameController.sfxbam2 = this.fxbam2;
        GameController.sfxbam3 = this.fxbam3;
        GameController.sfxboing1 = this.fxboing1;
        GameController.sfxboing2 = this.fxboing2;
        GameController.sfxbreak = this.fxbreak;
        GameController.sfxget1 = this.fxget1;
        GameController.sfxget2 = this.fxget2;
        GameController.sfxwibb1 = this.SoundWibble1;
        GameController.sfxshot1 = this.fxshot1;
        GameController.sfxshot2 = this.fxshot2;
        // musplay is static, so the first chosen track survives later Start calls; a new instance
        // does not reset the music.
        if (GameController.musplay == null)
        {
            GameController.musplay = this.Music1;
            GameController.goplay = this.Music1;
            UnityEngine.Debug.Log("Loaded Mus!");
        }

        GameController.matcloud1 = this.matcloud;
        GameController.matstar1 = this.matstar;
        GameController.matsmash1 = this.matsmash;
        GameController.psys1 = this.ParticleEffectSlot1;
        GameController.psys2 = this.ParticleEffectSlot2;
        GameController.psys3 = this.ParticleEffectSlot3;
        GameController.platform = "desktop";
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            GameController.platform = "mobile";
        }

        // Clears the current action state so nothing pending from a previous instance carries
        // over.
        GameController.act = null;
        GameController.actmod = null;
        GameController.placedat = null;
        GameController.self = this.transform;
        if (GameController.platform == "mobile")
        {
            UnityEngine.Application.targetFrameRate = 60;
        }

        if (GameController.platform != "mobile")
        {
            // The custom cursor's hotspot sits 2 pixels in from its top-left corner; mobile keeps
            // the system cursor.
            UnityEngine.Cursor.SetCursor(this.cursory, new UnityEngine.Vector2(2, 2), UnityEngine.CursorMode.Auto);
        }

        if (GameController.platform == "mobile" && UnityEngine.Input.mousePresent != true)
        {
            UnityEngine.Screen.showCursor = false;
        }

        // The "init" scene only bootstraps this object and moves straight on to the title scene.
        if (UnityEngine.Application.loadedLevelName == "init")
        {
            UnityEngine.Application.LoadLevel("title1");
        }

        // init is static, so this block runs once per session. On a single-core mobile device it
        // disables ContrastEnhance and sets res to 1, which the per-level code in Update then
        // follows.
        if (GameController.init == 0)
        {
            UnityEngine.Debug.Log("Init the game!");
            GameController.init = 1;
            if (UnityEngine.SystemInfo.processorCount <= 1 && GameController.platform == "mobile")
            {
                UnityEngine.Camera.main.transform.GetComponent<ContrastEnhance>().enabled = false;
                GameController.res = 1;
            }
        }
    }

    public virtual void Update()
    {
        // LoadGame is called on every frame while loaded is 1 to 4; a value of 5 or more is reset
        // to 0.
        if (GameController.loaded >= 1 && GameController.loaded < 5)
        {
            this.LoadGame();
        }

        if (GameController.loaded >= 5)
        {
            GameController.loaded = 0;
        }

        this.RunLVLs();
        if (GameController.debug == 1)
        {
            // F1 toggles pause between 0 and 2. DidAction stops the second test from undoing the
            // first in the same frame, and it is cleared only once F1 is released.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F1) && GameController.pause == 0)
            {
                GameController.pause = 2;
                this.DidAction = 1;
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F1) && GameController.pause == 2 && this.DidAction == 0)
            {
                GameController.pause = 0;
                this.DidAction = 1;
            }

            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.F1) != true)
            {
                this.DidAction = 0;
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha2) && GameController.focon != GameController.fatty)
            {
                GoFatty();
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha1) && GameController.focon != GameController.player)
            {
                GoPlayer();
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F9))
            {
                SaveGame();
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F10))
            {
                this.LoadGame();
            }
        }

        // Scrolls the credits 60 units per second and wraps them from -1395 back to 860.
        GameController.credpos -= 60 * UnityEngine.Time.deltaTime;
        if (!(GameController.credpos > -1395))
        {
            GameController.credpos = 860;
        }

        // For half a second after a level loads, input is reset and press counters are cleared, so
        // a press carried over from the previous scene does not register as a tap.
        if (!(UnityEngine.Time.timeSinceLevelLoad >= 0.5f))
        {
            UnityEngine.Input.ResetInputAxes();
            GameController.mdown = 0;
            GameController.mtap = 0;
        }

        // During the first 0.1 s of each level, scene references are looked up again, because the
        // objects they pointed to belong to the previous scene. The outro2 and outro3 levels keep
        // their credit scroll position.
        if (!(UnityEngine.Time.timeSinceLevelLoad >= 0.1f))
        {
            if (GameController.LevelName != "outro2" && GameController.LevelName != "outro3")
            {
                GameController.credpos = 860;
            }

            GameController.moonbattle = 0;
            GameController.waters = UnityEngine.GameObject.FindGameObjectsWithTag("Water");
            GameController.LevelName = UnityEngine.Application.loadedLevelName;
            GameController.maincam = UnityEngine.Camera.main;
            // kittymon is created only when no object of that name exists, then found by name
            // either way, so kmon ends up pointing to the scene object.
            if (UnityEngine.GameObject.Find("kittymon") == null)
            {
                GameController.kmon = ((UnityEngine.Transform) (UnityEngine.Object.Instantiate(this.kittymontrans)));
                GameController.kmon.name = "kittymon";
            }

            GameController.kmon = UnityEngine.GameObject.Find("kittymon").transform;
            // ContrastEnhance follows res: a value of 1 or less turns it off, 2 turns it on, and
            // higher values leave it as it is.
            if (UnityEngine.Camera.main.transform.GetComponent<ContrastEnhance>() != null)
            {
                if (!(GameController.res > 1) && UnityEngine.Camera.main.transform.GetComponent<ContrastEnhance>().enabled)
                {
                    UnityEngine.Camera.main.transform.GetComponent<ContrastEnhance>().enabled = false;
                }

                if (GameController.res == 2 && UnityEngine.Camera.main.transform.GetComponent<ContrastEnhance>().enabled != true)
                {
                    UnityEngine.Camera.main.transform.GetComponent<ContrastEnhance>().enabled = true;
                }
            }

            GameController.mmus1 = this.Music1;
            GameController.mmus2 = this.Music2;
            GameController.mmus3 = this.Music3;
            GameController.mmus4 = this.Music4;
            GameController.mmus5 = this.Music5;
            GameController.mmus6 = this.Music6;
            GameController.mmus7 = this.Music7;
            GameController.mmus8 = this.Music8;
            GameController.mmus9 = this.Music9;
            GameController.mmus10 = this.Music10;
            GameController.mmus11 = this.Music11;
            GameController.mmus12 = this.Music12;
            GameController.mnothing = this.nothing;
            // These lookups go by object name, so each level scene must contain Camera, HCam,
            // Player (with a kitttani child), Pointy, Fatty and Part1 to Part3. Focus goes back to
            // the player on every load.
            GameController.cam = UnityEngine.GameObject.Find("Camera").camera;
            GameController.hcam = UnityEngine.GameObject.Find("HCam").camera;
            GameController.self = this.transform;
            GameController.player = UnityEngine.GameObject.Find("Player").transform;
            GameController.mod = GameController.player.FindChild("kitttani");
            GameController.point = UnityEngine.GameObject.Find("Pointy").transform;
            GameController.mot = (CharacterMotor) GameController.player.GetComponent(typeof(CharacterMotor));
            GameController.focon = GameController.player;
            GameController.fatty = UnityEngine.GameObject.Find("Fatty").transform;
            GameController.fattyrig = (UnityEngine.Rigidbody) UnityEngine.GameObject.Find("Fatty").GetComponent(typeof(UnityEngine.Rigidbody));
            // Stores the player's gravity before any other code changes it, so it can be restored
            // later.
            GameController.gravwas = GameController.mot.movement.gravity;
            GameController.playercomp = GameController.player.GetComponent("Player");
            // The scene's Part1 to Part3 particle systems replace the slots assigned in Start.
            GameController.psys1 = UnityEngine.GameObject.Find("Part1").particleSystem;
            GameController.psys2 = UnityEngine.GameObject.Find("Part2").particleSystem;
            GameController.psys3 = UnityEngine.GameObject.Find("Part3").particleSystem;
        }

        // Maps screen pixels onto an 800x450 virtual screen and flips Y so it grows downward.
        // Example: on a 1600x900 screen the ratio is 2, so the mouse at (800, 300) becomes (400,
        // 150), and MouseYFlipped is 300.
        this.horizRatio = UnityEngine.Screen.width / 800f;
        this.vertRatio = UnityEngine.Screen.height / 450f;
        this.MouseX = UnityEngine.Input.mousePosition.x / this.horizRatio;
        this.MouseY = UnityEngine.Input.mousePosition.y / this.vertRatio;
        this.MouseYFlipped = 450f - this.MouseY;
        // ppos is the focused object's screen position, brought into the same virtual, flipped
        // space as the pointer so the two can be compared.
        this.ppos = GameController.maincam.WorldToScreenPoint(GameController.player.position);
        if (GameController.focon != GameController.player)
        {
            this.ppos = GameController.maincam.WorldToScreenPoint(GameController.focon.position);
        }

        this.ppos.x = this.ppos.x / this.horizRatio;
        this.ppos.y = this.ppos.y / this.vertRatio;
        this.ppos.y = 450f - this.ppos.y;
        // -1 means no press this frame; later code tests inputangle's sign instead of reading the
        // buttons again.
        GameController.inputangle = -1;
        this.touched = 0;

        // Each active touch overwrites the values below, so the last active touch in the array
        // wins. While ignoretouch is above 0, touch and mouse are both ignored.
        int index = 0;
        UnityEngine.Touch[] touches = UnityEngine.Input.touches;
        for (int count = touches.Length; index < count; index++)
        if (touches[index].phase != UnityEngine.TouchPhase.Canceled && touches[index].phase != UnityEngine.TouchPhase.Ended && !(GameController.ignoretouch > 0))
        {
            this.touched = 1;
            this.MouseX = touches[index].position.x / this.horizRatio;
            this.MouseY = touches[index].position.y / this.vertRatio;
            this.MouseYFlipped = 450f - this.MouseY;
            // The angle is Atan2 in degrees plus 180, which gives 0 to 360. A touch directly right
            // of ppos gives 180, one directly left gives 360, and one below it on screen (larger
            // flipped Y) gives 270.
            GameController.inputangle = UnityEngine.Mathf.Atan2(this.MouseYFlipped - this.ppos.y, this.MouseX - this.ppos.x) * 180 / UnityEngine.Mathf.PI + 180;
            // Distance is scaled by 0.01 and capped at 1: a touch 50 virtual units away gives 0.5,
            // and 100 units or more gives 1.
            GameController.mdist = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.ppos.x, this.ppos.y), new UnityEngine.Vector2(this.MouseX, this.MouseYFlipped));
            GameController.mdist *= 0.01f;
            if (GameController.mdist > 1)
            {
                GameController.mdist = 1;
            }

            GameController.jangle = GameController.inputangle;
            GameController.mousepos = touches[index].position;
            GameController.cris = GameController.maincam.transform.rotation;
            GameController.cpis = GameController.maincam.transform.position;
        }

        // The mouse is read only when no touch was found, and it uses the same angle and distance
        // formulas.
        if (this.touched == 0 && UnityEngine.Input.GetMouseButton(0) && !(GameController.ignoretouch > 0))
        {
            GameController.inputangle = UnityEngine.Mathf.Atan2(this.MouseYFlipped - this.ppos.y, this.MouseX - this.ppos.x) * 180 / UnityEngine.Mathf.PI + 180;
            GameController.mdist = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.ppos.x, this.ppos.y), new UnityEngine.Vector2(this.MouseX, this.MouseYFlipped));
            GameController.mdist *= 0.01f;
            if (GameController.mdist > 1)
            {
                GameController.mdist = 1;
            }

            GameController.jangle = GameController.inputangle;
            GameController.mousepos = UnityEngine.Input.mousePosition;
            GameController.cris = GameController.maincam.transform.rotation;
            GameController.cpis = GameController.maincam.transform.position;
        }

        // Timers decay at 5 per second. mtap is decremented by both of the next two blocks, so it
        // falls at 10 per second before being clamped at 0.
        if (!(GameController.dtaptimer <= 0))
        {
            GameController.dtaptimer -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.dtap <= 0))
        {
            GameController.dtap -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.mtap <= 0))
        {
            GameController.mtap -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.mtap <= 0))
        {
            GameController.mtap -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.mtap >= 0))
        {
            GameController.mtap = 0;
        }

        // Runs on the frame after a release, before mdown is cleared below, while mdown still
        // holds the press length. A press counts as a tap if mdown stayed under 3: about 0.3 s on
        // mobile (10/s) or 0.24 s on desktop (12.5/s). A tap while dtaptimer is still running
        // becomes a double tap. Otherwise the tap arms a window of 3, or 3.5 on mobile, which
        // lasts 0.6 or 0.7 s at 5 per second.
        if (!(GameController.mdown <= 0) && !(GameController.mdown >= 3) && !(GameController.inputangle >= 0))
        {
            GameController.mtap = 6.5f;
            if (GameController.focon != GameController.fatty)
            {
                GameController.slowdown = 0.3f;
            }

            if (!(GameController.dtaptimer <= 0))
            {
                GameController.dtap = 6;
                UnityEngine.Debug.Log("dtapped!");
            }

            if (!(GameController.dtap > 0))
            {
                GameController.dtaptimer = 3;
            }

            if (!(GameController.dtap > 0) && GameController.platform == "mobile")
            {
                GameController.dtaptimer = 3.5f;
            }
        }

        if (!(GameController.inputangle < 0) && GameController.platform == "mobile")
        {
            GameController.mdown += 10 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.inputangle < 0) && GameController.platform == "desktop")
        {
            GameController.mdown += 12.5f * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.inputangle >= 0))
        {
            GameController.mdown = 0;
        }

        // mdown2 grows at 10 per second on every platform while input is held, and resets on
        // release.
        if (!(GameController.inputangle < 0))
        {
            GameController.mdown2 += 10 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.inputangle >= 0))
        {
            GameController.mdown2 = 0;
        }

        // A short hold slows the game to 0.3 unless Fatty has focus.
        if (!(GameController.mdown >= 3) && !(GameController.mdown <= 0) && GameController.focon != GameController.fatty)
        {
            GameController.slowdown = 0.3f;
        }

        // ignoretouch decays only while nothing is pressed and mdown is 0, so suppression lasts
        // until the current press ends.
        if (!(GameController.ignoretouch <= 0) && !(GameController.inputangle >= 0) && !(GameController.mdown > 0))
        {
            GameController.ignoretouch -= 10 * UnityEngine.Time.deltaTime;
        }

        // The title scene has no triggers or swipes, and it also skips ProcessActions.
        if (GameController.LevelName == "title1")
        {
            return;
        }

        if (GameController.showtrigger > 0 && GameController.block2 <= 0 && GameController.block <= 0 && GameController.mov == 0 && GameController.pause <= 1)
        {
            // The trigger button is the top-right corner of the virtual screen (x above 660,
            // flipped y below 130). Presses there are consumed here: mdown, the double-tap state
            // and inputangle are cleared so the press is not treated as a movement tap.
            if (!(this.MouseX <= 660) && !(this.MouseYFlipped >= 130))
            {
                // A release after holding for under 0.6 s (trigtap below 3 at 5 per second) sets
                // trigtapped to 7.
                if (!(GameController.inputangle >= 0) && !(GameController.trigtap >= 3) && !(GameController.trigtap <= 0))
                {
                    GameController.trigtapped = 7;
                    UnityEngine.Debug.Log("TriggerTapped! " + GameController.trigger);
                }

                if (!(GameController.inputangle < 0))
                {
                    GameController.trigtap += 5 * UnityEngine.Time.deltaTime;
                }

                if (this.MouseX < 660 || !(this.MouseYFlipped <= 130))
                {
                    if (!(GameController.inputangle < 0))
                    {
                        GameController.trigtap = 0;
                    }
                }

                if (!(GameController.inputangle >= 0))
                {
                    GameController.trigtap = 0;
                }

                GameController.mdown = 0;
                GameController.dtap = 0;
                GameController.dtaptimer = 0;
                GameController.inputangle = -1;
            }

            // && binds tighter than ||, so this fires when trigtapped has decayed below 6 (about
            // 0.2 s after the tap) or when Fire2 or Fire3 is pressed. The nested test then needs
            // no block, no pending names and a real trigger name before RunTrigger runs and the
            // trigger is cleared.
            if (!(GameController.trigtapped <= 0) && GameController.trigtapped < 6 || (UnityEngine.Input.GetButtonDown("Fire2") || UnityEngine.Input.GetButtonDown("Fire3")))
            if (GameController.block <= 2 && GameController.block <= 0 && GameController.PendingNames.length <= 0 && GameController.trigger.Length > 1 && GameController.trigger != "nothing")
            {
                UnityEngine.Input.ResetInputAxes();
                GameController.trigtapped = 0;
                RunTrigger(GameController.trigger);
                GameController.trigger = string.Empty;
            }
        }

        if (GameController.showtrigger > 0)
        {
            // The int cast drops the fraction. With showtrigger at 10 and a frame of 0.016 s, 10 -
            // 0.48 = 9.52 becomes 9, so it drops by at least 1 each frame.
            GameController.showtrigger = (int) (GameController.showtrigger - 30 * UnityEngine.Time.deltaTime);
        }

        if (!(GameController.trigtapped <= 0))
        {
            GameController.trigtapped -= 5 * UnityEngine.Time.deltaTime;
        }

        // swipe moves toward zero at 5 per second from either sign and snaps to 0 once it is
        // between -0.8 and 0.8. A swipe of 2.4 lasts about 0.32 s.
        if (!(GameController.swipe <= 0))
        {
            GameController.swipe -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.swipe >= 0))
        {
            GameController.swipe += 5 * UnityEngine.Time.deltaTime;
        }

        if (!(GameController.swipe <= -0.8f) && !(GameController.swipe > 0.8f))
        {
            GameController.swipe = 0;
        }

        // Checked on release after a hold of 0.1 to 0.5 s (swtimer above 0.5 and up to 2.5 at 5
        // per second). Moving more than 95 virtual units down the screen sets swipe to 2.4, and
        // moving up sets it to -2.4.
        if (!(GameController.mdown > 0) && !(GameController.swtimer <= 0.5f) && !(GameController.swtimer > 2.5f))
        {
            UnityEngine.Debug.Log(("swipe " + GameController.SwipeStartY + "  ") + this.MouseYFlipped);
            if (!(GameController.SwipeStartY - this.MouseYFlipped >= -95))
            {
                GameController.swipe = 2.4f;
                UnityEngine.Debug.Log("swipe down");
            }

            if (!(GameController.SwipeStartY - this.MouseYFlipped <= 95))
            {
                GameController.swipe = -2.4f;
                UnityEngine.Debug.Log("swipe up");
            }
        }

        if (!(GameController.mdown > 0))
        {
            GameController.swtimer = 0;
        }

        if (!(GameController.mdown <= 0))
        {
            // The swipe's start point is recorded on the first held frame, while swtimer is still
            // 0.
            if (!(GameController.swtimer > 0))
            {
                GameController.SwipeStartX = this.MouseX;
                GameController.SwipeStartY = this.MouseYFlipped;
            }

            GameController.swtimer += 5 * UnityEngine.Time.deltaTime;
        }

        // Runs last, so ProcessActions sees this frame's finished tap, trigger and swipe state.
        this.ProcessActions();
    }
}
