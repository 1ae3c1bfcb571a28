/*
 * Stores one row of purchase-item settings in the same field layout as IAPInfozData. Private
 * [SerializeField] fields hold the data Unity saves, and public properties marked with
 * ExposePropertyAttribute read or write them one to one without checks. Rows of this type are what
 * an IAPInfoz_JP asset keeps in its dataArray. The two row classes share no base type or
 * interface, so code written against IAPInfozData does not accept these rows, and edits to one
 * field list are not carried over to the other.
 */
using UnityEngine;

[System.Serializable]
public class IAPInfoz_JPData 
{
    
    /// <summary>
    /// Saved values are bound to these exact lowercase field names. Renaming a field loses its
    /// stored data, while renaming only the property leaves saved data intact.
    /// </summary>
    [SerializeField]int nbonusvalue;
    
    [SerializeField]int ncash;
    
    [SerializeField]int ncouponbonuscash;
    
    [SerializeField]int ndailycash;
    
    /// <summary>
    /// This is a single daily-shop index, separate from the numbered shop index fields, and nothing
    /// ties its value to theirs.
    /// </summary>
    [SerializeField]int ndailyshopinfozidx0;
    
    [SerializeField]int nghem;
    
    /// <summary>
    /// Nothing in the row requires nIdx to be unique or positive.
    /// </summary>
    [SerializeField]int nidx;
    
    [SerializeField]int nitemtype;
    
    [SerializeField]int nneedcash;
    
    /// <summary>
    /// The seven shop indices are distinct fields, not an array. A loop over them must go through
    /// each property by name, and changing the count means editing fields and properties together.
    /// </summary>
    [SerializeField]int nshopinfozidx0;
    
    [SerializeField]int nshopinfozidx1;
    
    [SerializeField]int nshopinfozidx2;
    
    [SerializeField]int nshopinfozidx3;
    
    [SerializeField]int nshopinfozidx4;
    
    [SerializeField]int nshopinfozidx5;
    
    [SerializeField]int nshopinfozidx6;
    
    [SerializeField]int ntag;
    
    [SerializeField]int ntagvalue;
    
    [SerializeField]int nused;
    
    [SerializeField]int nvippoint;
    
    [SerializeField]int nvalue;
    
    /// <summary>
    /// Both the Android and the iOS platform keys are kept; this class never chooses between them.
    /// </summary>
    [SerializeField]string szandroidkey;
    
    /// <summary>
    /// Description text and its key are independent strings, and nothing here resolves one into the
    /// other.
    /// </summary>
    [SerializeField]string szdescription;
    
    [SerializeField]string szdescription_key;
    
    [SerializeField]string szgiftkey;
    
    [SerializeField]string szioskey;
    
    /// <summary>
    /// The item name follows the same arrangement: a text and a key, stored separately.
    /// </summary>
    [SerializeField]string szitemname;
    
    [SerializeField]string szitemname_key;


    #region property

    /// <summary>
    /// Each property below is a plain pass-through: get returns the field and set replaces it, with
    /// no range check or event.
    /// </summary>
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
    public int nCash
    {
        get
        {
            return ncash;
        }
        set
        {
            ncash = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCouponBonusCash
    {
        get
        {
            return ncouponbonuscash;
        }
        set
        {
            ncouponbonuscash = value;
        }
    }

    [ExposePropertyAttribute]
    public int nDailyCash
    {
        get
        {
            return ndailycash;
        }
        set
        {
            ndailycash = value;
        }
    }

    [ExposePropertyAttribute]
    public int nDailyShopInfozIdx0
    {
        get
        {
            return ndailyshopinfozidx0;
        }
        set
        {
            ndailyshopinfozidx0 = value;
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
    public int nItemType
    {
        get
        {
            return nitemtype;
        }
        set
        {
            nitemtype = value;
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
    public int nShopInfozIdx0
    {
        get
        {
            return nshopinfozidx0;
        }
        set
        {
            nshopinfozidx0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nShopInfozIdx1
    {
        get
        {
            return nshopinfozidx1;
        }
        set
        {
            nshopinfozidx1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nShopInfozIdx2
    {
        get
        {
            return nshopinfozidx2;
        }
        set
        {
            nshopinfozidx2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nShopInfozIdx3
    {
        get
        {
            return nshopinfozidx3;
        }
        set
        {
            nshopinfozidx3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nShopInfozIdx4
    {
        get
        {
            return nshopinfozidx4;
        }
        set
        {
            nshopinfozidx4 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nShopInfozIdx5
    {
        get
        {
            return nshopinfozidx5;
        }
        set
        {
            nshopinfozidx5 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nShopInfozIdx6
    {
        get
        {
            return nshopinfozidx6;
        }
        set
        {
            nshopinfozidx6 = value;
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

    [ExposePropertyAttribute]
    public int nVIPPoint
    {
        get
        {
            return nvippoint;
        }
        set
        {
            nvippoint = value;
        }
    }

    [ExposePropertyAttribute]
    public int nValue
    {
        get
        {
            return nvalue;
        }
        set
        {
            nvalue = value;
        }
    }

    /// <summary>
    /// Unassigned strings on a row made with new stay null, because neither the getters nor the
    /// setters substitute a value.
    /// </summary>
    [ExposePropertyAttribute]
    public string szAndroidKey
    {
        get
        {
            return szandroidkey;
        }
        set
        {
            szandroidkey = value;
        }
    }

    [ExposePropertyAttribute]
    public string szDescription
    {
        get
        {
            return szdescription;
        }
        set
        {
            szdescription = value;
        }
    }

    [ExposePropertyAttribute]
    public string szDescription_key
    {
        get
        {
            return szdescription_key;
        }
        set
        {
            szdescription_key = value;
        }
    }

    [ExposePropertyAttribute]
    public string szGiftKey
    {
        get
        {
            return szgiftkey;
        }
        set
        {
            szgiftkey = value;
        }
    }

    [ExposePropertyAttribute]
    public string szIOSKey
    {
        get
        {
            return szioskey;
        }
        set
        {
            szioskey = value;
        }
    }

    [ExposePropertyAttribute]
    public string szItemName
    {
        get
        {
            return szitemname;
        }
        set
        {
            szitemname = value;
        }
    }

    [ExposePropertyAttribute]
    public string szItemName_key
    {
        get
        {
            return szitemname_key;
        }
        set
        {
            szitemname_key = value;
        }
    }
    #endregion

}
