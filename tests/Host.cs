global using M = GameController;
// Runs the game as the example program hosts it: its levels and builder on the stand-in, frames on demand.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    // A fresh game: GameController's statics at their starting values, no save, init loaded and run into its next level.
    public static void Start(string level = null)
    {
        // The statics must be restored before Setup, or values one test leaves behind would carry
        // into the next.
        ResetStatics();
        // Each game gets its own prefs file, so a save from one test is never loaded by another.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "kittey-" + Guid.NewGuid() + ".prefs");
        Program.Setup();
        // A fixed seed keeps the random-driven behaviour repeatable from run to run.
        UnityEngine.Random.seed = 1;
        Scene.Load("init");
        Frames(2);
        if (level != null) Load(level);
    }

    static Dictionary<FieldInfo, object> fresh;

    // The scripts' static fields back at the values they had before the first game ran.
    static void ResetStatics()
    {
        var fields = new List<FieldInfo>();
        foreach (Type t in new[] { typeof(GameController), typeof(FattyKitty) })
            fields.AddRange(t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
        // The snapshot is taken only on the first call, before any game has changed the statics.
        if (fresh == null)
        {
            fresh = new Dictionary<FieldInfo, object>();
            // Arrays are copied so that later changes to them cannot alter the snapshot.
            foreach (FieldInfo f in fields) fresh[f] = Copy(f.GetValue(null));
        }
        // Constants cannot be set, so they are skipped.
        foreach (FieldInfo f in fields) if (!f.IsLiteral) f.SetValue(null, Copy(fresh[f]));
    }

    static object Copy(object v)
    {
        // A UnityScript Array gets a new Array holding the same items, so the game and the
        // snapshot do not share one list.
        if (v is UnityScript.Lang.Array) return new UnityScript.Lang.Array(((UnityScript.Lang.Array) v).ToArray());
        if (v is Array) return ((Array) v).Clone();
        return v;
    }

    public static void Load(string level)
    {
        Application.LoadLevel(level);
        // One frame lets the load take effect, and then 30 more run before the test goes on.
        Frames(1);
        Frames(30);
    }

    // A fresh game in the level, its builder adding the test's objects after the example's own.
    public static void Level(string level, Action add)
    {
        Start();
        // The builder is registered after Start, so it runs when this level loads.
        Scene.Register(level, () => { Program.Build(level); if (add != null) add(); });
        Load(level);
    }

    // Runs frames until the condition holds; false when it did not within max frames.
    public static bool Until(Func<bool> done, int max = 2000)
    {
        for (int i = 0; i < max; i++) { if (done()) return true; Frames(1); }
        // The condition is checked once more after the last of the max frames.
        return done();
    }

    // An object with T added after the other components.
    public static T Add<T>(string name, Vector3 pos, params Type[] more) where T : Component
    {
        return (T) Program.Make(name, pos, more).AddComponent(typeof(T));
    }

    public static void KitteyTo(float x, float z) { M.player.position = new Vector3(x, 0, z); }

    public static void Frames(int n) { for (int i = 0; i < n; i++) Scene.Frame(); }

    /// <summary>
    /// The key is down for exactly one frame.
    /// </summary>
    public static void Tap(string name) { Input.Press(name); Scene.Frame(); Input.Release(name); }

    // A pointer press of n frames at a screen point (pixels, y up), then let go.
    public static void Click(float x, float y, int frames = 1)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.Press("mouse 0");
        Frames(frames);
        Input.Release("mouse 0");
        // One frame after letting go, so the release is seen.
        Frames(1);
    }

    public static bool Drawn(string name)
    {
        // A draw matches by its texture's name, or by its text when it has no texture.
        foreach (Draw d in GUI.draws) if ((d.texture != null ? d.texture.name : d.text) == name) return true;
        return false;
    }

    public static GameController System { get { return GameObject.Find("System").GetComponent<GameController>(); } }
}
