/*
 * Holds one row of the popup table, kept in PopupInfoz.dataArray: an action and a target index, a
 * position, a texture name, and a start date and an end date, each split into year, month and day
 * ints. Its properties pass values through unchanged.
 */
using UnityEngine;

/// <summary>
/// One notice popup of the main menu: its dates, position, texture and action.
/// </summary>
[System.Serializable]
public class PopupInfozData 
{
    
    [SerializeField]int naction;
    
    /// <summary>
    /// The date parts are stored apart and nothing here checks them. A day past the end of its
    /// month, or an end date before the start date, is kept as given, so any code that builds a
    /// date from these parts must handle that.
    /// </summary>
    [SerializeField]int nend_day;
    
    [SerializeField]int nend_month;
    
    [SerializeField]int nend_year;
    
    /// <summary>
    /// Unity matches serialized fields by name, so renaming any of these fields loses the values
    /// stored under the old name in existing assets.
    /// </summary>
    [SerializeField]int nidx;
    
    [SerializeField]int npos;
    
    [SerializeField]int nstart_day;
    
    [SerializeField]int nstart_month;
    
    [SerializeField]int nstart_year;
    
    [SerializeField]int ntargetidx;
    
    [SerializeField]string sztexturename;
    #region property

    [ExposePropertyAttribute]
    public int nAction
    {
        get
        {
            return naction;
        }
        set
        {
            naction = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnd_Day
    {
        get
        {
            return nend_day;
        }
        set
        {
            nend_day = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnd_Month
    {
        get
        {
            return nend_month;
        }
        set
        {
            nend_month = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnd_Year
    {
        get
        {
            return nend_year;
        }
        set
        {
            nend_year = value;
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
    public int nPos
    {
        get
        {
            return npos;
        }
        set
        {
            npos = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStart_Day
    {
        get
        {
            return nstart_day;
        }
        set
        {
            nstart_day = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStart_Month
    {
        get
        {
            return nstart_month;
        }
        set
        {
            nstart_month = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStart_Year
    {
        get
        {
            return nstart_year;
        }
        set
        {
            nstart_year = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTargetIdx
    {
        get
        {
            return ntargetidx;
        }
        set
        {
            ntargetidx = value;
        }
    }

    /// <summary>
    /// Returned exactly as stored; the property does not check that a texture of this name exists.
    /// </summary>
    [ExposePropertyAttribute]
    public string szTextureName
    {
        get
        {
            return sztexturename;
        }
        set
        {
            sztexturename = value;
        }
    }
    #endregion

}
