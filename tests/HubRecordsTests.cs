/*
 * Checks that orbs and coins are marked by id for the loaded level only, that CountStuff totals
 * them, and that named story values round-trip.
 */
using UnityEngine;
using Xunit;

public class HubRecordsTests
{
    [Fact]
    public void CollectionRecordsMarkAndCountThisLevelsIds()
    {
        Host.Start("home1");
        M.GetOrb(3);
        M.GetCoin(5);
        M.GetCoin(19);
        Assert.Equal(1, M.GottenOrb(3));
        Assert.Equal(0, M.GottenOrb(4));
        Assert.Equal(1, M.GottenCoin(19));
        M.CountStuff();
        Assert.Equal(1, M.lvlorbcount);
        Assert.Equal(2, M.lvlcoincount);
        Assert.Equal(2, M.CountCoinLVL(Application.loadedLevel));

        // Orb 3 reads as not gotten in cakemoon1, so records are per level. One orb here brings
        // the overall totals to 2 orbs and 2 coins.
        Host.Load("cakemoon1");
        Assert.Equal(0, M.GottenOrb(3));
        M.GetOrb(0);
        M.CountStuff();
        Assert.Equal(1, M.lvlorbcount);
        Assert.Equal(2, M.orbcount);
        Assert.Equal(2, M.coincount);
        Assert.Equal(1, M.CountOrbLVL(4));
    }

    [Fact]
    public void StoryValuesKeepNamedValuesAndUnknownNamesGiveNothing()
    {
        Host.Start("town1");
        M.SetVal("metmoon", 1);
        M.SetVal("metmoon", 2);
        M.SetString("pal", "Angus");
        Assert.Equal(2, M.GetVal("metmoon"));
        Assert.Equal("Angus", M.GetString("pal"));
        // Unknown names give -1 or an empty string.
        Assert.Equal(-1, M.GetVal("never"));
        Assert.Equal("", M.GetString("never"));
    }
}
