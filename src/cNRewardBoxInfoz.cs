/*
 * A ScriptableObject asset that stores RewardBoxInfozData rows in dataArray, together with the
 * sheet and worksheet names. Each row is a plain serializable record whose properties pass
 * straight through to private fields.
 */
using UnityEngine;

[System.Serializable]
public class RewardBoxInfoz : ScriptableObject {

	public RewardBoxInfozData[] dataArray;

	/// <summary>
	/// Initialize DataTable if empty
	/// </summary>
	private void OnEnable()
	{
		// Only null is replaced; an array that is already present, even an empty one, is kept as
		// loaded.
		if (dataArray == null) {
			dataArray = new RewardBoxInfozData[0];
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

[System.Serializable]
public class RewardBoxInfozData
{	
	#region Exposed Properties
	
	/// <summary>
	/// Rows carry both nIdx and nRewardBoxIdx. Nothing here enforces uniqueness for either, so
	/// lookups decide how duplicates are resolved.
	/// </summary>
	[SerializeField] private int nidx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx {
		get { return nidx; }
		set { nidx = value; }
	}

	[SerializeField] private int nname_idx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nName_Idx {
		get { return nname_idx; }
		set { nname_idx = value; }
	}

	[SerializeField] private int nplayingcardidx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nPlayingCardIdx {
		get { return nplayingcardidx; }
		set { nplayingcardidx = value; }
	}

	[SerializeField] private int nrewardboxidx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nRewardBoxIdx {
		get { return nrewardboxidx; }
		set { nrewardboxidx = value; }
	}

	/// <summary>
	/// This field is null when a row is built with new; only the int fields get a usable default of
	/// 0.
	/// </summary>
	[SerializeField] private string szname_kr;
	/// <summary>
	/// Data type (String)
	/// </summary>
	[ExposePropertyAttribute]
	public string szName_kr {
		get { return szname_kr; }
		set { szname_kr = value; }
	}

	
	#endregion
}
