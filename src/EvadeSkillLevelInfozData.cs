/*
 * Holds one evade shot level row as serialized private fields, each read and written unchanged
 * through a property shown in the inspector.
 */
using UnityEngine;

/// <summary>
/// The evade shot at one level: how many bullets and how much damage.
/// </summary>
[System.Serializable]
public class EvadeSkillLevelInfozData 
{
    
    [SerializeField]int ndamage;
    
    /// <summary>
    /// Matched by EvadeSkillLevelGameData instead of array position, so rows may sit in any order,
    /// but only the first row of a repeated level is found.
    /// </summary>
    [SerializeField]int nlevel;
    
    [SerializeField]int nnum;
    #region property

    [ExposePropertyAttribute]
    public int nDamage
    {
        get
        {
            return ndamage;
        }
        set
        {
            ndamage = value;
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

    [ExposePropertyAttribute]
    public int nNum
    {
        get
        {
            return nnum;
        }
        set
        {
            nnum = value;
        }
    }
    #endregion

}
