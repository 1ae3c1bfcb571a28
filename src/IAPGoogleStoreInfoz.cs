/*
 * Mirrors the Amazon store table for IAPGoogleStoreInfozData rows: an array held in an asset, two
 * hidden name strings, and an OnEnable that leaves a populated array untouched but replaces null
 * with a zero-length array.
 */
using UnityEngine;
using System;

[Serializable]
public class IAPGoogleStoreInfoz : ScriptableObject
{
	public IAPGoogleStoreInfozData[] dataArray;

	[SerializeField, HideInInspector] 	public string	sheetName		= string.Empty;
	[SerializeField, HideInInspector]	public string	worksheetName	= string.Empty;
						[ExposeProperty]	public string	SheetName		{ get { return sheetName; } set { sheetName = value; } }
						[ExposeProperty]	public string	WorksheetName	{ get { return worksheetName; } set { worksheetName = value; } }



    

    private void OnEnable() 
    {
        if( dataArray == null )
        {
            this.dataArray = new IAPGoogleStoreInfozData[0];
        }
    }
}

[Serializable]
public class IAPGoogleStoreInfozData {

	/// <summary>
	/// nIdx is not checked for uniqueness or tied to array position, so a lookup by nIdx over
	/// dataArray must handle finding no match or several.
	/// </summary>
	[SerializeField]	private	int	nidx;
	[SerializeField]	private	string	sziapcode;
	[SerializeField]	private	string	szitemname;

									[ExposeProperty]	public	int	nIdx	{ get { return nidx; } set { nidx = value; } }
									[ExposeProperty]	public	string	szIAPCode	{ get { return sziapcode; } set { sziapcode = value; } }
									[ExposeProperty]	public	string	szItemName	{ get { return szitemname; } set { szitemname = value; } }
}
