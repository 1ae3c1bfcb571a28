/*
 * A serializable row that names the bundle and asset of one model. Private fields are what Unity
 * stores, and each property reads or writes its field directly.
 */
using UnityEngine;

/// <summary>
/// Which asset bundle holds one model, and under which asset name.
/// </summary>
[System.Serializable]
public class ModelBundleInfozData 
{
    
    [SerializeField]int nidx;
    
    [SerializeField]int nmodelidx;
    
    /// <summary>
    /// ModelBundles.Init keeps only the rows whose nModelType is PlayerModelType, which is 0, keyed
    /// by nModelIdx. It does not read nIdx.
    /// </summary>
    [SerializeField]int nmodeltype;
    
    [SerializeField]string szassetname;
    
    [SerializeField]string szbundlename;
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
    public int nModelIdx
    {
        get
        {
            return nmodelidx;
        }
        set
        {
            nmodelidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nModelType
    {
        get
        {
            return nmodeltype;
        }
        set
        {
            nmodeltype = value;
        }
    }

    [ExposePropertyAttribute]
    public string szAssetName
    {
        get
        {
            return szassetname;
        }
        set
        {
            szassetname = value;
        }
    }

    [ExposePropertyAttribute]
    public string szBundleName
    {
        get
        {
            return szbundlename;
        }
        set
        {
            szbundlename = value;
        }
    }
    #endregion

}
