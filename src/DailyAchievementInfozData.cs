/*
 * One daily achievement row: a condition type and value and six reward fields. Unity fills the
 * private fields and the properties return and set them unchanged.
 * DailyAchievementGameData.GetDailyAcheievement finds a row by its position in the array,
 * returning null outside it, so a row's nIdx does not decide which row a lookup gets.
 */
using UnityEngine;

/// <summary>
/// One daily achievement: its condition type and value, and the rewards for clearing it.
/// </summary>
[System.Serializable]
public class DailyAchievementInfozData 
{
    
    /// <summary>
    /// The cash, experience, FP and ghem rewards are plain counts kept as stored, with no check
    /// against zero or negative values here.
    /// </summary>
    [SerializeField]int ncash;
    
    [SerializeField]int nexp;
    
    [SerializeField]int nfp;
    
    [SerializeField]int nghem;
    
    [SerializeField]int nidx;
    
    [SerializeField]int nitemidx;
    
    [SerializeField]int nplayertitleidx;
    
    /// <summary>
    /// Holds the numeric kind of achievement; DailyWeeklyAchievementType numbers its kinds from 0
    /// to 23 in declaration order.
    /// </summary>
    [SerializeField]int ntype;
    
    /// <summary>
    /// The condition's value, stored as an int with no range check.
    /// </summary>
    [SerializeField]int nvalue0;
    #region property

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
    public int nExp
    {
        get
        {
            return nexp;
        }
        set
        {
            nexp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nFP
    {
        get
        {
            return nfp;
        }
        set
        {
            nfp = value;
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
    public int nItemIdx
    {
        get
        {
            return nitemidx;
        }
        set
        {
            nitemidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPlayerTitleIdx
    {
        get
        {
            return nplayertitleidx;
        }
        set
        {
            nplayertitleidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nType
    {
        get
        {
            return ntype;
        }
        set
        {
            ntype = value;
        }
    }

    [ExposePropertyAttribute]
    public int nValue0
    {
        get
        {
            return nvalue0;
        }
        set
        {
            nvalue0 = value;
        }
    }
    #endregion

}
