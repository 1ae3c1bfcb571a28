/*
 * Wraps one loaded GachaInfoz and reads its rows. The named properties index dataArray at fixed
 * positions without a bounds check. GetGacha checks the index first and returns null when it falls
 * outside the array.
 */
using UnityEngine;

public class GachaGameData
{
    GachaInfoz infoz;
    public GachaGameData(GachaInfoz infoz)
    {
        this.infoz = infoz;
    }

    #region Data

    /// <summary>
    /// Fixed row positions in dataArray. A property below throws IndexOutOfRangeException if the
    /// loaded array is shorter than its index.
    /// </summary>
    static readonly int FriendOnceIdx = 9;
    static readonly int RareOnceIdx = 10;
    static readonly int FriendElevenIdx = 11;
    static readonly int RareElevenIdx = 12;
    static readonly int TutorialIdx = 4;

    public GachaInfozData FriendOnceGacha
    {
        get
        {
            return this.infoz.dataArray[FriendOnceIdx];
        }
    }

    public GachaInfozData RareOnceGacha
    {
        get
        {
            return this.infoz.dataArray[RareOnceIdx];
        }
    }

    public GachaInfozData FriendElevenGacha
    {
        get
        {
            return this.infoz.dataArray[FriendElevenIdx];
        }
    }

    public GachaInfozData RareElevenGacha
    {
        get
        {
            return this.infoz.dataArray[RareElevenIdx];
        }
    }


    public GachaInfozData TutorialGacha
    {
        get
        {
            return this.infoz.dataArray[TutorialIdx];
        }
    }

    /// <summary>
    /// Returns null for a negative index or one at or past Length. For example, idx 13 on a 13-row
    /// array gives null.
    /// </summary>
    public GachaInfozData GetGacha(int idx)
    {
        if(idx<0 || idx>= this.infoz.dataArray.Length)
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }

    public static readonly int BuyTypeCash = 4;
    public static readonly int BuyTypeGhem = 2;
    public static readonly int BuyTypeFP = 5;
    #endregion
}
