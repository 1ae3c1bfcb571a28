/*
 * Holds one row of the playing card table as plain serialized fields, each paired with a property
 * that reads and writes it unchanged. PlayingCardInfoz keeps these rows in its dataArray. Readers
 * such as RaidFriendItem and ResourceManager get a row through
 * GameData.playingCards.GetPlayingCard and then read its properties. Nothing here checks ranges,
 * links between indexes or the sign of a value, so every rule on these numbers lives in the code
 * that reads them. [System.Serializable] lets Unity store the row inside the asset, because the
 * class is not itself a Unity object.
 */
using UnityEngine;

/// <summary>
/// One playing card: the girl and plane, element, stars, weapon and skill links, and evolution.
/// </summary>
[System.Serializable]
public class PlayingCardInfozData 
{
    
    /// <summary>
    /// Unity stores each private field marked [SerializeField] under its field name. Renaming one
    /// of these fields leaves the values in existing assets behind, and the renamed field loads
    /// with its default value instead.
    /// </summary>
    [SerializeField]float fbulletdamagefactor;
    
    [SerializeField]float fignoredefense;
    
    /// <summary>
    /// The two delay values and the damage factor are stored exactly as given, so a 0 read here is
    /// a real 0; this row swaps in no default for it.
    /// </summary>
    [SerializeField]float flongdelay;
    
    [SerializeField]float fshortdelay;
    
    [SerializeField]int nactiveskillidx;
    
    /// <summary>
    /// Fields ending in idx hold indexes into other tables or rows. This row does not check that
    /// the target exists, so a stale index only shows up where it is looked up.
    /// </summary>
    [SerializeField]int nbasecardidx;
    
    [SerializeField]int nbaselevel;
    
    [SerializeField]int nbulletnum;
    
    [SerializeField]int nbulletrepeat;
    
    [SerializeField]int nbulletstyle;
    
    [SerializeField]int ncompletepiece;
    
    [SerializeField]int nelementaltype;
    
    [SerializeField]int nevolutioncost;
    
    [SerializeField]int nevolveidx;
    
    [SerializeField]int nexp;
    
    [SerializeField]int ngachainfozidx;
    
    [SerializeField]int ngirlidx;
    
    [SerializeField]int nidx;
    
    [SerializeField]int ninitluck;
    
    /// <summary>
    /// The five material slots are separate fields, not an array. Code that walks them has to read
    /// nMaterialIdx0 to nMaterialIdx4 one by one, and a sixth slot would need a new field and
    /// property.
    /// </summary>
    [SerializeField]int nmaterialidx0;
    
    [SerializeField]int nmaterialidx1;
    
    [SerializeField]int nmaterialidx2;
    
    [SerializeField]int nmaterialidx3;
    
    [SerializeField]int nmaterialidx4;
    
    [SerializeField]int nmaxlevel;
    
    [SerializeField]int nmaxleveldamage;
    
    [SerializeField]int nmaxluck;
    
    [SerializeField]int nname_idx;
    
    /// <summary>
    /// The two passive skill slots work the same way, except that they are numbered from 1 instead
    /// of the materials' 0.
    /// </summary>
    [SerializeField]int npassiveskillidx1;
    
    [SerializeField]int npassiveskillidx2;
    
    [SerializeField]int nplaneidx;
    
    [SerializeField]int nresaleprice;
    
    [SerializeField]int nstar;
    
    [SerializeField]int nsubstar;
    
    [SerializeField]int nsubweapon;
    
    [SerializeField]int ntag;
    
    [SerializeField]int ntranscend;
    
    [SerializeField]int ntranscendcost;
    
    /// <summary>
    /// Holds the plane class as a bare int; see nType for how it maps to PlaneType.
    /// </summary>
    [SerializeField]int ntype;
    
    /// <summary>
    /// This is the only string column; it names a girl illustration to load, not a loaded texture.
    /// </summary>
    [SerializeField]string szgirltexture;
    #region property

    /// <summary>
    /// Each property only returns or replaces its field, with no clamping, no events and no check.
    /// A negative or out-of-range value set through a property is kept and read back unchanged.
    /// </summary>
    [ExposePropertyAttribute]
    public float fBulletDamageFactor
    {
        get
        {
            return fbulletdamagefactor;
        }
        set
        {
            fbulletdamagefactor = value;
        }
    }

    [ExposePropertyAttribute]
    public float fIgnoreDefense
    {
        get
        {
            return fignoredefense;
        }
        set
        {
            fignoredefense = value;
        }
    }

    [ExposePropertyAttribute]
    public float fLongDelay
    {
        get
        {
            return flongdelay;
        }
        set
        {
            flongdelay = value;
        }
    }

    [ExposePropertyAttribute]
    public float fShortDelay
    {
        get
        {
            return fshortdelay;
        }
        set
        {
            fshortdelay = value;
        }
    }

