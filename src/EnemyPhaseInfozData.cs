/*
 * Holds one row of the enemy phase table as serialized private fields, each read and written
 * unchanged through a property marked for the inspector. The row has three transition slots,
 * numbered 0 to 2, each spread over three columns: a condition type, a condition value and a
 * target phase index, tied together only by the shared digit at the end of their names. Because
 * EnemyPhaseGameData looks rows up by array position, reordering or inserting rows shifts which
 * phase an index reaches.
 */
using UnityEngine;

/// <summary>
/// One moving phase of an enemy: its moving pattern and up to three conditions that switch to another phase.
/// </summary>
[System.Serializable]
public class EnemyPhaseInfozData 
{
    
    /// <summary>
    /// Each value pairs with the nTransitionConditionType column of the same digit; values are
    /// floats while types are ints, so how a value is read depends on its type.
    /// </summary>
    [SerializeField]float ftransitionconditionvalue0;
    
    [SerializeField]float ftransitionconditionvalue1;
    
    [SerializeField]float ftransitionconditionvalue2;
    
    [SerializeField]int nmovingpatternidx;
    
    [SerializeField]int ntransitionconditiontype0;
    
    [SerializeField]int ntransitionconditiontype1;
    
    [SerializeField]int ntransitionconditiontype2;
    
    /// <summary>
    /// Target phase of slot 0; EnemyPhaseGameData.GetEnemyPhase returns null for an index below
    /// zero or at or past the row count, e.g. 5 in a five-row table.
    /// </summary>
    [SerializeField]int ntransitionphaseidx0;
    
    [SerializeField]int ntransitionphaseidx1;
    
    [SerializeField]int ntransitionphaseidx2;
    #region property

    [ExposePropertyAttribute]
    public float fTransitionConditionValue0
    {
        get
        {
            return ftransitionconditionvalue0;
        }
        set
        {
            ftransitionconditionvalue0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fTransitionConditionValue1
    {
        get
        {
            return ftransitionconditionvalue1;
        }
        set
        {
            ftransitionconditionvalue1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fTransitionConditionValue2
    {
        get
        {
            return ftransitionconditionvalue2;
        }
        set
        {
            ftransitionconditionvalue2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMovingPatternIdx
    {
        get
        {
            return nmovingpatternidx;
        }
        set
        {
            nmovingpatternidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTransitionConditionType0
    {
        get
        {
            return ntransitionconditiontype0;
        }
        set
        {
            ntransitionconditiontype0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTransitionConditionType1
    {
        get
        {
            return ntransitionconditiontype1;
        }
        set
        {
            ntransitionconditiontype1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTransitionConditionType2
    {
        get
        {
            return ntransitionconditiontype2;
        }
        set
        {
            ntransitionconditiontype2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTransitionPhaseIdx0
    {
        get
        {
            return ntransitionphaseidx0;
        }
        set
        {
            ntransitionphaseidx0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTransitionPhaseIdx1
    {
        get
        {
            return ntransitionphaseidx1;
        }
        set
        {
            ntransitionphaseidx1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTransitionPhaseIdx2
    {
        get
        {
            return ntransitionphaseidx2;
        }
        set
        {
            ntransitionphaseidx2 = value;
        }
    }
    #endregion

}
