/*
 * Saves, clears and loads progress through M and the System object, and checks the positions that
 * SaveRestore objects keep for each level.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SaveLoadAndNewGameKeepOrClearTheProgress()
    {
        Host.Start("beach1");
        M.GetCoin(2);
        M.SetVal("intro1", 2);
        M.gotdash = 1;
        M.HitPointsMax = 3;
        M.coinspent = 15;
        M.SaveGame();
        Assert.Equal(1, PlayerPrefs.GetInt("didsave"));

        // ResetStuff brings values back to a new game: an unset value reads -1 and hit points
        // return to 2.
        M.ResetStuff();
        Assert.Equal(0, M.GottenCoin(2));
        Assert.Equal(-1, M.GetVal("intro1"));
        Assert.Equal(0, M.gotdash);
        Assert.Equal(2, M.HitPointsMax);
        Assert.Equal(2, M.hpis);
        Assert.Equal(0, M.coinspent);
        Assert.Equal(0, M.maxcoins[17] + M.maxdiams[17]);

        Host.System.LoadGame();
        Assert.Equal(1, M.loaded);
        Assert.Equal(1, M.GottenCoin(2));
        Assert.Equal(2, M.GetVal("intro1"));
        Assert.Equal(1, M.gotdash);
        Assert.Equal(3, M.HitPointsMax);
        Assert.Equal(15, M.coinspent);
        Assert.Equal(10, M.maxcoins[17]);
        Assert.Equal(7, M.maxdiams[17]);

        // For a few frames after a load the saved values are applied again, undoing this change;
        // within six frames loaded drops back to 0.
        M.gotdash = 0;
        Host.Frames(1);
        Assert.Equal(1, M.gotdash);
        Host.Frames(5);
        Assert.Equal(0, M.loaded);
    }

    [Fact]
    public void LoadWithoutASaveChangesNothing()
    {
        Host.Start("home1");
        M.gotglide = 1;
        Host.System.LoadGame();
        // Without a save, LoadGame leaves progress as it is and loaded stays 0.
        Assert.Equal(1, M.gotglide);
        Assert.Equal(0, M.loaded);
    }

    [Fact]
    public void SavedPositionsPutSaveRestoreObjectsBackWhenTheLevelLoads()
    {
        Host.Level("hub1", () => { Program.Make("crate", new Vector3(5, 1, 5), typeof(SaveRestore)); });
        Transform crate = GameObject.Find("crate").transform;
        crate.position = new Vector3(12, 3, -4);
        M.debug = 1;
        Host.Tap("F11");
        // F11 with debug 1 stores the crate under its name and level, crate-hub1, at slot 0; a
        // pair never saved reads -1.
        Assert.Equal(0, M.GetSaveID("crate-hub1"));
        Assert.Equal(-1, M.GetSaveID("crate-town1"));

        Host.Load("town1");
        Host.Load("hub1");
        Assert.Equal(new Vector3(12, 3, -4), GameObject.Find("crate").transform.position);
    }
}
