/*
 * Describes one item row. Private [SerializeField] fields hold the saved values, and public
 * properties marked with ExposePropertyAttribute read or write them one to one without validation.
 * A nested ItemType class gives named constants for certain nItemType values, each defined as the
 * matching ItemGameData constant. ItemInfoz_JPData has the same stored fields but no ItemType
 * class.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfozData 
{
    /// <summary>
    /// nItemType values that the trigger popups tell apart; the same numbers as ItemGameData's
    /// constants (HP is stamina, COIN is the in-game money).
    /// </summary>
    public static class ItemType
    {
        /// <summary>
        /// Because these are const, each ItemGameData member they name must itself be a
        /// compile-time constant. The value is also fixed into any code that uses ItemType at the
        /// time that code is compiled.
        /// </summary>
        public const int HP = ItemGameData.Stamina;
        public const int COIN = ItemGameData.Ghem;
        public const int RAID_TICKET = ItemGameData.RaidTicket;
        public const int CHALLENGE_RESET = ItemGameData.ChallengeTicket;
    }

    
    /// <summary>
    /// fValue is the only floating-point field; every other number in the row is an int.
    /// </summary>
    [SerializeField]float fvalue;
    
    /// <summary>
    /// Gacha index and gacha value are stored separately, with no check that one is set when the
    /// other is.
    /// </summary>
    [SerializeField]int ngachainfozidx;
    
    [SerializeField]int ngachavalue;
    
    [SerializeField]int nicontype;
    
    [SerializeField]int nidx;
    
    [SerializeField]int nimmediatelyuse;
    
    /// <summary>
    /// nIsPeriod and nPeriod are independent ints, and nothing here keeps them consistent with each
    /// other.
    /// </summary>
    [SerializeField]int nisperiod;
    
    /// <summary>
    /// nItemType is a plain int, so values outside the ItemType constants are stored and returned
    /// unchanged.
    /// </summary>
    [SerializeField]int nitemtype;
    
    [SerializeField]int nperiod;
    
    [SerializeField]int nregham;
    
    /// <summary>
    /// nTypeValue and the szTypeValue_Comment string sit in separate fields, with no link enforced
    /// between them.
    /// </summary>
    [SerializeField]int ntypevalue;
    
    [SerializeField]int nusableininventory;
    
    [SerializeField]int nused;
    
    /// <summary>
    /// Text fields come in pairs of literal text and key, for both the name and the description,
    /// and each string is set on its own.
    /// </summary>
    [SerializeField]string szdescription;
    
    [SerializeField]string szitemdesc_key;
    
    [SerializeField]string szitemname;
    
    [SerializeField]string szitemname_key;
    
    [SerializeField]string sztypevalue_comment;
    #region property

    /// <summary>
    /// Every property below returns its backing field and overwrites it on set. Unity binds saved
    /// data by field name, so renaming a backing field loses saved data, while renaming a property
    /// does not.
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
