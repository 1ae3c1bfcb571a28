/*
 * Stores InfozBranchData rows in a Unity asset, with sheet and worksheet names that are saved with
 * it but kept out of the default inspector.
 */
using UnityEngine;

[System.Serializable]
public class InfozBranch : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public InfozBranchData[] dataArray;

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
    /// When Unity enables the asset, a null dataArray (as on a freshly created asset) is replaced
    /// with a zero-length array. Arrays already present are left alone.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new InfozBranchData[0];
    }
}
