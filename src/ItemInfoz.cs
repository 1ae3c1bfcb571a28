/*
 * Holds ItemInfozData rows as a Unity asset, together with two hidden name strings reachable
 * through both public fields and matching properties.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfoz : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public ItemInfozData[] dataArray;

    #endregion
    #region private

        
    [SerializeField, HideInInspector]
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
    /// OnEnable ensures a non-null array only at that moment. A null dataArray becomes empty, but
    /// other code can still set the public field to null later.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new ItemInfozData[0];
    }
}
