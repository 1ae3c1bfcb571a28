/*
 * Keeps a list of GirlInfozData rows in a Unity asset, along with two name strings, and makes sure
 * the list is not null once Unity loads or creates the asset. Each row keeps its values in private
 * serialized fields that are read and written through pass-through properties.
 */
using UnityEngine;
using System;

[Serializable]
public class GirlInfoz : ScriptableObject
{
	public GirlInfozData[] dataArray;

	[SerializeField, HideInInspector] 	public string	sheetName		= string.Empty;
	[SerializeField, HideInInspector]	public string	worksheetName	= string.Empty;
						[ExposeProperty]	public string	SheetName		{ get { return sheetName; } set { sheetName = value; } }
						[ExposeProperty]	public string	WorksheetName	{ get { return worksheetName; } set { worksheetName = value; } }



    

    private void OnEnable() 
    {
        // Unity calls OnEnable when the asset is loaded or created. Only a null array is swapped
        // for an empty one, so a populated array survives and callers can read dataArray.Length
        // without a null check.
        if( dataArray == null )
        {
            this.dataArray = new GirlInfozData[0];
        }
    }
}

[Serializable]
public class GirlInfozData {

	[SerializeField]	private	int	ngirlcooltimetick;
	[SerializeField]	private	int	nidx;
	[SerializeField]	private	string	szname;
	[SerializeField]	private	string	szvoicefilename;

									[ExposeProperty]	public	int	nGirlCooltimeTick	{ get { return ngirlcooltimetick; } set { ngirlcooltimetick = value; } }
									[ExposeProperty]	public	int	nIdx	{ get { return nidx; } set { nidx = value; } }
									[ExposeProperty]	public	string	szName	{ get { return szname; } set { szname = value; } }
									[ExposeProperty]	public	string	szVoiceFileName	{ get { return szvoicefilename; } set { szvoicefilename = value; } }
}
