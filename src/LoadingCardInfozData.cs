/*
 * Serializable row of the loading card table: Unity serializes the private fields, and each public
 * property marked with ExposePropertyAttribute reads and writes one of them directly.
 */
using UnityEngine;

/// <summary>
/// One card shown on the loading screen, with its weapon and sub-weapon descriptions.
/// </summary>
[System.Serializable]
public class LoadingCardInfozData 
{
    
    /// <summary>
    /// The setters store any value as given, with no range, null or empty check.
    /// </summary>
    [SerializeField]int ncardidx;
    
    [SerializeField]string szsubweapondesckey;
    
    [SerializeField]string szweapondesckey;
    #region property

    [ExposePropertyAttribute]
    public int nCardIdx
    {
        get
        {
            return ncardidx;
        }
        set
        {
            ncardidx = value;
        }
    }

    /// <summary>
    /// The property names differ from their fields only in case, so renaming a field changes what
    /// Unity serializes.
    /// </summary>
    [ExposePropertyAttribute]
    public string szSubWeaponDescKey
    {
        get
        {
            return szsubweapondesckey;
        }
        set
        {
            szsubweapondesckey = value;
        }
    }

    [ExposePropertyAttribute]
    public string szWeaponDescKey
    {
        get
        {
            return szweapondesckey;
        }
        set
        {
            szweapondesckey = value;
        }
    }
    #endregion

}
