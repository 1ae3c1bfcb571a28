/*
 * Wraps a FavGirlEventLocationInfoz table and returns its rows by array position.
 */
using UnityEngine;

public class GirlEventLocationGameData
{
    private FavGirlEventLocationInfoz infoz;

    public GirlEventLocationGameData(FavGirlEventLocationInfoz infoz)
    {
        this.infoz = infoz;
    }

    public int Size
    {
        get
        {
            return this.infoz.dataArray.Length;
        }
    }

    public FavGirlEventLocationInfozData GetEventLocationData(int idx)
    {
        // Position 0 is rejected along with out-of-range values, so only positions 1 to Size - 1
        // return a row.
        if (idx <= 0 || idx >= this.infoz.dataArray.Length)
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }
}
