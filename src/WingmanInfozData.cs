/*
 * Holds one wingman's imported weapon values, which WingmanBase reads through these pass-through
 * properties when it is set up and when it fires.
 */
using UnityEngine;

/// <summary>
/// One wingman's weapon: bullets and delays.
/// </summary>
[System.Serializable]
public class WingmanInfozData 
{
    
    [SerializeField]float fdamagefactor;
    
    [SerializeField]float flongdelay;
    
    [SerializeField]int nbulletnum;
    
    [SerializeField]int nbulletrepeat;
    #region property

    [ExposePropertyAttribute]
    public float fDamageFactor
    {
        get
        {
            return fdamagefactor;
        }
        set
        {
            fdamagefactor = value;
        }
    }

    /// <summary>
    /// WingmanBase floors nBulletNum and nBulletRepeat at 1 and fLongDelay at 0.1 s; with
    /// nBulletRepeat 3 and fLongDelay 1.5, it fires three volleys 0.1 s apart, then waits 1.5 s.
    /// </summary>
    [ExposePropertyAttribute]
    public float fLongDelay
    {
        get
        {
            return flongdelay;
        }
        set
        {
            flongdelay = value;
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
    public int nBulletRepeat
    {
        get
        {
            return nbulletrepeat;
        }
        set
        {
            nbulletrepeat = value;
        }
    }
    #endregion

}
