/*
 * Carries one row of the TutorialInfoz asset's dataArray as two serialized ints, each exposed
 * through a pass-through property.
 */
using UnityEngine;

/// <summary>
/// One tutorial group and the group after it.
/// </summary>
[System.Serializable]
public class TutorialInfozData 
{
    
    [SerializeField]int ngroupidx;
    
    [SerializeField]int nnextgroupidx;
    #region property

    [ExposePropertyAttribute]
    public int nGroupIdx
    {
        get
        {
            return ngroupidx;
        }
        set
        {
            ngroupidx = value;
        }
    }

    /// <summary>
    /// Nothing here checks that nNextGroupIdx matches some row's nGroupIdx, or that following the
    /// links ever ends.
    /// </summary>
    [ExposePropertyAttribute]
    public int nNextGroupIdx
    {
        get
        {
            return nnextgroupidx;
        }
        set
        {
            nnextgroupidx = value;
        }
    }
    #endregion

}
