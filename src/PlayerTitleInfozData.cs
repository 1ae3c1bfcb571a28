using UnityEngine;

/// <summary>
/// One player title and the attack bonus it gives.
/// </summary>
[System.Serializable]
public class PlayerTitleInfozData 
{
    
    [SerializeField]float faddratioattack;
    #region property

    [ExposePropertyAttribute]
    public float fAddRatioAttack
    {
        get
        {
            return faddratioattack;
        }
        set
        {
            faddratioattack = value;
        }
    }
    #endregion

}
