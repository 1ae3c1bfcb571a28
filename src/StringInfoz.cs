using UnityEngine;

/// <summary>
/// This asset holds the StringInfozData rows imported from one worksheet.
/// </summary>
[System.Serializable]
public class StringInfoz : ScriptableObject
{
    #region public

    public StringInfozData[] dataArray;

    #endregion
    #region private

    [SerializeField, HideInInspector]
    public string sheetName = string.Empty;
    
    [HideInInspector, SerializeField]
    public string worksheetName = string.Empty;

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
    /// Unity calls this on load or creation. A null array becomes an empty one so lookups can
    /// iterate safely.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new StringInfozData[0];
    }
}
