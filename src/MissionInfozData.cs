/*
 * A serializable row of the mission table. Each private lower-case field is what Unity stores, and
 * the property of the same name in table casing reads and writes that field directly, with no
 * checks or conversion. Unity keeps serialized values under the field name, so renaming a field
 * makes existing assets lose that column's value. Properties carry ExposePropertyAttribute, as the
 * table asset's own properties do.
 */
using UnityEngine;

/// <summary>
/// One mission: its type, stage and number, stamina, level and reward, and what its stage asset shows (boss, element, background, enemy elements).
/// </summary>
[System.Serializable]
public class MissionInfozData 
{
    
    /// <summary>
    /// The only float column of the row; every other column is an int except the background asset
    /// name.
    /// </summary>
    [SerializeField]float fbgposy;
    
    [SerializeField]int nbaselevel;
    
    [SerializeField]int nbosscleartime;
    
    [SerializeField]int nbossformationnum;
    
    [SerializeField]int nbossidx;
    
    /// <summary>
    /// An index into another table, kept as a plain int; the row itself never checks it.
    /// </summary>
    [SerializeField]int ncheckopenconditionidx;
    
    [SerializeField]int nelementaltype;
    
    [SerializeField]int nhidden;
    
    /// <summary>
    /// The row's own table index, separate from the stage and mission numbers below.
    /// </summary>
    [SerializeField]int nidx;
    
    /// <summary>
    /// Mission type, stage number and mission number are also columns of MissionValueInfozData,
    /// which adds a formation number to them.
    /// </summary>
    [SerializeField]int nmissionnum;
    
    /// <summary>
    /// Holds the number of a MissionType value, and callers compare it with (int)MissionType. For
    /// example, a value of 3 is MT_CHALLENGE and 7 is MT_ARBEIT.
    /// </summary>
    [SerializeField]int nmissiontype;
    
    [SerializeField]int nneedstp;
    
    /// <summary>
    /// There are three fixed slots for the pattern's enemy elements, stored as ints.
    /// MissionData.Pattern holds the same kind of information as a List of Elemental.
    /// </summary>
    [SerializeField]int npatternelemental0;
    
    [SerializeField]int npatternelemental1;
    
    [SerializeField]int npatternelemental2;
    
    [SerializeField]int nrewardinfoidx;
    
    [SerializeField]int nstagenum;
    
    /// <summary>
    /// The only string column of the row; it pairs with fbgposy, the float column at the top.
    /// </summary>
    [SerializeField]string szbackgroundassetname;
    #region property

    /// <summary>
    /// Each accessor here and below only returns or stores its backing field, so a value set
    /// through a property is what Unity serializes.
    /// </summary>
    [ExposePropertyAttribute]
    public float fBgPosY
    {
        get
        {
            return fbgposy;
        }
        set
        {
            fbgposy = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBaseLevel
    {
        get
        {
            return nbaselevel;
        }
        set
        {
            nbaselevel = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBossClearTime
    {
        get
        {
            return nbosscleartime;
        }
        set
        {
            nbosscleartime = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBossFormationNum
    {
        get
        {
            return nbossformationnum;
        }
        set
        {
            nbossformationnum = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBossIdx
    {
        get
        {
            return nbossidx;
        }
        set
        {
            nbossidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCheckOpenConditionIdx
    {
        get
        {
            return ncheckopenconditionidx;
        }
        set
        {
            ncheckopenconditionidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nElementalType
    {
        get
        {
            return nelementaltype;
        }
        set
        {
            nelementaltype = value;
        }
    }

    [ExposePropertyAttribute]
    public int nHidden
    {
        get
        {
            return nhidden;
        }
        set
        {
            nhidden = value;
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
    public int nNeedSTP
    {
        get
        {
            return nneedstp;
        }
        set
        {
            nneedstp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPatternElemental0
    {
        get
        {
            return npatternelemental0;
        }
        set
        {
            npatternelemental0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPatternElemental1
    {
        get
        {
            return npatternelemental1;
        }
        set
        {
            npatternelemental1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPatternElemental2
    {
        get
        {
            return npatternelemental2;
        }
        set
        {
            npatternelemental2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardInfoIdx
    {
        get
        {
            return nrewardinfoidx;
        }
        set
        {
            nrewardinfoidx = value;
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

    [ExposePropertyAttribute]
    public string szBackgroundAssetName
    {
        get
        {
            return szbackgroundassetname;
        }
        set
        {
            szbackgroundassetname = value;
        }
    }
    #endregion

}
