using UnityEngine;

/// <summary>
/// Asset that holds the rank table. Rows are kept in the order stored in dataArray; nothing here
/// sorts them or looks them up by nRank.
/// </summary>
[System.Serializable]
public class RankInfoz : ScriptableObject {

	/// <summary>
	/// A public array field, so Unity saves it with the asset. It may be replaced wholesale when
	/// the table is refilled.
	/// </summary>
	public RankInfozData[] dataArray;

	/// <summary>
	/// Initialize DataTable if empty
	/// </summary>
	private void OnEnable()
	{
		if (dataArray == null) {
			dataArray = new RankInfozData[0];
		}
	}
	#region Exposed Properties
	
	/// <summary>
	/// A public field would appear in the default inspector. HideInInspector hides it there, and
	/// the property below is the exposed way to edit it. SerializeField keeps it saved.
	/// </summary>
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

/// <summary>
/// One rank row. Each private field is what Unity saves, and each property reads and writes it with
/// no validation.
/// </summary>
[System.Serializable]
public class RankInfozData
{	
	#region Exposed Properties
	
	[SerializeField] private int nidx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx {
		get { return nidx; }
		set { nidx = value; }
	}

	[SerializeField] private int nmaxhavebuddy;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nMaxHaveBuddy {
		get { return nmaxhavebuddy; }
		set { nmaxhavebuddy = value; }
	}

	[SerializeField] private int nmaxhavecard;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nMaxHaveCard {
		get { return nmaxhavecard; }
		set { nmaxhavecard = value; }
	}

	[SerializeField] private int nmaxstp;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nMaxSTP {
		get { return nmaxstp; }
		set { nmaxstp = value; }
	}

	[SerializeField] private int nneedexp;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nNeedExp {
		get { return nneedexp; }
		set { nneedexp = value; }
	}

	[SerializeField] private int nrank;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nRank {
		get { return nrank; }
		set { nrank = value; }
	}

	[SerializeField] private int nrankfp;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nRankFP {
		get { return nrankfp; }
		set { nrankfp = value; }
	}

	/// <summary>
	/// This value is stored, not derived. Nothing here keeps it consistent with nNeedExp across
	/// rows.
	/// </summary>
	[SerializeField] private int ntotalexp;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nTotalExp {
		get { return ntotalexp; }
		set { ntotalexp = value; }
	}

	
	#endregion
}
