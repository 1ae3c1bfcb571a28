/*
 * Holds one row of the GachaInfoz asset's dataArray as five int fields that Unity serializes into
 * the asset. The properties are plain pass-throughs, so a row edited at run time changes the data
 * every holder of the loaded asset sees.
 */
using UnityEngine;

/// <summary>
/// One gacha: its price, currency and card count.
/// </summary>
[System.Serializable]
public class GachaInfozData 
{
    
    [SerializeField]int nbuycost;
    
    /// <summary>
    /// nBuyType is a bare int; no enum or check here limits which values it takes.
    /// </summary>
    [SerializeField]int nbuytype;
    
    [SerializeField]int ncount;
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// Refers to another row only by its number; nothing in this class looks that row up.
    /// </summary>
    [SerializeField]int niteminfozidx;
    #region property

    [ExposePropertyAttribute]
    public int nBuyCost
    {
        get
        {
            return nbuycost;
        }
        set
        {
            nbuycost = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBuyType
    {
        get
        {
            return nbuytype;
        }
        set
        {
            nbuytype = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCount
    {
        get
        {
            return ncount;
        }
        set
        {
            ncount = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIdx
    {
        get
        {
            return nidx;
        }
        set
        {
            nidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nItemInfozIdx
    {
        get
        {
            return niteminfozidx;
        }
        set
        {
            niteminfozidx = value;
        }
    }
    #endregion

}
