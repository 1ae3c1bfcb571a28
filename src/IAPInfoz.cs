/*
 * Wraps an array of IAPInfozData rows in a Unity asset with hidden sheet and worksheet names.
 * OnEnable makes sure the array is at least empty rather than null after loading.
 */
using UnityEngine;
using System;

[Serializable]
public class IAPInfoz : ScriptableObject
{
	public IAPInfozData[] dataArray;

	[SerializeField, HideInInspector] 	public string	sheetName		= string.Empty;
	[SerializeField, HideInInspector]	public string	worksheetName	= string.Empty;
						[ExposeProperty]	public string	SheetName		{ get { return sheetName; } set { sheetName = value; } }
						[ExposeProperty]	public string	WorksheetName	{ get { return worksheetName; } set { worksheetName = value; } }



    

    private void OnEnable() 
    {
        if( dataArray == null )
        {
            this.dataArray = new IAPInfozData[0];
        }
    }
}
