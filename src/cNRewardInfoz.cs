using UnityEngine;

/// <summary>
/// Asset that holds the reward table. The shape matches the other tables, so tooling that handles
/// one table's layout applies here too.
/// </summary>
[System.Serializable]
public class RewardInfoz : ScriptableObject {

	public RewardInfozData[] dataArray;

	/// <summary>
	/// Initialize DataTable if empty
	/// </summary>
	private void OnEnable()
	{
		if (dataArray == null) {
			dataArray = new RewardInfozData[0];
		}
	}
	#region Exposed Properties
	
	/// <summary>
	/// Public for serialization, but HideInInspector keeps it out of the default inspector; the
	/// property exposes it instead.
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
/// One reward row. It holds six parallel slots, 0 through 5. nIdxType0, nIdx0, nAmount0 and
/// nProbability0 together describe slot 0, and likewise for each suffix.
/// </summary>
[System.Serializable]
public class RewardInfozData
{	
	#region Exposed Properties
	
	/// <summary>
	/// The amount for slot k sits in nAmountk. Moving a value to another suffix detaches it from
	/// that slot's index, type and probability.
	/// </summary>
	[SerializeField] private int namount0;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nAmount0 {
		get { return namount0; }
		set { namount0 = value; }
	}

	[SerializeField] private int namount1;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nAmount1 {
		get { return namount1; }
		set { namount1 = value; }
	}

	[SerializeField] private int namount2;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nAmount2 {
		get { return namount2; }
		set { namount2 = value; }
	}

	[SerializeField] private int namount3;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nAmount3 {
		get { return namount3; }
		set { namount3 = value; }
	}

	[SerializeField] private int namount4;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nAmount4 {
		get { return namount4; }
		set { namount4 = value; }
	}

	[SerializeField] private int namount5;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nAmount5 {
		get { return namount5; }
		set { namount5 = value; }
	}

	[SerializeField] private int ngiftdescidx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nGiftDescIdx {
		get { return ngiftdescidx; }
		set { ngiftdescidx = value; }
	}

	[SerializeField] private int ngifttitleidx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nGiftTitleIdx {
		get { return ngifttitleidx; }
		set { ngifttitleidx = value; }
	}

	[SerializeField] private int nidx;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx {
		get { return nidx; }
		set { nidx = value; }
	}

	/// <summary>
	/// nIdx0..5 are slot entries and are separate from the row's own nIdx above. Do not confuse the
	/// two.
	/// </summary>
	[SerializeField] private int nidx0;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx0 {
		get { return nidx0; }
		set { nidx0 = value; }
	}

	[SerializeField] private int nidx1;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx1 {
		get { return nidx1; }
		set { nidx1 = value; }
	}

	[SerializeField] private int nidx2;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx2 {
		get { return nidx2; }
		set { nidx2 = value; }
	}

	[SerializeField] private int nidx3;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx3 {
		get { return nidx3; }
		set { nidx3 = value; }
	}

	[SerializeField] private int nidx4;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx4 {
		get { return nidx4; }
		set { nidx4 = value; }
	}

	[SerializeField] private int nidx5;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx5 {
		get { return nidx5; }
		set { nidx5 = value; }
	}

	/// <summary>
	/// nIdxType0..5 hold an int per slot that is paired by suffix with nIdx0..5. Nothing here
	/// checks the pair.
	/// </summary>
	[SerializeField] private int nidxtype0;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdxType0 {
		get { return nidxtype0; }
		set { nidxtype0 = value; }
	}

	[SerializeField] private int nidxtype1;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdxType1 {
		get { return nidxtype1; }
		set { nidxtype1 = value; }
	}

	[SerializeField] private int nidxtype2;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdxType2 {
		get { return nidxtype2; }
		set { nidxtype2 = value; }
	}

	[SerializeField] private int nidxtype3;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdxType3 {
		get { return nidxtype3; }
		set { nidxtype3 = value; }
	}

	[SerializeField] private int nidxtype4;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdxType4 {
		get { return nidxtype4; }
		set { nidxtype4 = value; }
	}

	[SerializeField] private int nidxtype5;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdxType5 {
		get { return nidxtype5; }
		set { nidxtype5 = value; }
	}

	/// <summary>
	/// nProbability0..5 are plain ints per slot. Nothing here bounds them, normalises them, or
	/// checks their sum.
	/// </summary>
	[SerializeField] private int nprobability0;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nProbability0 {
		get { return nprobability0; }
		set { nprobability0 = value; }
	}

	[SerializeField] private int nprobability1;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nProbability1 {
		get { return nprobability1; }
		set { nprobability1 = value; }
	}

	[SerializeField] private int nprobability2;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nProbability2 {
		get { return nprobability2; }
		set { nprobability2 = value; }
	}

	[SerializeField] private int nprobability3;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nProbability3 {
		get { return nprobability3; }
		set { nprobability3 = value; }
	}

	[SerializeField] private int nprobability4;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nProbability4 {
		get { return nprobability4; }
		set { nprobability4 = value; }
	}

	[SerializeField] private int nprobability5;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nProbability5 {
		get { return nprobability5; }
		set { nprobability5 = value; }
	}

	[SerializeField] private int nrankexp;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nRankEXP {
		get { return nrankexp; }
		set { nrankexp = value; }
	}

	[SerializeField] private int nretrycash;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nRetryCash {
		get { return nretrycash; }
		set { nretrycash = value; }
	}

	[SerializeField] private int nretryghem;
	/// <summary>
	/// Data type (int)
	/// </summary>
	[ExposePropertyAttribute]
	public int nRetryGhem {
		get { return nretryghem; }
		set { nretryghem = value; }
	}

	/// <summary>
	/// Unlike most other *_Idx / _idx fields, szDesc_Idx and szName_Idx are strings, so they are
	/// compared as text, not as numbers.
	/// </summary>
	[SerializeField] private string szdesc_idx;
	/// <summary>
	/// Data type (String)
	/// </summary>
	[ExposePropertyAttribute]
	public string szDesc_Idx {
		get { return szdesc_idx; }
		set { szdesc_idx = value; }
	}

	[SerializeField] private string szdesc_kr;
	/// <summary>
	/// Data type (String)
	/// </summary>
	[ExposePropertyAttribute]
	public string szDesc_kr {
		get { return szdesc_kr; }
		set { szdesc_kr = value; }
	}

	[SerializeField] private string szgiftdesc;
	/// <summary>
	/// Data type (String)
	/// </summary>
	[ExposePropertyAttribute]
	public string szGiftDesc {
		get { return szgiftdesc; }
		set { szgiftdesc = value; }
	}

	[SerializeField] private string szgifttitle;
	/// <summary>
	/// Data type (String)
	/// </summary>
	[ExposePropertyAttribute]
	public string szGiftTitle {
		get { return szgifttitle; }
		set { szgifttitle = value; }
	}

	[SerializeField] private string szname_idx;
	/// <summary>
	/// Data type (String)
	/// </summary>
	[ExposePropertyAttribute]
	public string szName_Idx {
		get { return szname_idx; }
		set { szname_idx = value; }
	}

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
