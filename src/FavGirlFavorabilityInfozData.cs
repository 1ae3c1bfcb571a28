/*
 * Holds one row of the FavGirlFavorabilityInfoz asset's dataArray: three int fields that Unity
 * serializes into that asset, each read and written through the capitalized property of the same
 * name.
 */
using UnityEngine;

/// <summary>
/// One favour grade and the favourability range it covers.
/// </summary>
[System.Serializable]
public class FavGirlFavorabilityInfozData 
{
    
    /// <summary>
    /// Unity stores the value under this field name, so renaming the field drops the values already
    /// saved in the asset.
    /// </summary>
    [SerializeField]int nfavorgrade;
    
    [SerializeField]int nmaxfavorability;
    
    [SerializeField]int nminfavorability;
    #region property

    [ExposePropertyAttribute]
    public int nFavorGrade
    {
        get
        {
            return nfavorgrade;
        }
        set
        {
            nfavorgrade = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMaxFavorability
    {
        get
        {
            return nmaxfavorability;
        }
        set
        {
            nmaxfavorability = value;
        }
    }

    [ExposePropertyAttribute]
    public int nMinFavorability
    {
        get
        {
            return nminfavorability;
        }
        set
        {
            nminfavorability = value;
        }
    }
    #endregion

}
