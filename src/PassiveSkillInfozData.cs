/*
 * Keeps four ints as private fields that Unity serializes with the PassiveSkillInfoz asset. Each
 * sits behind a same-named property whose getter returns it and whose setter overwrites it without
 * checks.
 */
using UnityEngine;

/// <summary>
/// One passive skill: its type and values.
/// </summary>
[System.Serializable]
public class PassiveSkillInfozData 
{
    
    [SerializeField]int nstringidx;
    
    [SerializeField]int ntype;
    
    /// <summary>
    /// nvar1 and nvar2 are stored as raw ints, and nothing here bounds them or ties their values to
    /// ntype.
    /// </summary>
    [SerializeField]int nvar1;
    
    [SerializeField]int nvar2;
    #region property

    [ExposePropertyAttribute]
    public int nStringIdx
    {
        get
        {
            return nstringidx;
        }
        set
        {
            nstringidx = value;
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

    [ExposePropertyAttribute]
    public int nVar1
    {
        get
        {
            return nvar1;
        }
        set
        {
            nvar1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nVar2
    {
        get
        {
            return nvar2;
        }
        set
        {
            nvar2 = value;
        }
    }
    #endregion

}
