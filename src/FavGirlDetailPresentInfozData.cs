/*
 * Holds one row pairing a present with a girl as serialized private fields, each read and written
 * unchanged through a property shown in the inspector. The prices belong to the pair of nGirlIdx
 * and nPresentIdx, so choosing a row needs both indexes rather than either alone.
 */
using UnityEngine;

/// <summary>
/// A present as one girl takes it: its sale prices.
/// </summary>
[System.Serializable]
public class FavGirlDetailPresentInfozData 
{
    
    [SerializeField]int ngirlidx;
    
    [SerializeField]int nidx;
    
    [SerializeField]int npresentidx;
    
    /// <summary>
    /// Two sale prices, one per currency, kept side by side; a zero is stored like any other value.
    /// </summary>
    [SerializeField]int nsalescash;
    
    [SerializeField]int nsalesghem;
    #region property

    [ExposePropertyAttribute]
    public int nGirlIdx
    {
        get
        {
            return ngirlidx;
        }
        set
        {
            ngirlidx = value;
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
    public int nPresentIdx
    {
        get
        {
            return npresentidx;
        }
        set
        {
            npresentidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSalesCash
    {
        get
        {
            return nsalescash;
        }
        set
        {
            nsalescash = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSalesGhem
    {
        get
        {
            return nsalesghem;
        }
        set
        {
            nsalesghem = value;
        }
    }
    #endregion

}
