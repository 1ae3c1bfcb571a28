/*
 * Unity asset that keeps ItemInfoz_JPData rows and two name strings. HideInInspector hides the
 * strings from the default inspector but does not stop them from being saved.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfoz_JP : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public ItemInfoz_JPData[] dataArray;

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
    /// Unity invokes this when the asset is loaded or created. Replacing null with an empty array
    /// lets a foreach over dataArray run zero times instead of throwing.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new ItemInfoz_JPData[0];
    }
}
