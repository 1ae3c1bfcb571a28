/*
 * Unity ScriptableObject asset holding sheet and worksheet names, exposed through pass-through
 * properties, plus an array of RaidInfoz_JPData rows.
 */
using System;
using UnityEngine;

[Serializable]
public class RaidInfoz_JP : ScriptableObject
{
	[HideInInspector]
	[SerializeField]
	public string sheetName = string.Empty;
	[SerializeField]
	[HideInInspector]
	public string worksheetName = string.Empty;
	public RaidInfoz_JPData[] dataArray;

	[ExposeProperty]
	public string SheetName
	{
		get
		{
			return this.sheetName;
		}
		set
		{
			this.sheetName = value;
		}
	}

	[ExposeProperty]
	public string WorksheetName
	{
		get
		{
			return this.worksheetName;
		}
		set
		{
			this.worksheetName = value;
		}
	}

	private void OnEnable()
	{
		// Turns a null array into an empty one, so readers see zero rows rather than null.
		if (this.dataArray == null)
		{
			this.dataArray = new RaidInfoz_JPData[0];
		}
	}
}
