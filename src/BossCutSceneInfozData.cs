/*
 * Unity serializes the three private fields of each cut scene row, and the ExposePropertyAttribute
 * properties read and write them straight through with no checks. BossCutSceneGameData keeps the
 * table holding these rows but reads none of them.
 */
using UnityEngine;

/// <summary>
/// One boss cut scene: the boss it belongs to and its texture.
/// </summary>
[System.Serializable]
public class BossCutSceneInfozData 
{
    
    [SerializeField]int nbossidx;
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// The texture name is stored as given; nothing here checks that it is set.
    /// </summary>
    [SerializeField]string sztexturename;
    #region property

    [ExposePropertyAttribute]
    public int nBossIdx
    {
        get
        {
            return nbossidx;
        }
        set
        {
            nbossidx = value;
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
    public string szTextureName
    {
        get
        {
            return sztexturename;
        }
        set
        {
            sztexturename = value;
        }
    }
    #endregion

}
