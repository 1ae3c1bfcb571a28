/*
 * Wraps a LoadingCardInfoz table and reads each row's card index and two description keys by array
 * position.
 */
using UnityEngine;

public class LoadingCardGameData
{
    private LoadingCardInfoz infoz;

    public LoadingCardGameData(LoadingCardInfoz infoz)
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

    /// <summary>
    /// An out-of-range position gives -1 here, and null from GetWeaponDescKey and
    /// GetSubWeaponDescKey.
    /// </summary>
    public int GetCardIdx(int idx)
    {
        if (idx < 0 || idx >= this.infoz.dataArray.Length)
        {
            return -1;
        }
        return this.infoz.dataArray[idx].nCardIdx;
    }

    public string GetWeaponDescKey(int idx)
    {
        if (idx < 0 || idx >= this.infoz.dataArray.Length)
        {
            return null;
        }
        return this.infoz.dataArray[idx].szWeaponDescKey;
    }

    public string GetSubWeaponDescKey(int idx)
    {
        if (idx < 0 || idx >= this.infoz.dataArray.Length)
        {
            return null;
        }
        return this.infoz.dataArray[idx].szSubWeaponDescKey;
    }
}
