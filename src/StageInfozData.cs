/*
 * Carries one row of the StageInfoz asset's dataArray as eleven int fields, each read and written
 * through a property whose name differs from its field only in capitalization. The properties pass
 * values straight through with no check, so any int, negative included, is stored as given.
 * Nothing ties nStageNum or nMissionType to the row's index in the array.
 */
using UnityEngine;

/// <summary>
/// One stage of a mission type and the card elements and types allowed in it.
/// </summary>
[System.Serializable]
public class StageInfozData 
{
    
    /// <summary>
    /// Unity saves each private field under its own name, so renaming one leaves the value saved in
    /// existing assets unread and the field at its default of 0.
    /// </summary>
    [SerializeField]int nenterac;
    
    [SerializeField]int nenterdark;
    
    [SerializeField]int nenterdb;
    
    [SerializeField]int nenterfire;
    
    [SerializeField]int nenterlight;
    
    [SerializeField]int nenternf;
    
    [SerializeField]int nentersf;
    
    [SerializeField]int nenterwater;
    
    [SerializeField]int nenterwood;
    
    /// <summary>
    /// nmissiontype and nstagenum are plain ints with no uniqueness rule here, so two rows may hold
    /// the same pair.
    /// </summary>
    [SerializeField]int nmissiontype;
    
    [SerializeField]int nstagenum;
    #region property

    /// <summary>
    /// Each getter returns its field unchanged and each setter overwrites it; every property below
    /// repeats this shape.
    /// </summary>
    [ExposePropertyAttribute]
    public int nEnterAC
    {
        get
        {
            return nenterac;
        }
        set
        {
            nenterac = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterDark
    {
        get
        {
            return nenterdark;
        }
        set
        {
            nenterdark = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterDB
    {
        get
        {
            return nenterdb;
        }
        set
        {
            nenterdb = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterFire
    {
        get
        {
            return nenterfire;
        }
        set
        {
            nenterfire = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterLight
    {
        get
        {
            return nenterlight;
        }
        set
        {
            nenterlight = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterNF
    {
        get
        {
            return nenternf;
        }
        set
        {
            nenternf = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterSF
    {
        get
        {
            return nentersf;
        }
        set
        {
            nentersf = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterWater
    {
        get
        {
            return nenterwater;
        }
        set
        {
            nenterwater = value;
        }
    }

    [ExposePropertyAttribute]
    public int nEnterWood
    {
        get
        {
            return nenterwood;
        }
        set
        {
            nenterwood = value;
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

    /// <summary>
    /// No range is kept, so a stage number of 0 or below is stored as set.
    /// </summary>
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
