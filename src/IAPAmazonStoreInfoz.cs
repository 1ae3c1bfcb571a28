/*
 * Holds store rows in a Unity asset. IAPAmazonStoreInfoz owns an array of IAPAmazonStoreInfozData
 * rows, each an index plus two strings, and OnEnable swaps a null array for an empty one.
 */
using UnityEngine;
using System;

[Serializable]
public class IAPAmazonStoreInfoz : ScriptableObject
{
	public IAPAmazonStoreInfozData[] dataArray;

	[SerializeField, HideInInspector] 	public string	sheetName		= string.Empty;
	[SerializeField, HideInInspector]	public string	worksheetName	= string.Empty;
						[ExposeProperty]	public string	SheetName		{ get { return sheetName; } set { sheetName = value; } }
						[ExposeProperty]	public string	WorksheetName	{ get { return worksheetName; } set { worksheetName = value; } }



    

    private void OnEnable() 
    {
        if( dataArray == null )
        {
            this.dataArray = new IAPAmazonStoreInfozData[0];
        }
    }
}

[Serializable]
public class IAPAmazonStoreInfozData {

	[SerializeField]	private	int	nidx;
	/// <summary>
	/// IAPAmazonStoreInfozData and IAPGoogleStoreInfozData declare the same fields but share no
	/// base type, so code handling both must copy between them or branch on type.
	/// </summary>
	[SerializeField]	private	string	sziapcode;
	[SerializeField]	private	string	szitemname;

									[ExposeProperty]	public	int	nIdx	{ get { return nidx; } set { nidx = value; } }
									[ExposeProperty]	public	string	szIAPCode	{ get { return sziapcode; } set { sziapcode = value; } }
									[ExposeProperty]	public	string	szItemName	{ get { return szitemname; } set { szitemname = value; } }
}
