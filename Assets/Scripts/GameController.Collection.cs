/*
 * Records and counts collected orbs and coins in the static arrays diams and coins, which hold one
 * flat block per level: 10 orb slots and 20 coin slots, picked by the currently loaded level. The
 * Get methods set a slot to 1, the Gotten methods read one back, and the Count methods tally slots
 * at 1 or more into per-level and overall totals.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour {

    public static void GetOrb(int id) {

        var lvlofs = Application.loadedLevel;
        lvlofs *= 10;
            
        diams[lvlofs + id] = 1;
    }

    public static void GetCoin(int id) {

        var lvlofs = Application.loadedLevel;
        // Each level owns 20 coin slots, so coin 5 on level 3 lands at index 65.
        lvlofs *= 20;

        coins[lvlofs + id] = 1;
    }

    public static int GottenOrb(int id) {
        int temp = 0;
        var lvlofs = Application.loadedLevel;
        lvlofs *= 10;
        lvlofs += id;

        // An index past the array's end reads as 0, meaning not collected.
        if (lvlofs < diams.Length)
            temp = diams[lvlofs];

        return temp;
    }

    public static int GottenCoin(int id) {
        int temp = 0;
        var lvlofs = Application.loadedLevel;

        lvlofs *= 20;
        lvlofs += id;

        if (lvlofs < coins.Length)
            temp = coins[lvlofs];

        return temp;
    }

    /// <summary>
    /// Refreshes the four static totals from the arrays, so it must run after Get calls for the
    /// totals to show new pickups.
    /// </summary>
    public static void CountStuff() {

        int ofs = 0;
        int c = 0;
        int temp = 0;


        //this levels orbs
        ofs = Application.loadedLevel * 10;
        c = 0;
        temp = 0;
        for (; c < 10; c++) {
            if (diams[(ofs + c)] >= 1)
                temp++;
        }
        lvlorbcount = temp;

        //this levels coins
        ofs = Application.loadedLevel * 20;
        c = 0;
        temp = 0;
        for (; c < 20; c++) {
            if (coins[(ofs + c)] >= 1)
                temp++;
        }
        lvlcoincount = temp;

        //all coins
        ofs = 0;
        temp = 0;
        for (; ofs < coins.Length; ofs++) {
            if (coins[ofs] >= 1)
                temp++;
        }
        coincount = temp;

        //all orbs
        ofs = 0;
        temp = 0;
        for (; ofs < diams.Length; ofs++) {
            if (diams[ofs] >= 1)
                temp++;
        }
        orbcount = temp;
    }

    /// <summary>
    /// Counts orbs for any level by its index rather than the loaded one.
    /// </summary>
    public static int CountOrbLVL(int id) {
        int ofs = 0;
        int c = 0;
        int temp = 0;

        ofs = id * 10;
        c = 0;
        temp = 0;
        for (; c < 10; c++) {
            if (diams[(ofs + c)] >= 1)
                temp++;
        }

        return temp;
    }

    public static int CountCoinLVL(int id) {
        int ofs = 0;
        int c = 0;
        int temp = 0;


        ofs = id * 20;
        c = 0;
        temp = 0;
        for (; c < 20; c++) {
            if (coins[(ofs + c)] >= 1)
                temp++;
        }


        return temp;
    }
}
