/*
 * Holds KeepAliveRewardInfozData rows as a Unity asset, plus two name strings that are saved with
 * it and hidden from the default inspector.
 */
using UnityEngine;

[System.Serializable]
public class KeepAliveRewardInfoz : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public KeepAliveRewardInfozData[] dataArray;

    #endregion
    #region private

        
    [SerializeField, HideInInspector]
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
    /// Runs when Unity loads or creates the asset. Only a null dataArray is touched, becoming a
    /// zero-length array, so an asset that already has rows keeps them all.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new KeepAliveRewardInfozData[0];
    }
}
