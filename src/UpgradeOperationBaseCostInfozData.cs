/*
 * Carries one row of the UpgradeOperationBaseCostInfoz asset's dataArray: a cash cost, six event
 * values numbered 0 to 5 and a level, each in a serialized int field behind a pass-through
 * property. Which level the row belongs to comes only from nLevel; the row's index in the array is
 * not tied to it.
 */
using UnityEngine;

/// <summary>
/// The cash cost and event values of one operation base level.
/// </summary>
[System.Serializable]
public class UpgradeOperationBaseCostInfozData 
{
    
    [SerializeField]int ncash;
    
    /// <summary>
    /// Event values count from 0, unlike the star costs of the other cost rows which count from 1,
    /// so neventvalue5 is the sixth value.
    /// </summary>
    [SerializeField]int neventvalue0;
    
    [SerializeField]int neventvalue1;
    
    [SerializeField]int neventvalue2;
    
    [SerializeField]int neventvalue3;
    
    [SerializeField]int neventvalue4;
    
    [SerializeField]int neventvalue5;
    
    /// <summary>
    /// Unity matches saved values by field name, not by field order, so nlevel coming last changes
    /// nothing in saved assets.
    /// </summary>
    [SerializeField]int nlevel;
    #region property

    /// <summary>
    /// The setter accepts any int; nothing here keeps cash non-negative or rising with nLevel.
    /// </summary>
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
    public int nEventValue0
    {
        get
        {
            return neventvalue0;
        }
        set
        {
            neventvalue0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEventValue1
    {
        get
        {
            return neventvalue1;
        }
        set
        {
            neventvalue1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEventValue2
    {
        get
        {
            return neventvalue2;
        }
        set
        {
            neventvalue2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEventValue3
    {
        get
        {
            return neventvalue3;
        }
        set
        {
            neventvalue3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEventValue4
    {
        get
        {
            return neventvalue4;
        }
        set
        {
            neventvalue4 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEventValue5
    {
        get
        {
            return neventvalue5;
        }
        set
        {
            neventvalue5 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nLevel
    {
        get
        {
            return nlevel;
        }
        set
        {
            nlevel = value;
        }
    }
    #endregion

}
