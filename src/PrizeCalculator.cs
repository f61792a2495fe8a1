/*
 * Looks up fixed picodollar prizes for a finished game from the number of human players and CPU
 * opponents.
 */
using UnityEngine;

public class PrizeCalculator : MonoBehaviour {

    /// <summary>
    /// Nine player and CPU combinations are listed, and any other pair returns -1. Example: one
    /// player against three CPUs wins 40, while four players with no CPU win 10.
    /// </summary>
    public static int CalculateWinPrize(int playersCount, int cpuCount)
    {
        Debug.Log("Calculating prize for " + playersCount + " " + cpuCount);
        //1P1C
        if (playersCount == 1 && cpuCount == 1)
            return 10;

        //1P2C
        if (playersCount == 1 && cpuCount == 2)
            return 20;

        //1P3C
        if (playersCount == 1 && cpuCount == 3)
            return 40;

        //2p0c
        if (playersCount == 2 && cpuCount == 0)
            return 5;

        //2p1c 
        if (playersCount == 2 && cpuCount == 1)
            return 7;

        //2p2c
        if (playersCount == 2 && cpuCount == 2)
            return 10;

        //3p0c
        if (playersCount == 3 && cpuCount == 0)
            return 6;

        //3p1c
        if (playersCount == 3 && cpuCount == 1)
            return 8;

        //4p0c
        if (playersCount == 4 && cpuCount == 0)
            return 10;

        //***********

        return -1;
    }

    /// <summary>
    /// Uses the same nine combinations and the same -1 default as the win prize. A loss pays 1,
    /// except for one player with two or three CPUs (2 and 4) and two players with two CPUs (2).
    /// </summary>
    public static int CalculateLosePrize(int playersCount, int cpuCount)
    {
        Debug.Log("Calculating losing prize for " + playersCount + " " + cpuCount);
        
        //1P1C
        if (playersCount == 1 && cpuCount == 1)
            return 1;

        //1P2C
        if (playersCount == 1 && cpuCount == 2)
            return 2;

        //1P3C
        if (playersCount == 1 && cpuCount == 3)
            return 4;

        //2p0c
        if (playersCount == 2 && cpuCount == 0)
            return 1;

        //2p1c 
        if (playersCount == 2 && cpuCount == 1)
            return 1;

        //2p2c
        if (playersCount == 2 && cpuCount == 2)
            return 2;

        //3p0c
        if (playersCount == 3 && cpuCount == 0)
            return 1;

        //3p1c
        if (playersCount == 3 && cpuCount == 1)
            return 1;

        //4p0c
        if (playersCount == 4 && cpuCount == 0)
            return 1;

        //***********

        return -1;
    }
}
