/*
 * Keeps GirlTextureInfozData rows in a Unity asset, and OnEnable replaces a null array with an
 * empty one. Each row pairs a name and an index with the two integers nEye_X and nEye_Y, all
 * behind plain get/set properties.
 */
using UnityEngine;
using System;

[Serializable]
public class GirlTextureInfoz : ScriptableObject
{
	public GirlTextureInfozData[] dataArray;

	[SerializeField, HideInInspector] 	public string	sheetName		= string.Empty;
	[SerializeField, HideInInspector]	public string	worksheetName	= string.Empty;
						[ExposeProperty]	public string	SheetName		{ get { return sheetName; } set { sheetName = value; } }
						[ExposeProperty]	public string	WorksheetName	{ get { return worksheetName; } set { worksheetName = value; } }



    

    private void OnEnable() 
    {
        if( dataArray == null )
        {
            this.dataArray = new GirlTextureInfozData[0];
        }
    }
}

[Serializable]
public class GirlTextureInfozData {

	/// <summary>
	/// nEye_X and nEye_Y accept any int, negative values included. No range is enforced where they
	/// are stored or set.
	/// </summary>
	[SerializeField]	private	int	neye_x;
	[SerializeField]	private	int	neye_y;
	[SerializeField]	private	int	nidx;
	[SerializeField]	private	string	szname;

									[ExposeProperty]	public	int	nEye_X	{ get { return neye_x; } set { neye_x = value; } }
									[ExposeProperty]	public	int	nEye_Y	{ get { return neye_y; } set { neye_y = value; } }
									[ExposeProperty]	public	int	nIdx	{ get { return nidx; } set { nidx = value; } }
									[ExposeProperty]	public	string	szName	{ get { return szname; } set { szname = value; } }
}
