using System;

public partial class GameController : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        this.resolutions = UnityEngine.Screen.resolutions;

        UnityEngine.GameObject[] systemObjects;
        systemObjects = null;
        systemObjects = UnityEngine.GameObject.FindGameObjectsWithTag("System");
        if (((System.Array) (systemObjects)).Length > 1)
        {
            UnityEngine.Object.Destroy(((UnityEngine.Component) (this)).gameObject);
        }

        if (GameController.getset.length <= 0)
        {
            GameController.getset = new UnityScript.Lang.Array((System.Object[]) (new string[] {
                "lol",
                "1"}));
        }

        UnityEngine.Object.DontDestroyOnLoad(((UnityEngine.Component) (this)).gameObject);
        this.origres.x = UnityEngine.Screen.width;
        this.origres.y = UnityEngine.Screen.height;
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

        GameController.act = null;
        GameController.actmod = null;
        GameController.placedat = null;
        GameController.self = ((UnityEngine.Component) (this)).transform;
        if (GameController.platform == "mobile")
        {
            UnityEngine.Application.targetFrameRate = 60;
        }

        if (GameController.platform != "mobile")
        {
            UnityEngine.Cursor.SetCursor(this.cursory, new UnityEngine.Vector2((float) (2), (float) (2)), UnityEngine.CursorMode.Auto);
        }

        if (GameController.platform == "mobile" && UnityEngine.Input.mousePresent != true)
        {
            UnityEngine.Screen.showCursor = false;
        }

        if (UnityEngine.Application.loadedLevelName == "init")
        {
            UnityEngine.Application.LoadLevel("title1");
        }

        if (GameController.init == 0)
        {
            UnityEngine.Debug.Log("Init the game!");
            GameController.init = 1;
            if ((int) UnityEngine.SystemInfo.processorCount <= 1 && GameController.platform == "mobile")
            {
                ((UnityEngine.Behaviour) ((ContrastEnhance) ((UnityEngine.Component) (((UnityEngine.Component) ((UnityEngine.Camera.main))).transform)).GetComponent(typeof(ContrastEnhance)))).enabled = false;
                GameController.res = 1;
            }
        }
    }

    public virtual void Update()
    {
        bool enabledFlag;
        enabledFlag = true;
        GameController controller;
        controller = this;
        if ((int) GameController.loaded >= 1 && (int) GameController.loaded < 5)
        {
            this.LoadGame();
        }

        if ((int) GameController.loaded >= 5)
        {
            GameController.loaded = 0;
        }

        this.RunLVLs();
        if ((int) GameController.debug == 1)
        {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F1) && (int) GameController.pause == 0)
            {
                GameController.pause = 2;
                this.DidAction = 1;
            }

            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F1) && (int) GameController.pause == 2 && (int) this.DidAction == 0)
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

        GameController.credpos -= 60 * UnityEngine.Time.deltaTime;
        if (!((float) GameController.credpos > -1395))
        {
            GameController.credpos = 860;
        }

        if (!(UnityEngine.Time.timeSinceLevelLoad >= 0.5f))
        {
            UnityEngine.Input.ResetInputAxes();
            GameController.mdown = 0;
            GameController.mtap = 0;
        }

        if (!(UnityEngine.Time.timeSinceLevelLoad >= 0.1f))
        {
            if ((string) GameController.LevelName != "outro2" && (string) GameController.LevelName != "outro3")
            {
                GameController.credpos = 860;
            }

            GameController.moonbattle = 0;
            GameController.GameObjects = UnityEngine.GameObject.FindGameObjectsWithTag("Water");
            GameController.LevelName = UnityEngine.Application.loadedLevelName;
            GameController.maincam = UnityEngine.Camera.main;
            if (UnityEngine.GameObject.Find("kittymon") == null)
            {
                GameController.kmon = ((UnityEngine.Transform) (UnityEngine.Object.Instantiate(this.kittymontrans)));
                ((UnityEngine.Object) (GameController.kmon)).name = "kittymon";
            }

            GameController.kmon = UnityEngine.GameObject.Find("kittymon").transform;
            if ((ContrastEnhance) ((UnityEngine.Component) (((UnityEngine.Component) ((UnityEngine.Camera.main))).transform)).GetComponent(typeof(ContrastEnhance)) != null)
            {
                if (!((float) GameController.res > 1) && ((UnityEngine.Behaviour) ((ContrastEnhance) ((UnityEngine.Component) (((UnityEngine.Component) ((UnityEngine.Camera.main))).transform)).GetComponent(typeof(ContrastEnhance)))).enabled == enabledFlag)
                {
                    ((UnityEngine.Behaviour) ((ContrastEnhance) ((UnityEngine.Component) (((UnityEngine.Component) ((UnityEngine.Camera.main))).transform)).GetComponent(typeof(ContrastEnhance)))).enabled = false;
                }

                if ((float) GameController.res == 2 && ((UnityEngine.Behaviour) ((ContrastEnhance) ((UnityEngine.Component) (((UnityEngine.Component) ((UnityEngine.Camera.main))).transform)).GetComponent(typeof(ContrastEnhance)))).enabled != true)
                {
                    ((UnityEngine.Behaviour) ((ContrastEnhance) ((UnityEngine.Component) (((UnityEngine.Component) ((UnityEngine.Camera.main))).transform)).GetComponent(typeof(ContrastEnhance)))).enabled = true;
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
            GameController.cam = UnityEngine.GameObject.Find("Camera").camera;
            GameController.hcam = UnityEngine.GameObject.Find("HCam").camera;
            GameController.self = ((UnityEngine.Component) (this)).transform;
            GameController.player = UnityEngine.GameObject.Find("Player").transform;
            GameController.mod = ((UnityEngine.Component) ((GameController.player).FindChild("kitttani"))).transform;
            GameController.point = UnityEngine.GameObject.Find("Pointy").transform;
            GameController.mot = (CharacterMotor) ((UnityEngine.Component) (GameController.player)).GetComponent(typeof(CharacterMotor));
            GameController.focon = ((UnityEngine.Component) (GameController.player)).transform;
            GameController.fatty = UnityEngine.GameObject.Find("Fatty").transform;
            GameController.fattyrig = (UnityEngine.Rigidbody) UnityEngine.GameObject.Find("Fatty").GetComponent(typeof(UnityEngine.Rigidbody));
            GameController.gravwas = GameController.mot.movement.gravity;
            GameController.ParticleComponent = ((UnityEngine.Component) (GameController.player)).GetComponent("Player");
            GameController.psys1 = UnityEngine.GameObject.Find("Part1").particleSystem;
            GameController.psys2 = UnityEngine.GameObject.Find("Part2").particleSystem;
            GameController.psys3 = UnityEngine.GameObject.Find("Part3").particleSystem;
        }

        this.horizRatio = UnityEngine.Screen.width / 800f;
        this.vertRatio = UnityEngine.Screen.height / 450f;
        this.MouseX = UnityEngine.Input.mousePosition.x / this.horizRatio;
        this.MouseY = UnityEngine.Input.mousePosition.y / this.vertRatio;
        this.MouseYFlipped = 450f - this.MouseY;
        this.ppos = (UnityEngine.Vector2) (GameController.maincam.WorldToScreenPoint(GameController.player.position));
        if (GameController.focon != ((UnityEngine.Component) (GameController.player)).transform)
        {
            this.ppos = (UnityEngine.Vector2) (GameController.maincam.WorldToScreenPoint(GameController.focon.position));
        }

        this.ppos.x = this.ppos.x / this.horizRatio;
        this.ppos.y = this.ppos.y / this.vertRatio;
        this.ppos.y = 450f - this.ppos.y;
        GameController.inputangle = -1;
        this.touched = 0;

        int index = 0;
        UnityEngine.Touch[] touches = UnityEngine.Input.touches;
        for (int count = ((System.Array) (touches)).Length; index < count; index++)
        if (touches[index].phase != UnityEngine.TouchPhase.Canceled && touches[index].phase != UnityEngine.TouchPhase.Ended && !((float) GameController.ignoretouch > 0))
        {
            this.touched = 1;
            this.MouseX = touches[index].position.x / this.horizRatio;
            this.MouseY = touches[index].position.y / this.vertRatio;
            this.MouseYFlipped = 450f - this.MouseY;
            GameController.inputangle = UnityEngine.Mathf.Atan2((float) (this.MouseYFlipped - this.ppos.y), (float) (this.MouseX - this.ppos.x)) * 180 / 3.1415927f + 180;
            GameController.mdist = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.ppos.x, this.ppos.y), new UnityEngine.Vector2(this.MouseX, this.MouseYFlipped));
            GameController.mdist *= 0.01f;
            if ((float) GameController.mdist > 1)
            {
                GameController.mdist = 1;
            }

            GameController.jangle = GameController.inputangle;
            GameController.mousepos = touches[index].position;
            GameController.cris = ((UnityEngine.Component) (GameController.maincam)).transform.rotation;
            GameController.cpis = ((UnityEngine.Component) (GameController.maincam)).transform.position;
        }

        if (this.touched == 0 && UnityEngine.Input.GetMouseButton(0) && !((float) GameController.ignoretouch > 0))
        {
            GameController.inputangle = UnityEngine.Mathf.Atan2((float) (this.MouseYFlipped - this.ppos.y), (float) (this.MouseX - this.ppos.x)) * 180 / 3.1415927f + 180;
            GameController.mdist = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.ppos.x, this.ppos.y), new UnityEngine.Vector2(this.MouseX, this.MouseYFlipped));
            GameController.mdist *= 0.01f;
            if ((float) GameController.mdist > 1)
            {
                GameController.mdist = 1;
            }

            GameController.jangle = GameController.inputangle;
            GameController.mousepos = ((UnityEngine.Vector2) UnityEngine.Input.mousePosition);
            GameController.cris = ((UnityEngine.Component) (GameController.maincam)).transform.rotation;
            GameController.cpis = ((UnityEngine.Component) (GameController.maincam)).transform.position;
        }

        if (!((float) GameController.dtaptimer <= 0))
        {
            GameController.dtaptimer -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.dtap <= 0))
        {
            GameController.dtap -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.mtap <= 0))
        {
            GameController.mtap -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.mtap <= 0))
        {
            GameController.mtap -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.mtap >= 0))
        {
            GameController.mtap = 0;
        }

        if (!((float) GameController.mdown <= 0) && !((float) GameController.mdown >= 3) && !((float) GameController.inputangle >= 0))
        {
            GameController.mtap = 6.5f;
            if (GameController.focon != GameController.fatty)
            {
                GameController.slowdown = 0.3f;
            }

            if (!((float) GameController.dtaptimer <= 0))
            {
                GameController.dtap = 6;
                UnityEngine.Debug.Log("dtapped!");
            }

            if (!((float) GameController.dtap > 0))
            {
                GameController.dtaptimer = 3;
            }

            if (!((float) GameController.dtap > 0) && GameController.platform == "mobile")
            {
                GameController.dtaptimer = 3.5f;
            }
        }

        if (!((float) GameController.inputangle < 0) && GameController.platform == "mobile")
        {
            GameController.mdown += 10 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.inputangle < 0) && GameController.platform == "desktop")
        {
            GameController.mdown += 12.5f * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.inputangle >= 0))
        {
            GameController.mdown = 0;
        }

        if (!((float) GameController.inputangle < 0))
        {
            GameController.mdown2 += 10 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.inputangle >= 0))
        {
            GameController.mdown2 = 0;
        }

        if (!((float) GameController.mdown >= 3) && !((float) GameController.mdown <= 0) && GameController.focon != GameController.fatty)
        {
            GameController.slowdown = 0.3f;
        }

        if (!((float) GameController.ignoretouch <= 0) && !((float) GameController.inputangle >= 0) && !((float) GameController.mdown > 0))
        {
            GameController.ignoretouch -= 10 * UnityEngine.Time.deltaTime;
        }

        if ((string) GameController.LevelName == "title1")
        {
            return;
        }

        if ((float) GameController.showtrigger > 0 && (float) GameController.block2 <= 0 && (float) GameController.block <= 0 && (float) GameController.mov == 0 && (float) GameController.pause <= 1)
        {
            if (!((float) this.MouseX <= 660) && !((float) this.MouseYFlipped >= 130))
            {
                if (!((float) GameController.inputangle >= 0) && !((float) GameController.trigtap >= 3) && !((float) GameController.trigtap <= 0))
                {
                    GameController.trigtapped = 7;
                    UnityEngine.Debug.Log("TriggerTapped! " + (global::System.Object) GameController.trigger);
                }

                if (!((float) GameController.inputangle < 0))
                {
                    GameController.trigtap += 5 * UnityEngine.Time.deltaTime;
                }

                if ((float) this.MouseX < 660 || !((float) this.MouseYFlipped <= 130))
                {
                    if (!((float) GameController.inputangle < 0))
                    {
                        GameController.trigtap = 0;
                    }
                }

                if (!((float) GameController.inputangle >= 0))
                {
                    GameController.trigtap = 0;
                }

                GameController.mdown = 0;
                GameController.dtap = 0;
                GameController.dtaptimer = 0;
                GameController.inputangle = -1;
            }

            if (!((float) GameController.trigtapped <= 0) && (float) GameController.trigtapped < 6 || (bool) (UnityEngine.Input.GetButtonDown("Fire2") || UnityEngine.Input.GetButtonDown("Fire3")))
            if ((float) GameController.block <= 2 && (float) GameController.block <= 0 && (GameController.PendingNames).length <= 0 && (GameController.trigger).Length > 1 && (string) GameController.trigger != "nothing")
            {
                UnityEngine.Input.ResetInputAxes();
                GameController.trigtapped = 0;
                RunTrigger((string) GameController.trigger);
                GameController.trigger = string.Empty;
            }
        }

        if ((float) GameController.showtrigger > 0)
        {
            GameController.showtrigger = ((int) ((float) GameController.showtrigger - 30 * UnityEngine.Time.deltaTime));
        }

        if (!((float) GameController.trigtapped <= 0))
        {
            GameController.trigtapped -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.swipe <= 0))
        {
            GameController.swipe -= 5 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.swipe >= 0))
        {
            GameController.swipe += 5 * UnityEngine.Time.deltaTime;
        }

        if (!((float) GameController.swipe <= -0.80000001f) && !((float) GameController.swipe > 0.80000001f))
        {
            GameController.swipe = 0;
        }

        if (!((float) GameController.mdown > 0) && !((float) GameController.swtimer <= 0.50000001f) && !((float) GameController.swtimer > 2.5f))
        {
            UnityEngine.Debug.Log(("swipe " + (global::System.Object) GameController.SwipeStartY + "  ") + (global::System.Object) this.MouseYFlipped);
            if (!((float) GameController.SwipeStartY - this.MouseYFlipped >= -95))
            {
                GameController.swipe = 2.4f;
                UnityEngine.Debug.Log("swipe down");
            }

            if (!((float) GameController.SwipeStartY - this.MouseYFlipped <= 95))
            {
                GameController.swipe = -2.4f;
                UnityEngine.Debug.Log("swipe up");
            }
        }

        if (!((float) GameController.mdown > 0))
        {
            GameController.swtimer = 0;
        }

        if (!((float) GameController.mdown <= 0))
        {
            if (!((float) GameController.swtimer > 0))
            {
                GameController.SwipeStartX = this.MouseX;
                GameController.SwipeStartY = this.MouseYFlipped;
            }

            GameController.swtimer += 5 * UnityEngine.Time.deltaTime;
        }

        controller.ProcessActions();
    }
}
