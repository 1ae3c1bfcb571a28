/*
 * Describes one item row in the same stored layout as ItemInfozData, with private [SerializeField]
 * fields behind one-to-one properties that perform no checks. The nItemType constants live in
 * ItemInfozData.ItemType, so code comparing these rows' types against them has to name that class.
 * The two row types share no base, so a new column has to be added to each by hand.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfoz_JPData 
{
    
    /// <summary>
    /// This is the only float in the row; every other number is an int.
    /// </summary>
    [SerializeField]float fvalue;
    
    /// <summary>
    /// Gacha index and gacha value are separate ints, with no rule tying them together here.
    /// </summary>
    [SerializeField]int ngachainfozidx;
    
    [SerializeField]int ngachavalue;
    
    [SerializeField]int nicontype;
    
    /// <summary>
    /// nIdx is not checked for uniqueness, so duplicate indices across rows are kept.
    /// </summary>
    [SerializeField]int nidx;
    
    [SerializeField]int nimmediatelyuse;
    
    /// <summary>
    /// nIsPeriod and nPeriod are stored independently, so any combination of values is kept as
    /// written.
    /// </summary>
    [SerializeField]int nisperiod;
    
    /// <summary>
    /// Any int is accepted here, including values that match none of the ItemType constants.
    /// </summary>
    [SerializeField]int nitemtype;
    
    [SerializeField]int nperiod;
    
    [SerializeField]int nregham;
    
    /// <summary>
    /// nTypeValue has a companion comment string in szTypeValue_Comment, and neither is checked
    /// against the other.
    /// </summary>
    [SerializeField]int ntypevalue;
    
    [SerializeField]int nusableininventory;
    
    [SerializeField]int nused;
    
    /// <summary>
    /// Description, description key, item name and item name key are four separate strings, and no
    /// code here resolves a key into text.
    /// </summary>
    [SerializeField]string szdescription;
    
    [SerializeField]string szitemdesc_key;
    
    [SerializeField]string szitemname;
    
    [SerializeField]string szitemname_key;
    
    [SerializeField]string sztypevalue_comment;
    #region property

    /// <summary>
    /// As with every property in this class, get returns the field and set overwrites it. Unity
    /// saves by field name, so renaming the lowercase fields discards stored values.
    /// </summary>
    [ExposePropertyAttribute]
    public float fValue
    {
        get
        {
            return fvalue;
        }
        set
        {
            fvalue = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGachaInfozIdx
    {
        get
        {
            return ngachainfozidx;
        }
        set
        {
            ngachainfozidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGachaValue
    {
        get
        {
            return ngachavalue;
        }
        set
        {
            ngachavalue = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIconType
    {
        get
        {
            return nicontype;
        }
        set
        {
            nicontype = value;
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
    public int nImmediatelyUse
    {
        get
        {
            return nimmediatelyuse;
        }
        set
        {
            nimmediatelyuse = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIsPeriod
    {
        get
        {
            return nisperiod;
        }
        set
        {
            nisperiod = value;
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
    public int nPeriod
    {
        get
        {
            return nperiod;
        }
        set
        {
            nperiod = value;
        }
    }

    [ExposePropertyAttribute]
    public int nReGham
    {
        get
        {
            return nregham;
        }
        set
        {
            nregham = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTypeValue
    {
        get
        {
            return ntypevalue;
        }
        set
        {
            ntypevalue = value;
        }
    }

    [ExposePropertyAttribute]
    public int nUsableInInventory
    {
        get
        {
            return nusableininventory;
        }
        set
        {
            nusableininventory = value;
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
    public string szItemDesc_Key
    {
        get
        {
            return szitemdesc_key;
        }
        set
        {
            szitemdesc_key = value;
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
    public string szItemName_Key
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

    [ExposePropertyAttribute]
    public string szTypeValue_Comment
    {
        get
        {
            return sztypevalue_comment;
        }
        set
        {
            sztypevalue_comment = value;
        }
    }
    #endregion

}
