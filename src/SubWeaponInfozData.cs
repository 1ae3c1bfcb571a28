/*
 * Carries one row of the SubWeaponInfoz asset's dataArray as two serialized ints, nLevel and
 * nSubWeapon, each exposed through a pass-through property.
 */
using UnityEngine;

/// <summary>
/// One sub-weapon at one level.
/// </summary>
[System.Serializable]
public class SubWeaponInfozData 
{
    
    [SerializeField]int nlevel;
    
    [SerializeField]int nsubweapon;
    #region property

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

    /// <summary>
    /// Stored as a plain int with no range check against any list of sub weapons.
    /// </summary>
    [ExposePropertyAttribute]
    public int nSubWeapon
    {
        get
        {
            return nsubweapon;
        }
        set
        {
            nsubweapon = value;
        }
    }
    #endregion

}
