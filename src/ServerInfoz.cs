/*
 * A ScriptableObject asset that holds an array of ServerInfozData rows and keeps the sheet and
 * worksheet names as serialized strings.
 */
using UnityEngine;

[System.Serializable]
public class ServerInfoz : ScriptableObject {

	public ServerInfozData[] dataArray;

	/// <summary>
	/// Initialize DataTable if empty
	/// </summary>
	private void OnEnable()
	{
		// On enable, a null array is swapped for an empty one, so readers can take Length or loop
		// without a null check.
		if (dataArray == null) {
			dataArray = new ServerInfozData[0];
		}
	}
	#region Exposed Properties
	
	[HideInInspector]
	[SerializeField]
	public string sheetName = string.Empty;
	
	[ExposePropertyAttribute]
	public string SheetName {
		get { return sheetName; }
		set { sheetName = value; }
	}
	
	[HideInInspector]
	[SerializeField]
	public string worksheetName = string.Empty;
	
	[ExposePropertyAttribute]
	public string WorksheetName {
		get { return worksheetName; }
		set { worksheetName = value; }
	}
	
	#endregion
}
