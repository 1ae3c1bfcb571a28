/*
 * One phase of an enemy's firing, with its times, count, launcher and pattern indices. Unity fills
 * the private fields and the properties pass them through unchanged.
 * BulletPhaseGameData.GetBulletPhase finds a row by its array position, not by any field of the
 * row.
 */
using UnityEngine;

/// <summary>
/// One phase of an enemy's firing: the pattern shot, from which launcher, when and how often, and the phase that follows.
/// </summary>
[System.Serializable]
public class BulletPhaseInfozData 
{
    
    /// <summary>
    /// The end time is kept apart from the start time; this row checks neither their order nor
    /// their range.
    /// </summary>
    [SerializeField]float fendtime;
    
    [SerializeField]float fperiod;
    
    [SerializeField]float fstarttime;
    
    /// <summary>
    /// GetBulletPattern returns null for any index outside the pattern table.
    /// </summary>
    [SerializeField]int nbulletpatternidx;
    
    [SerializeField]int ncount;
    
    [SerializeField]int nlauncheridx;
    
    /// <summary>
    /// GetBulletPhase gives null for a value below zero or past the end of the table, so such a
    /// value leads to no phase there.
    /// </summary>
    [SerializeField]int nnextbulletphase;
    #region property

    [ExposePropertyAttribute]
    public float fEndTime
    {
        get
        {
            return fendtime;
        }
        set
        {
            fendtime = value;
        }
    }

    [ExposePropertyAttribute]
    public float fPeriod
    {
        get
        {
            return fperiod;
        }
        set
        {
            fperiod = value;
        }
    }

    [ExposePropertyAttribute]
    public float fStartTime
    {
        get
        {
            return fstarttime;
        }
        set
        {
            fstarttime = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBulletPatternIdx
    {
        get
        {
            return nbulletpatternidx;
        }
        set
        {
            nbulletpatternidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCount
    {
        get
        {
            return ncount;
        }
        set
        {
            ncount = value;
        }
    }

    [ExposePropertyAttribute]
    public int nLauncherIdx
    {
        get
        {
            return nlauncheridx;
        }
        set
        {
            nlauncheridx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nNextBulletPhase
    {
        get
        {
            return nnextbulletphase;
        }
        set
        {
            nnextbulletphase = value;
        }
    }
    #endregion

}
