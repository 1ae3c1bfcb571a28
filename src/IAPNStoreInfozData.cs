/*
 * One serialized row pairing an index with a purchase code and an item name; each property reads
 * or writes its private field directly. Its layout matches IAPOneStoreInfozData, but the two are
 * unrelated types.
 */
using UnityEngine;

[System.Serializable]
public class IAPNStoreInfozData 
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
