/*
 * Carries one row of the StringInfoz asset's dataArray: a key string and five text strings, each
 * kept in a serialized private field and read or written through a pass-through property.
 */
using UnityEngine;

/// <summary>
/// One string: its key and its text in each language.
/// </summary>
[System.Serializable]
public class StringInfozData 
{
    
    /// <summary>
    /// None of these fields has an initializer, so a row built with new holds null in each until it
    /// is set.
    /// </summary>
    [SerializeField]string szkey;
    
    [SerializeField]string szstring_cn;
    
    [SerializeField]string szstring_en;
    
    [SerializeField]string szstring_jp;
    
    [SerializeField]string szstring_kr;
    
    [SerializeField]string szstring_ru;
    #region property

    /// <summary>
    /// Nothing here keeps szKey unique or non-empty across the rows of dataArray.
    /// </summary>
    [ExposePropertyAttribute]
    public string szKey
    {
        get
        {
            return szkey;
        }
        set
        {
            szkey = value;
        }
    }

    [ExposePropertyAttribute]
    public string szString_cn
    {
        get
        {
            return szstring_cn;
        }
        set
        {
            szstring_cn = value;
        }
    }

    [ExposePropertyAttribute]
    public string szString_en
    {
        get
        {
            return szstring_en;
        }
        set
        {
            szstring_en = value;
        }
    }

    [ExposePropertyAttribute]
    public string szString_jp
    {
        get
        {
            return szstring_jp;
        }
        set
        {
            szstring_jp = value;
        }
    }

    [ExposePropertyAttribute]
    public string szString_kr
    {
        get
        {
            return szstring_kr;
        }
        set
        {
            szstring_kr = value;
        }
    }

    /// <summary>
    /// Like the other setters, it stores any string, null or empty included, and does not fall back
    /// to another language's text.
    /// </summary>
    [ExposePropertyAttribute]
    public string szString_ru
    {
        get
        {
            return szstring_ru;
        }
        set
        {
            szstring_ru = value;
        }
    }
    #endregion

}
