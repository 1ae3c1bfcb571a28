/*
 * Holds one row of the GirlEventInfoz asset's dataArray: eight int fields that Unity serializes
 * into the asset. Each is exposed through a capitalized property whose getter and setter touch
 * only that field. Other data is referenced only by the numbers stored here, and nothing in the
 * class looks them up.
 */
using UnityEngine;

/// <summary>
/// One event of a girl: its type, favour range, background, present and first script line.
/// </summary>
[System.Serializable]
public class GirlEventInfozData 
{
    
    [SerializeField]int nbackground;
    
    /// <summary>
    /// Max and min are separate fields, and the class does not check that min stays at or below
    /// max.
    /// </summary>
    [SerializeField]int nconditionfavormax;
    
    [SerializeField]int nconditionfavormin;
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// Holds a number only; the row does not keep the present's data itself.
    /// </summary>
    [SerializeField]int npresentidx;
    
    [SerializeField]int nstartscriptidx;
    
    /// <summary>
    /// No code here counts or limits this value; it changes only when the property is set.
    /// </summary>
    [SerializeField]int ntrycount;
    
    /// <summary>
    /// nType is a bare int with no enum, so the class accepts any value.
    /// </summary>
    [SerializeField]int ntype;
    #region property

    [ExposePropertyAttribute]
    public int nBackground
    {
        get
        {
            return nbackground;
        }
        set
        {
            nbackground = value;
        }
    }

    [ExposePropertyAttribute]
    public int nConditionFavorMax
    {
        get
        {
            return nconditionfavormax;
        }
        set
        {
            nconditionfavormax = value;
        }
    }

    [ExposePropertyAttribute]
    public int nConditionFavorMin
    {
        get
        {
            return nconditionfavormin;
        }
        set
        {
            nconditionfavormin = value;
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
    public int nPresentIdx
    {
        get
        {
            return npresentidx;
        }
        set
        {
            npresentidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStartScriptIdx
    {
        get
        {
            return nstartscriptidx;
        }
        set
        {
            nstartscriptidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTryCount
    {
        get
        {
            return ntrycount;
        }
        set
        {
            ntrycount = value;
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
    #endregion

}
