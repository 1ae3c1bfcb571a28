using UnityEngine;

/// <summary>
/// This asset holds the gInfo_DailyAchievementInfozData rows imported from one worksheet.
/// </summary>
[System.Serializable]
public class gInfo_DailyAchievementInfoz : ScriptableObject
{
    #region public

    public gInfo_DailyAchievementInfozData[] dataArray;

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
            dataArray = new gInfo_DailyAchievementInfozData[0];
    }
}
