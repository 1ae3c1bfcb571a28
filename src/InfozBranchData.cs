/*
 * One serialized row that maps a key and an index to four store-specific strings, each kept in a
 * private field behind a pass-through property. The class only holds these strings; nothing here
 * selects which column applies.
 */
using UnityEngine;

[System.Serializable]
public class InfozBranchData 
{
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// The four column strings are independent, so any of them may be set while the others stay
    /// null or empty.
    /// </summary>
    [SerializeField]string szjp_google;
    
    [SerializeField]string szkr_google;
    
    [SerializeField]string szkr_n;
    
    [SerializeField]string szkr_one;
    
    /// <summary>
    /// szKey has no uniqueness check across rows.
    /// </summary>
    [SerializeField]string szkey;

    #region property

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
    public string szJP_Google
    {
        get
        {
            return szjp_google;
        }
        set
        {
            szjp_google = value;
        }
    }

    [ExposePropertyAttribute]
    public string szKR_Google
    {
        get
        {
            return szkr_google;
        }
        set
        {
            szkr_google = value;
        }
    }

    [ExposePropertyAttribute]
    public string szKR_N
    {
        get
        {
            return szkr_n;
        }
        set
        {
            szkr_n = value;
        }
    }

    [ExposePropertyAttribute]
    public string szKR_One
    {
        get
        {
            return szkr_one;
        }
        set
        {
            szkr_one = value;
        }
    }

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
    #endregion

}
