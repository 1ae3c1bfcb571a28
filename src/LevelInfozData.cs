using UnityEngine;

/// <summary>
/// One player level and the accumulated experience that reaches it.
/// </summary>
[System.Serializable]
public class LevelInfozData 
{
    
    [SerializeField]int naccexp;
    
    [SerializeField]int nlevel;
    #region property

    [ExposePropertyAttribute]
    public int nAccEXP
    {
        get
        {
            return naccexp;
        }
        set
        {
            naccexp = value;
        }
    }

    [ExposePropertyAttribute]
    public int nLevel
    {
        get
        {
            return nlevel;
        }
        set
        {
            nlevel = value;
        }
    }
    #endregion

}
