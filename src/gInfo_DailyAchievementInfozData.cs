/*
 * Holds one imported schedule row as plain ints that Unity serializes inside the
 * gInfo_DailyAchievementInfoz asset's dataArray. Each value is read and written through a
 * pass-through property without checks.
 */
using UnityEngine;

/// <summary>
/// One day's daily achievement as the server schedules it.
/// </summary>
[System.Serializable]
public class gInfo_DailyAchievementInfozData 
{
    
    [SerializeField]int ndailyachievementinfozidx;
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// nIsApply is an int rather than a bool, so any value is stored as given, and how it is read
    /// is left to the code using it.
    /// </summary>
    [SerializeField]int nisapply;
    
    /// <summary>
    /// The start date is kept as three separate ints; nothing here checks that they form a real
    /// date, such as day 31 in a 30-day month.
    /// </summary>
    [SerializeField]int nstart_day;
    
    [SerializeField]int nstart_month;
    
    [SerializeField]int nstart_year;
    #region property

    [ExposePropertyAttribute]
    public int nDailyAchievementInfozIdx
    {
        get
        {
            return ndailyachievementinfozidx;
        }
        set
        {
            ndailyachievementinfozidx = value;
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
    public int nIsApply
    {
        get
        {
            return nisapply;
        }
        set
        {
            nisapply = value;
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
    #endregion

}
