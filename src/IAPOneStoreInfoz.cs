/*
 * Unity asset holding IAPOneStoreInfozData rows plus two name strings. Each string can be set
 * through its public field or its property, and both reach the same storage.
 */
using UnityEngine;

[System.Serializable]
public class IAPOneStoreInfoz : ScriptableObject
{
    #region delegate

    #endregion
    #region enum

    #endregion

    #region public

    public IAPOneStoreInfozData[] dataArray;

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
    /// On load or creation a null row array is swapped for an empty one, so callers can loop
    /// without a null guard. A populated array is left untouched.
    /// </summary>
    void OnEnable()
    {
        if(dataArray == null)
            dataArray = new IAPOneStoreInfozData[0];
    }
}
