// The example host program: it does Unity's part for this game on the stand-in (stubs/). It registers the levels,
// builds each level's objects in code, makes the System object with the GameController in init, and runs frames
// from commands read on standard input.
using System;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static readonly string[] Levels = { "init", "title1", "deb1", "town1", "home1", "cakemoon1", "moonworld1", "thefall1", "hub1",
        "blockislands", "factory1", "volcano1", "volcano2", "lunar1", "lunar2", "lunar3", "lastboss", "beach1", "sinking1", "bullet1",
        "outro1", "outro2", "outro3" };

    // Objects a level's script finds by name, beyond the ones every level has.
    // "parent/child" makes the child under the parent.
    static readonly string[][] Extras = { new[] { "town1", "elder1" }, new[] { "home1", "Angus", "Gate1" }, new[] { "cakemoon1", "Gate1" },
        new[] { "moonworld1", "moonman", "Gate2" }, new[] { "outro1", "gk_frozen/gk1", "darling_frozen/darling1", "elder_frozen/elder1" },
        new[] { "outro2", "elder1", "gk1", "Darling", "starguy1", "starguy2", "magiclady", "moonman" }, new[] { "outro3", "glasses1", "heartguy1" } };

    /// <summary>
    /// Registers one builder per entry of Levels, each calling Build with its own level name, so
    /// loading "hub1" through Scene runs Build("hub1"); Scene.Reset is called before any
    /// registering.
    /// </summary>
    public static void Setup()
    {
        Scene.Reset();
        foreach (string level in Levels)
        {
            string name = level;
            Scene.Register(name, () => Build(name));
        }
    }

    /// <summary>
    /// Creates a named object at a world position and adds each listed component type in the given
    /// order; with no types, as for "Pointy", it is a bare object.
    /// </summary>
    public static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Parents the new object first and then zeroes its local position, so it sits exactly at the
    /// parent's position wherever the parent is.
    /// </summary>
    static Transform Child(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        foreach (Type t in components) go.AddComponent(t);
        return go.transform;
    }

    /// <summary>
    /// Every level gets the same objects: a floor, the camera and HCam, Pointy, the Player with its
    /// parts, Fatty, Part1 to Part3, and then the entries Extras lists for that level name; "init"
    /// also gets the System object, which is made first.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "init") MakeSystem();
        // Centred at y -0.5 and 1 unit tall, the floor's top face is at y 0, just under the
        // player, who starts at y 1.
        GameObject floor = Make("Floor", new Vector3(0, -0.5f, 0), typeof(BoxCollider));
        floor.GetComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);

        GameObject camera = new GameObject("Camera");
        // Camera.main picks the first object from Scene.Active that has an enabled Camera and this
        // tag, so this object is the main camera.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 10, -30);
        camera.AddComponent<Camera>(); camera.AddComponent<AudioSource>(); camera.AddComponent<MyCam>(); camera.AddComponent<ContrastEnhance>();
        // HCam is a separate object placed at the camera's position, not a child of it.
        Make("HCam", camera.transform.position, typeof(Camera), typeof(HCamy));
        Make("Pointy", Vector3.zero);

        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0, 1, 0);
        // Player's hierarchy: kitttani, with mod2 and hat under it, and starry directly under
        // Player, each handed to the Player component below.
        Transform kitttani = Child(player.transform, "kitttani", typeof(Animation));
        Transform mod2 = Child(kitttani, "mod2", typeof(Renderer));
        Transform hat = Child(kitttani, "hat", typeof(Renderer));
        Transform starry = Child(player.transform, "starry", typeof(Renderer));
        // CharacterMotor looks up this CharacterController on every step and moves nothing without
        // it.
        player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0); player.AddComponent<CharacterMotor>(); player.AddComponent<AudioSource>();
        Player p = player.AddComponent<Player>();
        p.mod = kitttani; p.mod2 = mod2; p.hat = hat; p.starry = starry;
        GameObject shad = Scene.Prefab("shad");
        shad.AddComponent<Renderer>();
        p.shad = shad.transform;

        GameObject fatty = new GameObject("Fatty");
        // Fatty starts 1000 units below the floor's top face.
        fatty.transform.position = new Vector3(0, -1000, 0);
        fatty.AddComponent<Rigidbody>(); fatty.AddComponent<SphereCollider>(); fatty.AddComponent<AudioSource>();
        Transform fat = Child(fatty.transform, "fat", typeof(Renderer));
        Transform fhat = Child(fatty.transform, "hat", typeof(Renderer));
        FattyKitty f = fatty.AddComponent<FattyKitty>();
        f.fat = fat; f.hat = fhat;

        for (int i = 1; i <= 3; i++) Make("Part" + i, Vector3.zero, typeof(ParticleSystem), typeof(Renderer));
        // Example for "outro1": "gk_frozen/gk1" makes gk_frozen at (-28, 1, 0) with gk1 under it
        // at that same position, and likewise for the other two entries; a name without a slash
        // makes only the one object.
        foreach (string[] extra in Extras)
            if (extra[0] == level)
                for (int i = 1; i < extra.Length; i++)
                {
                    // Only names[0] and names[1] are used, so any text after a second slash makes
                    // no object.
                    string[] names = extra[i].Split('/');
                    GameObject go = Make(names[0], new Vector3(-28, 1, 0), typeof(Animation), typeof(Renderer));
                    if (names.Length > 1) Child(go.transform, names[1], typeof(Animation), typeof(Renderer));
                }
    }

    // The System object: the GameController with its inspector's assets as blank placeholders named after their fields.
    static void MakeSystem()
    {
        GameObject system = new GameObject("System");
        system.tag = "System";
        system.AddComponent<AudioSource>();
        GameController gc = system.AddComponent<GameController>();
        // Reflection over the public instance fields: a string field gets its own field name as
        // its value; a Texture-derived, AudioClip, Material or Font field gets a new instance
        // named after the field; fields of any other type are left as they are.
        foreach (FieldInfo fi in typeof(GameController).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (fi.FieldType == typeof(string)) fi.SetValue(gc, fi.Name);
            else if (typeof(Texture).IsAssignableFrom(fi.FieldType) || fi.FieldType == typeof(AudioClip) || fi.FieldType == typeof(Material) || fi.FieldType == typeof(Font))
            {
                // Activator.CreateInstance needs a public parameterless constructor, which the
                // asset classes here have by default.
                UnityEngine.Object asset = (UnityEngine.Object) Activator.CreateInstance(fi.FieldType);
                asset.name = fi.Name;
                fi.SetValue(gc, asset);
            }
        }
        GameObject mon = Scene.Prefab("kittymontrans");
        // prop must be under mon before the next line, because FindChild looks for it by name
        // among mon's children.
        Scene.Prefab("prop").transform.parent = mon.transform;
        mon.AddComponent<FollowMon>().prop = mon.transform.FindChild("prop");
        gc.kittymontrans = mon.transform;
    }

    public static void Main(string[] args)
    {
        // A relative path, so the file resolves against the current working directory.
        PlayerPrefs.path = "playerprefs.prefs";
        Setup();
        Scene.Load("init");
        string line;
        // Reading stops at the end of input or once Application.quit is set, whichever comes
        // first.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            // Splits on spaces and drops empty entries, so "  frames   10 " gives ["frames",
            // "10"].
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "frames":
                    // A missing count throws IndexOutOfRangeException and a non-number throws
                    // FormatException; nothing here catches either, so the program ends.
                    int n = int.Parse(w[1]);
                    // Stops early if a frame sets Application.quit; "frames 0" runs no frame but
                    // still prints.
                    for (int i = 0; i < n && !Application.quit; i++) Scene.Frame();
                    Print();
                    break;
                case "press": Input.Press(w[1]); break;
                case "release": Input.Release(w[1]); break;
                // Holds the key for exactly one Scene.Frame and releases it before the next
                // command is read.
                case "tap": Input.Press(w[1]); Scene.Frame(); Input.Release(w[1]); break;
                case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); break;
                // Uses the name "mouse 0", which is the one Input.GetMouseButton(0) checks.
                case "click": Input.Press("mouse 0"); Scene.Frame(); Input.Release("mouse 0"); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
    }

    /// <summary>
    /// Prints the loaded level name, then one line per entry in GUI.draws using Draw.ToString; for
    /// example, a label "Start" drawn at Rect(10, 20, 100, 30) prints `  label "Start" (10,20
    /// 100x30)`.
    /// </summary>
    static void Print()
    {
        Console.WriteLine("== " + Application.loadedLevelName);
        foreach (Draw d in GUI.draws) Console.WriteLine("  " + d);
    }
}
