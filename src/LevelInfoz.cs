/*
 * Unity asset holding LevelInfozData rows and two hidden name strings, with each string exposed
 * both as a public field and as a property over that field.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfoz : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public LevelInfozData[] dataArray;

    #endregion
    #region private

        
    [HideInInspector, SerializeField]
    public string sheetName = string.Empty;
    
    [SerializeField, HideInInspector]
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
    /// When Unity enables the asset, a null dataArray becomes empty, so dataArray.Length is 0
    /// instead of causing a null reference error. A non-null array passes through unchanged.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new LevelInfozData[0];
    }
}
