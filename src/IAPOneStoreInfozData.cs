/*
 * One serialized row of index, purchase code and item name, kept in private [SerializeField]
 * fields behind unchecked properties. It mirrors IAPNStoreInfozData field for field, yet neither
 * type can stand in for the other.
 */
using UnityEngine;

[System.Serializable]
public class IAPOneStoreInfozData 
{
    
    [SerializeField]int nidx;
    
    [SerializeField]string sziapcode;
    
    [SerializeField]string szitemname;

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
    public string szIAPCode
    {
        get
        {
            return sziapcode;
        }
        set
        {
            sziapcode = value;
        }
    }

    [ExposePropertyAttribute]
    public string szItemName
    {
        get
        {
            return szitemname;
        }
        set
        {
            szitemname = value;
        }
    }
    #endregion

}
