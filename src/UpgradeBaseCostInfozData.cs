using UnityEngine;

/// <summary>
/// The ghem cost of one base upgrade.
/// </summary>
[System.Serializable]
public class UpgradeBaseCostInfozData 
{
    
    [SerializeField]int ncost_ghem;
    #region property

    [ExposePropertyAttribute]
    public int nCost_Ghem
    {
        get
        {
            return ncost_ghem;
        }
        set
        {
            ncost_ghem = value;
        }
    }
    #endregion

}