    [ExposePropertyAttribute]
    public int nActiveSkillIdx
    {
        get
        {
            return nactiveskillidx;
        }
        set
        {
            nactiveskillidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBaseCardIdx
    {
        get
        {
            return nbasecardidx;
        }
        set
        {
            nbasecardidx = value;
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
    public int nBulletNum
    {
        get
        {
            return nbulletnum;
        }
        set
        {
            nbulletnum = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBulletRepeat
    {
        get
        {
            return nbulletrepeat;
        }
        set
        {
            nbulletrepeat = value;
        }
    }

    [ExposePropertyAttribute]
    public int nBulletStyle
    {
        get
        {
            return nbulletstyle;
        }
        set
        {
            nbulletstyle = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCompletePiece
    {
        get
        {
            return ncompletepiece;
        }
        set
        {
            ncompletepiece = value;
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
    public int nEvolutionCost
    {
        get
        {
            return nevolutioncost;
        }
        set
        {
            nevolutioncost = value;
        }
    }

    /// <summary>
    /// The row keeps nEvolveIdx and nEvolutionCost side by side but links them in no way, so
    /// nothing here requires one when the other is set.
    /// </summary>
    [ExposePropertyAttribute]
    public int nEvolveIdx
    {
        get
        {
            return nevolveidx;
        }
        set
        {
            nevolveidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nExp
    {
        get
        {
            return nexp;
        }
        set
        {
            nexp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGachaInfozIdx
    {
        get
        {
            return ngachainfozidx;
        }
        set
        {
            ngachainfozidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nGirlIdx
    {
        get
        {
            return ngirlidx;
        }
        set
        {
            ngirlidx = value;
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
    public int nInitLuck
    {
        get
        {
            return ninitluck;
        }
        set
        {
            ninitluck = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaterialIdx0
    {
        get
        {
            return nmaterialidx0;
        }
        set
        {
            nmaterialidx0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaterialIdx1
    {
        get
        {
            return nmaterialidx1;
        }
        set
        {
            nmaterialidx1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaterialIdx2
    {
        get
        {
            return nmaterialidx2;
        }
        set
        {
            nmaterialidx2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaterialIdx3
    {
        get
        {
            return nmaterialidx3;
        }
        set
        {
            nmaterialidx3 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaterialIdx4
    {
        get
        {
            return nmaterialidx4;
        }
        set
        {
            nmaterialidx4 = value;
        }
    }

    /// <summary>
    /// Nothing here ties nBaseLevel to nMaxLevel, so a row whose base level is above its max level
    /// is kept as it is.
    /// </summary>
    [ExposePropertyAttribute]
    public int nMaxLevel
    {
        get
        {
            return nmaxlevel;
        }
        set
        {
            nmaxlevel = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaxLevelDamage
    {
        get
        {
            return nmaxleveldamage;
        }
        set
        {
            nmaxleveldamage = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaxLuck
    {
        get
        {
            return nmaxluck;
        }
        set
        {
            nmaxluck = value;
        }
    }

    [ExposePropertyAttribute]
    public int nName_Idx
    {
        get
        {
            return nname_idx;
        }
        set
        {
            nname_idx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPassiveSkillIdx1
    {
        get
        {
            return npassiveskillidx1;
        }
        set
        {
            npassiveskillidx1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPassiveSkillIdx2
    {
        get
        {
            return npassiveskillidx2;
        }
        set
        {
            npassiveskillidx2 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nPlaneIdx
    {
        get
        {
            return nplaneidx;
        }
        set
        {
            nplaneidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nResalePrice
    {
        get
        {
            return nresaleprice;
        }
        set
        {
            nresaleprice = value;
        }
    }

    [ExposePropertyAttribute]
    public int nStar
    {
        get
        {
            return nstar;
        }
        set
        {
            nstar = value;
        }
    }

    [ExposePropertyAttribute]
    public int nSubStar
    {
        get
        {
            return nsubstar;
        }
        set
        {
            nsubstar = value;
        }
    }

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

    [ExposePropertyAttribute]
    public int nTag
    {
        get
        {
            return ntag;
        }
        set
        {
            ntag = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTranscend
    {
        get
        {
            return ntranscend;
        }
        set
        {
            ntranscend = value;
        }
    }

    [ExposePropertyAttribute]
    public int nTranscendCost
    {
        get
        {
            return ntranscendcost;
        }
        set
        {
            ntranscendcost = value;
        }
    }

    /// <summary>
    /// Readers cast this straight to PlaneType, where 0 is None and 1 to 8 run SF, NF, PF, AC, SC,
    /// MB, DB, SA in declaration order; for example, 4 gives AC. An int outside 0 to 8 still casts
    /// without error but matches no named member.
    /// </summary>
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
    /// ResourceManager.LoadGirlTexture(cardIdx) passes this name to LoadIllust. With one girl
    /// texture bundle counted from 0, LoadIllust looks in GirlTexture_0 first and then under
    /// Resources/Textures/; for example, "002_01" falls back to loading "Textures/002_01".
    /// </summary>
    [ExposePropertyAttribute]
    public string szGirlTexture
    {
        get
        {
            return szgirltexture;
        }
        set
        {
            szgirltexture = value;
        }
    }
    #endregion

}
