/*
 * Wraps IAPInfoz_JPData rows in a Unity asset, with two name strings that are hidden from the
 * default inspector but still saved. Each string and its property share the same storage.
 */
using UnityEngine;

[System.Serializable]
public class IAPInfoz_JP : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public IAPInfoz_JPData[] dataArray;

    #endregion
    #region private

        
    [HideInInspector, SerializeField]
    public string sheetName = string.Empty;
    
    [HideInInspector, SerializeField]
    public string worksheetName = string.Empty;

    #endregion
    #region field

    #endregion

    #region property


    [ExposePropertyAttribute]
    public string SheetName
    {
        get
        {
            return sheetName;
        }
        set
        {
            sheetName = value;
        }
    }

    [ExposePropertyAttribute]
    public string WorksheetName
    {
        get
        {
            return worksheetName;
        }
        set
        {
            worksheetName = value;
        }
    }


    #endregion

    /// <summary>
    /// Unity runs OnEnable when the asset is loaded or created. A null dataArray becomes a
    /// zero-length array so loops run zero times, while any existing array is kept.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new IAPInfoz_JPData[0];
    }
}
