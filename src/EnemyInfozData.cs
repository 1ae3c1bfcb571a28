/*
 * Holds one row of the enemy table: each column is a private field that Unity serializes, paired
 * with a property marked with ExposePropertyAttribute so the inspector shows it. The properties
 * read and write their fields unchanged, so any value, including a negative number or a null name,
 * is stored as given.
 */
using UnityEngine;

/// <summary>
/// One enemy, found by the name of its prefab: its stats, its model and its first moving and firing phases.
/// </summary>
[System.Serializable]
public class EnemyInfozData 
{
    
    [SerializeField]int ndamage;
    
    [SerializeField]int ndefence;
    
    [SerializeField]int nhp;
    
    [SerializeField]int nidx;
    
    [SerializeField]int ninitbulletphaseidx;
    
    /// <summary>
    /// EnemyPhaseGameData.GetEnemyPhase takes a plain array position and returns null below zero or
    /// at or past the row count, and phase rows carry no index column, so a starting phase passed
    /// there counts phase rows from zero.
    /// </summary>
    [SerializeField]int ninitphaseidx;
    
    [SerializeField]string szmodelassetname;
    
    [SerializeField]string szmodelbundlename;
    
    /// <summary>
    /// The lookup key of EnemyGameData.GetEnemy, compared with ==, so case and spaces must match
    /// exactly, and a later row with the same name is never found by that lookup.
    /// </summary>
    [SerializeField]string szname;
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
    public int nDefence
    {
        get
        {
            return ndefence;
        }
        set
        {
            ndefence = value;
        }
    }

    [ExposePropertyAttribute]
    public int nHp
    {
        get
        {
            return nhp;
        }
        set
        {
            nhp = value;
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
    public int nInitBulletPhaseIdx
    {
        get
        {
            return ninitbulletphaseidx;
        }
        set
        {
            ninitbulletphaseidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nInitPhaseIdx
    {
        get
        {
            return ninitphaseidx;
        }
        set
        {
            ninitphaseidx = value;
        }
    }

    [ExposePropertyAttribute]
    public string szModelAssetName
    {
        get
        {
            return szmodelassetname;
        }
        set
        {
            szmodelassetname = value;
        }
    }

    [ExposePropertyAttribute]
    public string szModelBundleName
    {
        get
        {
            return szmodelbundlename;
        }
        set
        {
            szmodelbundlename = value;
        }
    }

    [ExposePropertyAttribute]
    public string szName
    {
        get
        {
            return szname;
        }
        set
        {
            szname = value;
        }
    }
    #endregion

}
