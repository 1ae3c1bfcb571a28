/*
 * Holds one set deck row in ten private fields that Unity serializes through [SerializeField].
 * Each public property is a plain getter and setter over the field with the same name in lower
 * case. There are no range, null or duplicate checks, so any int is stored as given.
 */
using UnityEngine;

/// <summary>
/// One set deck: the five cards that make it and the bonus it gives.
/// </summary>
[System.Serializable]
public class SetDeckInfozData 
{
    
    [SerializeField]int nclass;
    
    /// <summary>
    /// The five card indices are separate fields rather than an array, so reading the whole deck
    /// means taking nPlayingCardIdx0 through nPlayingCardIdx4 one by one.
    /// </summary>
    [SerializeField]int nplayingcardidx0;
    
    [SerializeField]int nplayingcardidx1;
    
    [SerializeField]int nplayingcardidx2;
    
    [SerializeField]int nplayingcardidx3;
    
    [SerializeField]int nplayingcardidx4;
    
    /// <summary>
    /// nSkillIdx, nType, nVar1 and nVar2 are stored exactly as imported, and this class neither
    /// interprets nor checks them.
    /// </summary>
    [SerializeField]int nskillidx;
    
    [SerializeField]int ntype;
    
    [SerializeField]int nvar1;
    
    [SerializeField]int nvar2;
    #region property

    [ExposePropertyAttribute]
    public int nClass
    {
        get
        {
            return nclass;
        }
        // Negative or out-of-range values are accepted here as well.
        set
        {
            nclass = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPlayingCardIdx0
    {
        get
        {
            return nplayingcardidx0;
        }
        set
        {
            nplayingcardidx0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPlayingCardIdx1
    {
        get
        {
            return nplayingcardidx1;
        }
        set
        {
            nplayingcardidx1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPlayingCardIdx2
    {
        get
        {
            return nplayingcardidx2;
        }
        set
        {
            nplayingcardidx2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPlayingCardIdx3
    {
        get
        {
            return nplayingcardidx3;
        }
        set
        {
            nplayingcardidx3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPlayingCardIdx4
    {
        get
        {
            return nplayingcardidx4;
        }
        set
        {
            nplayingcardidx4 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSkillIdx
    {
        get
        {
            return nskillidx;
        }
        set
        {
            nskillidx = value;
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

    /// <summary>
    /// nVar1 and nVar2 are two plain ints with no meaning fixed in this class, and a zero is kept
    /// as zero rather than treated as unset.
    /// </summary>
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
