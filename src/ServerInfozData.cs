/*
 * Holds one server row in three private fields that Unity serializes through [SerializeField], and
 * each public property reads and writes its own field with no checks or conversion.
 */
using UnityEngine;

/// <summary>
/// One game server.
/// </summary>
[System.Serializable]
public class ServerInfozData 
{
    
    /// <summary>
    /// Each field's property has the same name with different letter case, so a rename must keep
    /// both in step.
    /// </summary>
    [SerializeField]int nidx;
    
    [SerializeField]int nport;
    
    [SerializeField]string szservername;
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
    public int nPort
    {
        get
        {
            return nport;
        }
        set
        {
            nport = value;
        }
    }

    [ExposePropertyAttribute]
    public string szServerName
    {
        get
        {
            return szservername;
        }
        set
        {
            szservername = value;
        }
    }
    #endregion

}
