/*
 * Holds one row of the GhemInfoz asset's dataArray: seven int fields serialized by Unity into the
 * asset. Each is read and written through a capitalized property of the same name that adds no
 * logic.
 */
using UnityEngine;

/// <summary>
/// One ghem pack of the shop: ghem, bonus and cash price.
/// </summary>
[System.Serializable]
public class GhemInfozData 
{
    
    /// <summary>
    /// The bonus is kept apart from nGhem; this class does not add the two together.
    /// </summary>
    [SerializeField]int nbonusvalue;
    
    [SerializeField]int nghem;
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// Stored as an int, so a price with a fractional part cannot be held here.
    /// </summary>
    [SerializeField]int nneedcash;
    
    /// <summary>
    /// nTag and nTagValue are independent fields; setting one does not touch the other.
    /// </summary>
    [SerializeField]int ntag;
    
    [SerializeField]int ntagvalue;
    
    /// <summary>
    /// A plain int, not a bool, so any number the worksheet holds is kept as is.
    /// </summary>
    [SerializeField]int nused;
    #region property

    [ExposePropertyAttribute]
    public int nBonusValue
    {
        get
        {
            return nbonusvalue;
        }
        set
        {
            nbonusvalue = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGhem
    {
        get
        {
            return nghem;
        }
        set
        {
            nghem = value;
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
    public int nNeedCash
    {
        get
        {
            return nneedcash;
        }
        set
        {
            nneedcash = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTag
    {
        get
        {
            return ntag;
        }
        set
        {
            ntag = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTagValue
    {
        get
        {
            return ntagvalue;
        }
        set
        {
            ntagvalue = value;
        }
    }

    [ExposePropertyAttribute]
    public int nUsed
    {
        get
        {
            return nused;
        }
        set
        {
            nused = value;
        }
    }
    #endregion

}
