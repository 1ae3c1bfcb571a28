/*
 * Holds one date location row as serialized private fields, each read and written unchanged
 * through a property shown in the inspector.
 */
using UnityEngine;

/// <summary>
/// One date location: its name string and price.
/// </summary>
[System.Serializable]
public class FavGirlEventLocationInfozData 
{
    
    [SerializeField]int nghemprice;
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// An index into a string table rather than the text itself; the row stores no name of its own.
    /// </summary>
    [SerializeField]int nlocationstringidx;
    #region property

    [ExposePropertyAttribute]
    public int nGhemPrice
    {
        get
        {
            return nghemprice;
        }
        set
        {
            nghemprice = value;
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
    public int nLocationStringIdx
    {
        get
        {
            return nlocationstringidx;
        }
        set
        {
            nlocationstringidx = value;
        }
    }
    #endregion

}
