/*
 * Carries one row of the UpgradeMaterialCostInfoz asset's dataArray as six ints, nStar1 to nStar6,
 * one per star, each behind a pass-through property. Unlike the skill and wingman cost rows it has
 * six star columns, no level column and no cash or ghem split.
 */
using UnityEngine;

/// <summary>
/// The cost of using a material card, per star.
/// </summary>
[System.Serializable]
public class UpgradeMaterialCostInfozData 
{
    
    /// <summary>
    /// No member maps a star number to its field, so a star of 0 or above 6 has no cost here.
    /// </summary>
    [SerializeField]int nstar1;
    
    [SerializeField]int nstar2;
    
    [SerializeField]int nstar3;
    
    [SerializeField]int nstar4;
    
    [SerializeField]int nstar5;
    
    [SerializeField]int nstar6;
    #region property

    [ExposePropertyAttribute]
    public int nStar1
    {
        get
        {
            return nstar1;
        }
        set
        {
            nstar1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStar2
    {
        get
        {
            return nstar2;
        }
        set
        {
            nstar2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStar3
    {
        get
        {
            return nstar3;
        }
        set
        {
            nstar3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStar4
    {
        get
        {
            return nstar4;
        }
        set
        {
            nstar4 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStar5
    {
        get
        {
            return nstar5;
        }
        set
        {
            nstar5 = value;
        }
    }

    /// <summary>
    /// The setter stores any int, so a zero or negative cost is kept as given.
    /// </summary>
    [ExposePropertyAttribute]
    public int nStar6
    {
        get
        {
            return nstar6;
        }
        set
        {
            nstar6 = value;
        }
    }
    #endregion

}
