using UnityEngine;

/// <summary>
/// One present; its name is a string row.
/// </summary>
[System.Serializable]
public class FavGirlPresentInfozData 
{
    
    [SerializeField]int npresentstringidx;
    #region property

    [ExposePropertyAttribute]
    public int nPresentStringIdx
    {
        get
        {
            return npresentstringidx;
        }
        set
        {
            npresentstringidx = value;
        }
    }
    #endregion

}
