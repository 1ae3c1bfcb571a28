/*
 * A serializable table row whose two private saved fields are read and written through properties;
 * AdRewardGameData returns rows by array position, not by nIdx.
 */
using UnityEngine;

/// <summary>
/// One reward for watching an advertisement.
/// </summary>
[System.Serializable]
public class AdRewardInfozData 
{
    
    [SerializeField]int neventvalue;
    
    [SerializeField]int nidx;
    #region property

    [ExposePropertyAttribute]
    public int nEventValue
    {
        get
        {
            return neventvalue;
        }
        set
        {
            neventvalue = value;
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
    #endregion

}
