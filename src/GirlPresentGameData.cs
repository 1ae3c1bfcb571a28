/*
 * Wraps a FavGirlPresentInfoz table and returns its rows by array position, with null for any
 * position outside 0 to Size - 1.
 */
using UnityEngine;

public class GirlPresentGameData
{
    private FavGirlPresentInfoz infoz;

    public GirlPresentGameData(FavGirlPresentInfoz infoz)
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

    public FavGirlPresentInfozData GetPresent(int idx)
    {
        if (idx < 0 || idx >= this.Size)
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }
}
