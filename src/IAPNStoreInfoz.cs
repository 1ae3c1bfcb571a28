/*
 * Keeps IAPNStoreInfozData rows in a Unity asset alongside a sheet name and a worksheet name. Both
 * names are public but hidden from the default inspector.
 */
using UnityEngine;

[System.Serializable]
public class IAPNStoreInfoz : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public IAPNStoreInfozData[] dataArray;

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
    /// Unity calls this when the asset loads or is created. Only a null array is replaced, with an
    /// empty one, so dataArray.Length reads 0 instead of throwing.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new IAPNStoreInfozData[0];
    }
}
