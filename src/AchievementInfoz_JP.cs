/*
 * A Unity asset holding an array of achievement rows plus sheet and worksheet name strings, each
 * name exposed through a property.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AchievementInfoz_JP : ScriptableObject
{
	public AchievementInfoz_JPData[] dataArray;

	[HideInInspector, SerializeField]
	public string sheetName = string.Empty;
	[HideInInspector, SerializeField]
	public string worksheetName = string.Empty;

	[ExposeProperty]
	public string SheetName { get { return sheetName; } set { sheetName = value; } }
	[ExposeProperty]
	public string WorksheetName { get { return worksheetName; } set { worksheetName = value; } }

	void OnEnable()
	{
		// Replaces a null array with an empty one so callers can loop over it without a null
		// check.
		if (dataArray == null) { dataArray = new AchievementInfoz_JPData[0] { }; }
	}
}
