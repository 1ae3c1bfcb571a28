/*
 * A serializable row of enemy HP and damage factors. Private fields are what Unity stores, and
 * same-named properties read and write them directly. Renaming a field loses its stored value in
 * existing assets.
 */
using UnityEngine;

/// <summary>
/// Enemy HP and damage factors of one formation of a mission.
/// </summary>
[System.Serializable]
public class MissionValueInfozData 
{
    
    [SerializeField]float fdamagefactor;
    
    [SerializeField]float fhpfactor;
    
    /// <summary>
    /// The formation number joins mission type, stage number and mission number, the three columns
    /// MissionInfozData also has. This lets one mission carry a separate factor pair for each
    /// formation.
    /// </summary>
    [SerializeField]int nformationnum;
    
    [SerializeField]int nmissionnum;
    
    [SerializeField]int nmissiontype;
    
    [SerializeField]int nstagenum;
    #region property

    [ExposePropertyAttribute]
    public float fDamageFactor
    {
        get
        {
            return fdamagefactor;
        }
        set
        {
            fdamagefactor = value;
        }
    }

    [ExposePropertyAttribute]
    public float fHpFactor
    {
        get
        {
            return fhpfactor;
        }
        set
        {
            fhpfactor = value;
        }
    }

    [ExposePropertyAttribute]
    public int nFormationNum
    {
        get
        {
            return nformationnum;
        }
        set
        {
            nformationnum = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMissionNum
    {
        get
        {
            return nmissionnum;
        }
        set
        {
            nmissionnum = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMissionType
    {
        get
        {
            return nmissiontype;
        }
        set
        {
            nmissiontype = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStageNum
    {
        get
        {
            return nstagenum;
        }
        set
        {
            nstagenum = value;
        }
    }
    #endregion

}
