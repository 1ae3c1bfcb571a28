/*
 * One achievement row as Unity serializes it: each value lives in a private field marked
 * SerializeField, and a matching public property with ExposeProperty reads or writes that field
 * directly. No property checks, converts or cross-validates anything, so every int and string
 * keeps whatever value was stored or assigned.
 */
using System;
using UnityEngine;

// Only class defination
[System.Serializable]
public class AchievementInfoz_JPData
{
	/// <summary>
	/// Unity saves these fields under their lowercase names, so renaming a field detaches it from
	/// values already saved in assets, while renaming only the property leaves stored data intact.
	/// </summary>
	[SerializeField]
	int namount;
	[SerializeField]
	int ncardidx;
	[SerializeField]
	int ncash;
	[SerializeField]
	int nexp;
	[SerializeField]
	int nfp;
	[SerializeField]
	int nghem;
	[SerializeField]
	int ngiftdescidx;
	[SerializeField]
	int ngifttitleidx;
	[SerializeField]
	int nhidden;
	[SerializeField]
	int nidx;
	[SerializeField]
	int nissystemmsg;
	[SerializeField]
	int nitemidx;
	[SerializeField]
	int nplayertitleidx;
	[SerializeField]
	int npreachievementidx;
	[SerializeField]
	int ntype;
	[SerializeField]
	int nvalue0;
	[SerializeField]
	int nvalue1;
	[SerializeField]
	int nvalue2;
	[SerializeField]
	string szachievementdesc;
	[SerializeField]
	string szachievementtitle;
	
	/// <summary>
	/// Each property is a plain pass-through: a setter changes the field at once, and any limits on
	/// these numbers have to be enforced by callers.
	/// </summary>
	[ExposeProperty]
	public int nAmount { get { return namount; } set { namount = value; } }
	[ExposeProperty]
	public int nCardIdx { get { return ncardidx; } set { ncardidx = value; } }
	[ExposeProperty]
	public int nCash { get { return ncash; } set { ncash = value; } }
	[ExposeProperty]
	public int nExp { get { return nexp; } set { nexp = value; } }
	[ExposeProperty]
	public int nFP { get { return nfp; } set { nfp = value; } }
	[ExposeProperty]
	public int nGhem { get { return nghem; } set { nghem = value; } }
	[ExposeProperty]
	public int nGiftDescIdx { get { return ngiftdescidx; } set { ngiftdescidx = value; } }
	[ExposeProperty]
	public int nGiftTitleIdx { get { return ngifttitleidx; } set { ngifttitleidx = value; } }
	[ExposeProperty]
	public int nHidden { get { return nhidden; } set { nhidden = value; } }
	[ExposeProperty]
	public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty]
	public int nIsSystemMsg { get { return nissystemmsg; } set { nissystemmsg = value; } }
	[ExposeProperty]
	public int nItemIdx { get { return nitemidx; } set { nitemidx = value; } }
	[ExposeProperty]
	public int nPlayerTitleIdx { get { return nplayertitleidx; } set { nplayertitleidx = value; } }
	[ExposeProperty]
	public int nPreAchievementIdx { get { return npreachievementidx; } set { npreachievementidx = value; } }
	[ExposeProperty]
	public int nType { get { return ntype; } set { ntype = value; } }
	[ExposeProperty]
	public int nValue0 { get { return nvalue0; } set { nvalue0 = value; } }
	[ExposeProperty]
	public int nValue1 { get { return nvalue1; } set { nvalue1 = value; } }
	[ExposeProperty]
	public int nValue2 { get { return nvalue2; } set { nvalue2 = value; } }
	/// <summary>
	/// An instance built with new in code starts with both string fields null until they are
	/// assigned, so readers should not assume a non-null title or description.
	/// </summary>
	[ExposeProperty]
	public string szAchievementDesc { get { return szachievementdesc; } set { szachievementdesc = value; } }
	[ExposeProperty]
	public string szAchievementTitle { get { return szachievementtitle; } set { szachievementtitle = value; } }
}
