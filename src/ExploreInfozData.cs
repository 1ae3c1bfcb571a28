/*
 * Holds one exploration area row as serialized private fields, each read and written unchanged
 * through a property marked for the inspector. Four duration slots, numbered 0 to 3, are spread
 * over parallel columns: nTime, nCardExp, nNeedGhem and nRewardInfoIdx, with slot n in the columns
 * carrying digit n. Nothing but that digit ties a slot's columns together, so code picking a slot
 * reads all four with the same digit. nNeedSTP, nQuickCashPerHour, nStar and nIdx hold one value
 * for the whole area. ExploreGameData returns rows by array position, not by nIdx.
 */
using UnityEngine;

/// <summary>
/// One exploration area: the stamina it needs, and per duration slot its time, card exp, ghem price and reward.
/// </summary>
[System.Serializable]
public class ExploreInfozData 
{
    
    /// <summary>
    /// Card exp of slot 0; slots 1 to 3 follow in the next three fields, in the same order as
    /// nTime0 to nTime3.
    /// </summary>
    [SerializeField]int ncardexp0;
    
    [SerializeField]int ncardexp1;
    
    [SerializeField]int ncardexp2;
    
    [SerializeField]int ncardexp3;
    
    /// <summary>
    /// Not read by ExploreGameData.GetExplore, which indexes the array directly; if rows are
    /// reordered, lookups follow the new order while nIdx keeps its value.
    /// </summary>
    [SerializeField]int nidx;
    
    /// <summary>
    /// Ghem price of slot 0; unlike nNeedSTP, which holds one value for the whole area, this column
    /// has one value per slot.
    /// </summary>
    [SerializeField]int nneedghem0;
    
    [SerializeField]int nneedghem1;
    
    [SerializeField]int nneedghem2;
    
    [SerializeField]int nneedghem3;
    
    [SerializeField]int nneedstp;
    
    [SerializeField]int nquickcashperhour;
    
    /// <summary>
    /// Reward of slot 0: the digit before the underscore is the slot, and the trailing _0 is the
    /// same in all four columns, so the row holds one reward per slot.
    /// </summary>
    [SerializeField]int nrewardinfoidx0_0;
    
    [SerializeField]int nrewardinfoidx1_0;
    
    [SerializeField]int nrewardinfoidx2_0;
    
    [SerializeField]int nrewardinfoidx3_0;
    
    [SerializeField]int nstar;
    
    /// <summary>
    /// Time of slot 0; nTime0 to nTime3 line up with the card exp, ghem and reward columns of the
    /// same digit.
    /// </summary>
    [SerializeField]int ntime0;
    
    [SerializeField]int ntime1;
    
    [SerializeField]int ntime2;
    
    [SerializeField]int ntime3;
    #region property

    [ExposePropertyAttribute]
    public int nCardExp0
    {
        get
        {
            return ncardexp0;
        }
        set
        {
            ncardexp0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCardExp1
    {
        get
        {
            return ncardexp1;
        }
        set
        {
            ncardexp1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCardExp2
    {
        get
        {
            return ncardexp2;
        }
        set
        {
            ncardexp2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCardExp3
    {
        get
        {
            return ncardexp3;
        }
        set
        {
            ncardexp3 = value;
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
    public int nNeedGhem0
    {
        get
        {
            return nneedghem0;
        }
        set
        {
            nneedghem0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nNeedGhem1
    {
        get
        {
            return nneedghem1;
        }
        set
        {
            nneedghem1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nNeedGhem2
    {
        get
        {
            return nneedghem2;
        }
        set
        {
            nneedghem2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nNeedGhem3
    {
        get
        {
            return nneedghem3;
        }
        set
        {
            nneedghem3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nNeedSTP
    {
        get
        {
            return nneedstp;
        }
        set
        {
            nneedstp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nQuickCashPerHour
    {
        get
        {
            return nquickcashperhour;
        }
        set
        {
            nquickcashperhour = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardInfoIdx0_0
    {
        get
        {
            return nrewardinfoidx0_0;
        }
        set
        {
            nrewardinfoidx0_0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardInfoIdx1_0
    {
        get
        {
            return nrewardinfoidx1_0;
        }
        set
        {
            nrewardinfoidx1_0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardInfoIdx2_0
    {
        get
        {
            return nrewardinfoidx2_0;
        }
        set
        {
            nrewardinfoidx2_0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardInfoIdx3_0
    {
        get
        {
            return nrewardinfoidx3_0;
        }
        set
        {
            nrewardinfoidx3_0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStar
    {
        get
        {
            return nstar;
        }
        set
        {
            nstar = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTime0
    {
        get
        {
            return ntime0;
        }
        set
        {
            ntime0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTime1
    {
        get
        {
            return ntime1;
        }
        set
        {
            ntime1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTime2
    {
        get
        {
            return ntime2;
        }
        set
        {
            ntime2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTime3
    {
        get
        {
            return ntime3;
        }
        set
        {
            ntime3 = value;
        }
    }
    #endregion

}
