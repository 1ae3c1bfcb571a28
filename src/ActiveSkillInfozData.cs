using UnityEngine;

/// <summary>
/// One active skill; its name and description are string rows of the same index.
/// </summary>
[System.Serializable]
public class ActiveSkillInfozData 
{
    
    [SerializeField]int nidx;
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
    #endregion

}
