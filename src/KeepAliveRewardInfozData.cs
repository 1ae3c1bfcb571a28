/*
 * One serialized row holding a keep-alive count, a reward type, index and amount, a description
 * and a gift key. Each value sits in a private field that is read and written through an unchecked
 * property.
 */
using UnityEngine;

[System.Serializable]
public class KeepAliveRewardInfozData 
{
    
    [SerializeField]int nidx;
    
    /// <summary>
    /// nKeepAlive is a plain int; nothing here orders rows by it or rejects zero or negative
    /// values.
    /// </summary>
    [SerializeField]int nkeepalive;
    
    /// <summary>
    /// Reward amount, index and type are three separate fields, so a row can carry any combination,
    /// including an amount of zero.
    /// </summary>
    [SerializeField]int nrewardamount;
    
    [SerializeField]int nrewardidx;
    
    [SerializeField]int nrewardtype;
    
    /// <summary>
    /// Description and gift key are independent strings.
    /// </summary>
    [SerializeField]string szdesc;
    
    [SerializeField]string szgiftkey;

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
    public int nKeepAlive
    {
        get
        {
            return nkeepalive;
        }
        set
        {
            nkeepalive = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardAmount
    {
        get
        {
            return nrewardamount;
        }
        set
        {
            nrewardamount = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardIdx
    {
        get
        {
            return nrewardidx;
        }
        set
        {
            nrewardidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nRewardType
    {
        get
        {
            return nrewardtype;
        }
        set
        {
            nrewardtype = value;
        }
    }

    [ExposePropertyAttribute]
    public string szDesc
    {
        get
        {
            return szdesc;
        }
        set
        {
            szdesc = value;
        }
    }

    [ExposePropertyAttribute]
    public string szGiftKey
    {
        get
        {
            return szgiftkey;
        }
        set
        {
            szgiftkey = value;
        }
    }
    #endregion

}
