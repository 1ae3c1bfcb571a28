/*
 * Wraps a FavGirlListInfoz table, offering lookup by array position and by the girl index each row
 * stores.
 */
using UnityEngine;

public class GirlListGameData
{
    private FavGirlListInfoz infoz;

    public GirlListGameData(FavGirlListInfoz infoz)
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

    public FavGirlListInfozData GetFavGirlData(int idx)
    {
        // Position 0 is rejected along with out-of-range values, so only positions 1 to Size - 1
        // return a row.
        if (idx <= 0 || idx >= this.infoz.dataArray.Length)
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }

    /// <summary>
    /// Runs a linear scan that returns the first row whose nGirlIdx matches, or null. IsFavGirl
    /// runs the same scan and reports only whether a match exists.
    /// </summary>
    public FavGirlListInfozData FindFavGirlFromGirlIdx(int girlIdx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nGirlIdx == girlIdx)
            {
                return this.infoz.dataArray[i];
            }
        }
        return null;
    }

    public bool IsFavGirl(int girlIdx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nGirlIdx == girlIdx)
            {
                return true;
            }
        }
        return false;
    }
}
