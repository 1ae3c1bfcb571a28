/*
 * Holds one row of the FavGirlListInfoz asset's dataArray. Unity serializes the five private int
 * fields, and each capitalized property passes reads and writes straight to its field with no
 * conversion.
 */
using UnityEngine;

/// <summary>
/// One girl of the girl events: her age, job and character strings.
/// </summary>
[System.Serializable]
public class FavGirlListInfozData 
{
    
    [SerializeField]int nage;
    
    /// <summary>
    /// Only the index number is stored here; this class holds no text itself.
    /// </summary>
    [SerializeField]int ncharacterstringidx;
    
    /// <summary>
    /// A row made in code rather than loaded from the asset starts with this and every other field
    /// at 0.
    /// </summary>
    [SerializeField]int ngirlidx;
    
    /// <summary>
    /// nIdx and nGirlIdx are separate fields; setting one leaves the other unchanged.
    /// </summary>
    [SerializeField]int nidx;
    
    [SerializeField]int njobstringidx;
    #region property

    [ExposePropertyAttribute]
    public int nAge
    {
        get
        {
            return nage;
        }
        set
        {
            nage = value;
        }
    }

    [ExposePropertyAttribute]
    public int nCharacterStringIdx
    {
        get
        {
            return ncharacterstringidx;
        }
        set
        {
            ncharacterstringidx = value;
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
    public int nJobStringIdx
    {
        get
        {
            return njobstringidx;
        }
        set
        {
            njobstringidx = value;
        }
    }
    #endregion

}
