/*
 * Carries one row of the UpgradeEvadeSkillCostInfoz asset's dataArray: a level and ten costs held
 * as separate numbered fields, nStarCash1 to nStarCash5 and nStarGhem1 to nStarGhem5, rather than
 * arrays. No member turns a star number into its field, so that choice falls to the code reading
 * the row, and a star below 1 or above 5 has no cost here. Each property simply reads or writes
 * its field.
 */
using UnityEngine;

/// <summary>
/// The cash and ghem cost of raising the evade skill to one level, per card star.
/// </summary>
[System.Serializable]
public class UpgradeEvadeSkillCostInfozData 
{
    
    /// <summary>
    /// nlevel carries no ordering rule; rows are not sorted or checked for missing or repeated
    /// levels.
    /// </summary>
    [SerializeField]int nlevel;
    
    /// <summary>
    /// The trailing digit is the card's star count: nstarcash2 with nstarghem2 is the cost for a
    /// two-star card.
    /// </summary>
    [SerializeField]int nstarcash1;
    
    [SerializeField]int nstarcash2;
    
    [SerializeField]int nstarcash3;
    
    [SerializeField]int nstarcash4;
    
    [SerializeField]int nstarcash5;
    
    [SerializeField]int nstarghem1;
    
    [SerializeField]int nstarghem2;
    
    [SerializeField]int nstarghem3;
    
    [SerializeField]int nstarghem4;
    
    /// <summary>
    /// Unity matches saved values to these eleven fields by name, so renaming one drops the value
    /// stored in existing assets and leaves the field at 0.
    /// </summary>
    [SerializeField]int nstarghem5;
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
    /// The getter returns the field as it is and the setter overwrites it, so zero or negative
    /// costs pass through.
    /// </summary>
    [ExposePropertyAttribute]
    public int nStarCash1
    {
        get
        {
            return nstarcash1;
        }
        set
        {
            nstarcash1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarCash2
    {
        get
        {
            return nstarcash2;
        }
        set
        {
            nstarcash2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarCash3
    {
        get
        {
            return nstarcash3;
        }
        set
        {
            nstarcash3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarCash4
    {
        get
        {
            return nstarcash4;
        }
        set
        {
            nstarcash4 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarCash5
    {
        get
        {
            return nstarcash5;
        }
        set
        {
            nstarcash5 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarGhem1
    {
        get
        {
            return nstarghem1;
        }
        set
        {
            nstarghem1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarGhem2
    {
        get
        {
            return nstarghem2;
        }
        set
        {
            nstarghem2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarGhem3
    {
        get
        {
            return nstarghem3;
        }
        set
        {
            nstarghem3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStarGhem4
    {
        get
        {
            return nstarghem4;
        }
        set
        {
            nstarghem4 = value;
        }
    }

    /// <summary>
    /// Cash and ghem properties run in parallel by star number; renumbering one group alone would
    /// pair costs from different stars.
    /// </summary>
    [ExposePropertyAttribute]
    public int nStarGhem5
    {
        get
        {
            return nstarghem5;
        }
        set
        {
            nstarghem5 = value;
        }
    }
    #endregion

}
