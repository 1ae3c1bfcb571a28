/*
 * Holds one imported row of VIP level values as plain ints that Unity serializes inside the
 * VIPLevelInfoz asset's dataArray. Each private field is what gets stored, and its public property
 * reads and writes it directly with no checks or conversion, so a value set through a property is
 * exactly what is saved. A column left unset in an asset keeps the int default of zero.
 */
using UnityEngine;

/// <summary>
/// One VIP level: the points that reach it and its bonuses.
/// </summary>
[System.Serializable]
public class VIPLevelInfozData 
{
    
    /// <summary>
    /// Unity stores these private fields under their names, so renaming one drops the value saved
    /// under the old name in existing assets.
    /// </summary>
    [SerializeField]int naccvippoint;
    
    [SerializeField]int ncashbonus;
    
    [SerializeField]int ndailycashgacha;
    
    [SerializeField]int nghembonus;
    
    [SerializeField]int ngirlcashgiftcnt;
    
    [SerializeField]int ngirlcooltimerate;
    
    [SerializeField]int nmaxfp;
    
    [SerializeField]int nmaxhavecard;
    
    [SerializeField]int nmaxstp;
    
    [SerializeField]int nraidcashreset;
    
    [SerializeField]int nspecialgacha;
    
    [SerializeField]int nspecialmissionstp;
    
    [SerializeField]int nspecialshop;
    
    [SerializeField]int nupgradeghem;
    
    [SerializeField]int nviplevel;
    #region property

    /// <summary>
    /// The properties add no state and no range checks, so negative or out-of-order values from the
    /// sheet pass through unchanged to whatever reads them.
    /// </summary>
    [ExposePropertyAttribute]
    public int nAccVIPPoint
    {
        get
        {
            return naccvippoint;
        }
        set
        {
            naccvippoint = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCashBonus
    {
        get
        {
            return ncashbonus;
        }
        set
        {
            ncashbonus = value;
        }
    }

    [ExposePropertyAttribute]
    public int nDailyCashGacha
    {
        get
        {
            return ndailycashgacha;
        }
        set
        {
            ndailycashgacha = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGhemBonus
    {
        get
        {
            return nghembonus;
        }
        set
        {
            nghembonus = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGirlCashGiftCnt
    {
        get
        {
            return ngirlcashgiftcnt;
        }
        set
        {
            ngirlcashgiftcnt = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGirlCooltimeRate
    {
        get
        {
            return ngirlcooltimerate;
        }
        set
        {
            ngirlcooltimerate = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaxFP
    {
        get
        {
            return nmaxfp;
        }
        set
        {
            nmaxfp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaxHaveCard
    {
        get
        {
            return nmaxhavecard;
        }
        set
        {
            nmaxhavecard = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaxSTP
    {
        get
        {
            return nmaxstp;
        }
        set
        {
            nmaxstp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRaidCashReset
    {
        get
        {
            return nraidcashreset;
        }
        set
        {
            nraidcashreset = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSpecialGacha
    {
        get
        {
            return nspecialgacha;
        }
        set
        {
            nspecialgacha = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSpecialMissionSTP
    {
        get
        {
            return nspecialmissionstp;
        }
        set
        {
            nspecialmissionstp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSpecialShop
    {
        get
        {
            return nspecialshop;
        }
        set
        {
            nspecialshop = value;
        }
    }

    [ExposePropertyAttribute]
    public int nUpgradeGhem
    {
        get
        {
            return nupgradeghem;
        }
        set
        {
            nupgradeghem = value;
        }
    }

    /// <summary>
    /// nVIPLevel is a stored value of its own; nothing in this class ties it to the row's position
    /// in dataArray or keeps it unique across rows.
    /// </summary>
    [ExposePropertyAttribute]
    public int nVIPLevel
    {
        get
        {
            return nviplevel;
        }
        set
        {
            nviplevel = value;
        }
    }
    #endregion

}
