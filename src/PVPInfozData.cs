/*
 * Stores two int prices as private serialized fields, each reached through a same-named property
 * with no checks, so zero or negative values pass through unchanged.
 */
using UnityEngine;

/// <summary>
/// The price of one PvP entry.
/// </summary>
[System.Serializable]
public class PVPInfozData 
{
    
    [SerializeField]int nneedcash;
    
    [SerializeField]int nneedghem;
    #region property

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
    public int nNeedGhem
    {
        get
        {
            return nneedghem;
        }
        set
        {
            nneedghem = value;
        }
    }
    #endregion

}
