/*
 * One row of the enemy bullet pattern table. Unity fills the private fields, the properties pass
 * them through unchanged, and BulletPattern.InitInfo copies every property except nIdx onto a
 * BulletPattern of the same shape. BulletPatternGameData.GetBulletPattern finds a row by its
 * position in the array, not by this row's nIdx.
 */
using UnityEngine;

/// <summary>
/// One enemy bullet pattern: how many bullets, at which angles and speeds, and how they split.
/// </summary>
[System.Serializable]
public class BulletPatternInfozData 
{
    
    /// <summary>
    /// Copied into BulletPattern.accel; the row itself sets no limit or unit on it.
    /// </summary>
    [SerializeField]float faccel;
    
    [SerializeField]float fangle;
    
    [SerializeField]float fanglegap;
    
    [SerializeField]float frepeatdelay;
    
    [SerializeField]float fspeed;
    
    [SerializeField]float fsplittime;
    
    /// <summary>
    /// Copied as is into BulletPattern.bulletNum, whose default of 1 only holds when no row is
    /// copied; a row with zero here sets zero.
    /// </summary>
    [SerializeField]int nbulletnum;
    
    [SerializeField]int nbullettype;
    
    /// <summary>
    /// Read neither by InitInfo nor by GetBulletPattern, so a row whose nIdx differs from its array
    /// position is still found by its position.
    /// </summary>
    [SerializeField]int nidx;
    
    [SerializeField]int nrepeat;
    
    /// <summary>
    /// Copied into BulletPattern.splitPatternIdx, whose default is -1; as an index into this table,
    /// any value outside it makes GetBulletPattern return null.
    /// </summary>
    [SerializeField]int nsplitpatternidx;
    #region property

    [ExposePropertyAttribute]
    public float fAccel
    {
        get
        {
            return faccel;
        }
        set
        {
            faccel = value;
        }
    }

    [ExposePropertyAttribute]
    public float fAngle
    {
        get
        {
            return fangle;
        }
        set
        {
            fangle = value;
        }
    }

    [ExposePropertyAttribute]
    public float fAngleGap
    {
        get
        {
            return fanglegap;
        }
        set
        {
            fanglegap = value;
        }
    }

    [ExposePropertyAttribute]
    public float fRepeatDelay
    {
        get
        {
            return frepeatdelay;
        }
        set
        {
            frepeatdelay = value;
        }
    }

    [ExposePropertyAttribute]
    public float fSpeed
    {
        get
        {
            return fspeed;
        }
        set
        {
            fspeed = value;
        }
    }

    [ExposePropertyAttribute]
    public float fSplitTime
    {
        get
        {
            return fsplittime;
        }
        set
        {
            fsplittime = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBulletNum
    {
        get
        {
            return nbulletnum;
        }
        set
        {
            nbulletnum = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBulletType
    {
        get
        {
            return nbullettype;
        }
        set
        {
            nbullettype = value;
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
    public int nRepeat
    {
        get
        {
            return nrepeat;
        }
        set
        {
            nrepeat = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSplitPatternIdx
    {
        get
        {
            return nsplitpatternidx;
        }
        set
        {
            nsplitpatternidx = value;
        }
    }
    #endregion

}
