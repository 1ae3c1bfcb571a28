/*
 * Wraps the girl texture table and finds rows either by array position or by name.
 */
using UnityEngine;

public class GirlTextureGameData
{
    private GirlTextureInfoz infoz;

    public GirlTextureGameData(GirlTextureInfoz infoz)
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

    public GirlTextureInfozData GetGirlTexture(int idx)
    {
        if (idx < 0 || idx >= this.Size)
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }

    /// <summary>
    /// Compares szName with ordinal, case-sensitive string equality and returns the first match, or
    /// null when no row has that name.
    /// </summary>
    public GirlTextureInfozData GetGirlTexture(string name)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].szName == name)
            {
                return this.infoz.dataArray[i];
            }
        }
        return null;
    }
}
