/*
 * Holds one record of raid settings as private fields that Unity serializes, each mirrored by a
 * public get/set property marked ExposeProperty that reads or writes its field directly. The class
 * is [Serializable] and not a MonoBehaviour or ScriptableObject, so Unity stores it inline inside
 * whatever serialized object holds it. The fields fall into groups by prefix: the fail_, first_,
 * la_ and part_ reward sets (cash, exp, ghem, count, index); the finalattack, first and
 * participate amount/idx/type triples; five numbered reward-box slots; and string gift texts.
 * Nothing in the class ties fields together, so keeping related values consistent is up to the
 * code that fills or reads them.
 */
using System;
using UnityEngine;

[Serializable]
public class RaidInfozData
{
	/// <summary>
	/// Unity matches serialized data to private fields by field name, so renaming this or any other
	/// field here drops its stored value on load. Renaming a public property leaves stored data
	/// untouched.
	/// </summary>
	[SerializeField]
	private int nbosshp;
	[SerializeField]
	private int nconstclearmissionidx;
	[SerializeField]
	private int nconstrank;
	[SerializeField]
	private int ndifficulty;
	[SerializeField]
	private int nexp;
	/// <summary>
	/// nfailexp and nfail_exp, like nfailghem and nfail_ghem below, are distinct fields with
	/// separate properties (nFailExp versus nFail_Exp). Writing one leaves the other unchanged, so
	/// a writer must use the same one its reader uses.
	/// </summary>
	[SerializeField]
	private int nfailexp;
	[SerializeField]
	private int nfailghem;
	/// <summary>
	/// Start of the fail_ reward set. The first_, la_ and part_ sets below repeat its cash, exp,
	/// ghem, count and index layout, each set as its own separate fields.
	/// </summary>
	[SerializeField]
	private int nfail_cash;
	[SerializeField]
	private int nfail_exp;
	[SerializeField]
	private int nfail_ghem;
	[SerializeField]
	private int nfail_numrewardcount;
	[SerializeField]
	private int nfail_rewardinfoidx;
	[SerializeField]
	private int nfirst_cash;
	[SerializeField]
	private int nfirst_exp;
	[SerializeField]
	private int nfirst_ghem;
	[SerializeField]
	private int nfirst_numrewardcount;
	[SerializeField]
	private int nfirst_rewardinfoidx;
	[SerializeField]
	private int nghem;
	[SerializeField]
	private int ngiftdescidx;
	[SerializeField]
	private int ngifttitleidx;
	/// <summary>
	/// Like every int field here it has no initializer, so it reads zero until assigned or
	/// deserialized. Nothing in this class checks its range or uniqueness.
	/// </summary>
	[SerializeField]
	private int nidx;
	/// <summary>
	/// Stored as an int, not a bool. The class gives no meaning to any particular value, so zero,
	/// one or any other number is kept as given.
	/// </summary>
	[SerializeField]
	private int nissystemmsg;
	[SerializeField]
	private int nla_cash;
	[SerializeField]
	private int nla_exp;
	[SerializeField]
	private int nla_ghem;
	[SerializeField]
	private int nla_numrewardcount;
	[SerializeField]
	private int nla_rewardinfoidx;
	[SerializeField]
	private int nmaxtry;
	[SerializeField]
	private int nmaxuser;
	[SerializeField]
	private int nmissionnum;
	[SerializeField]
	private int nmissiontime;
	[SerializeField]
	private int nname_idx;
	[SerializeField]
	private int nneedstp;
	[SerializeField]
	private int npart_cash;
	[SerializeField]
	private int npart_exp;
	[SerializeField]
	private int npart_ghem;
	[SerializeField]
	private int npart_numrewardcount;
	/// <summary>
	/// Named rewardidx rather than rewardinfoidx as in the fail_, first_ and la_ sets. Its property
	/// is nPart_RewardIdx, so a search for RewardInfoIdx misses it.
	/// </summary>
	[SerializeField]
	private int npart_rewardidx;
	[SerializeField]
	private int nraidfp;
	/// <summary>
	/// With the matching nrewardidx_ and nrewardtype_ fields, these form three amount/idx/type
	/// triples keyed by finalattack, first and participate. They are separate from the first_ and
	/// part_ sets above, and nothing keeps the two in step.
	/// </summary>
	[SerializeField]
	private int nrewardamount_finalattack;
	[SerializeField]
	private int nrewardamount_first;
	[SerializeField]
	private int nrewardamount_participate;
	/// <summary>
	/// Five numbered slots, 0 to 4, numbered like the nrewardinfoclearidx0 to 4 fields below.
	/// Because they are separate fields rather than an array, code that walks the slots must name
	/// each property, for example nRewardBoxClearCount2 together with nRewardInfoClearIdx2 for slot
	/// 2.
	/// </summary>
	[SerializeField]
	private int nrewardboxclearcount0;
	[SerializeField]
	private int nrewardboxclearcount1;
	[SerializeField]
	private int nrewardboxclearcount2;
	[SerializeField]
	private int nrewardboxclearcount3;
	[SerializeField]
	private int nrewardboxclearcount4;
	[SerializeField]
	private int nrewardboxrepeatcount;
	[SerializeField]
	private int nrewardidx_finalattack;
	[SerializeField]
	private int nrewardidx_first;
	[SerializeField]
	private int nrewardidx_participate;
	[SerializeField]
	private int nrewardinfoclearidx0;
	[SerializeField]
	private int nrewardinfoclearidx1;
	[SerializeField]
	private int nrewardinfoclearidx2;
	[SerializeField]
	private int nrewardinfoclearidx3;
	[SerializeField]
	private int nrewardinfoclearidx4;
	[SerializeField]
	private int nrewardinfoidx;
	[SerializeField]
	private int nrewardtype_finalattack;
	[SerializeField]
	private int nrewardtype_first;
	[SerializeField]
	private int nrewardtype_participate;
	[SerializeField]
	private int nstagenum;
	[SerializeField]
	private int ntime;
	/// <summary>
	/// The string fields have no initializer, so an instance created with new holds null in each of
	/// them until it is set or deserialized. Callers that format or compare these values may
	/// therefore get null.
	/// </summary>
	[SerializeField]
	private string szgiftdesc;
	[SerializeField]
	private string szgiftkey;
	[SerializeField]
	private string szgifttitle;
	[SerializeField]
	private string szname;

	/// <summary>
	/// Each property below only passes its value through to its field, with no validation, clamping
	/// or change notification. Negative or out-of-range numbers are stored exactly as given.
	/// </summary>
	[ExposeProperty]
	public int nBossHP
	{
		get
		{
			return this.nbosshp;
		}
		set
		{
			this.nbosshp = value;
		}
	}

	[ExposeProperty]
	public int nConstClearMissionIdx
	{
		get
		{
			return this.nconstclearmissionidx;
		}
		set
		{
			this.nconstclearmissionidx = value;
		}
	}

	[ExposeProperty]
	public int nConstRank
	{
		get
		{
			return this.nconstrank;
		}
		set
		{
			this.nconstrank = value;
		}
	}

	[ExposeProperty]
	public int nDifficulty
	{
		get
		{
			return this.ndifficulty;
		}
		set
		{
			this.ndifficulty = value;
		}
	}

	[ExposeProperty]
	public int nExp
	{
		get
		{
			return this.nexp;
		}
		set
		{
			this.nexp = value;
		}
	}

	/// <summary>
	/// Reads and writes nfailexp only. nFail_Exp further down backs the separate nfail_exp field.
	/// </summary>
	[ExposeProperty]
	public int nFailExp
	{
		get
		{
			return this.nfailexp;
		}
		set
		{
			this.nfailexp = value;
		}
	}

	[ExposeProperty]
	public int nFailGhem
	{
		get
		{
			return this.nfailghem;
		}
		set
		{
			this.nfailghem = value;
		}
	}

	[ExposeProperty]
	public int nFail_Cash
	{
		get
		{
			return this.nfail_cash;
		}
		set
		{
			this.nfail_cash = value;
		}
	}

	/// <summary>
	/// Counterpart to nFailExp above: it backs nfail_exp, and the two values can differ.
	/// </summary>
	[ExposeProperty]
	public int nFail_Exp
	{
		get
		{
			return this.nfail_exp;
		}
		set
		{
			this.nfail_exp = value;
		}
	}

	[ExposeProperty]
	public int nFail_Ghem
	{
		get
		{
			return this.nfail_ghem;
		}
		set
		{
			this.nfail_ghem = value;
		}
	}

	[ExposeProperty]
	public int nFail_NumRewardCount
	{
		get
		{
			return this.nfail_numrewardcount;
		}
		set
		{
			this.nfail_numrewardcount = value;
		}
	}

	[ExposeProperty]
	public int nFail_RewardInfoIdx
	{
		get
		{
			return this.nfail_rewardinfoidx;
		}
		set
		{
			this.nfail_rewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nFirst_Cash
	{
		get
		{
			return this.nfirst_cash;
		}
		set
		{
			this.nfirst_cash = value;
		}
	}

	[ExposeProperty]
	public int nFirst_Exp
	{
		get
		{
			return this.nfirst_exp;
		}
		set
		{
			this.nfirst_exp = value;
		}
	}

	[ExposeProperty]
	public int nFirst_Ghem
	{
		get
		{
			return this.nfirst_ghem;
		}
		set
		{
			this.nfirst_ghem = value;
		}
	}

	[ExposeProperty]
	public int nFirst_NumRewardCount
	{
		get
		{
			return this.nfirst_numrewardcount;
		}
		set
		{
			this.nfirst_numrewardcount = value;
		}
	}

	[ExposeProperty]
	public int nFirst_RewardInfoIdx
	{
		get
		{
			return this.nfirst_rewardinfoidx;
		}
		set
		{
			this.nfirst_rewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nGhem
	{
		get
		{
			return this.nghem;
		}
		set
		{
			this.nghem = value;
		}
	}

	[ExposeProperty]
	public int nGiftDescIdx
	{
		get
		{
			return this.ngiftdescidx;
		}
		set
		{
			this.ngiftdescidx = value;
		}
	}

	[ExposeProperty]
	public int nGiftTitleIdx
	{
		get
		{
			return this.ngifttitleidx;
		}
		set
		{
			this.ngifttitleidx = value;
		}
	}

	[ExposeProperty]
	public int nIdx
	{
		get
		{
			return this.nidx;
		}
		set
		{
			this.nidx = value;
		}
	}

	[ExposeProperty]
	public int nIsSystemMsg
	{
		get
		{
			return this.nissystemmsg;
		}
		set
		{
			this.nissystemmsg = value;
		}
	}

	[ExposeProperty]
	public int nLA_Cash
	{
		get
		{
			return this.nla_cash;
		}
		set
		{
			this.nla_cash = value;
		}
	}

	[ExposeProperty]
	public int nLA_Exp
	{
		get
		{
			return this.nla_exp;
		}
		set
		{
			this.nla_exp = value;
		}
	}

	[ExposeProperty]
	public int nLA_Ghem
	{
		get
		{
			return this.nla_ghem;
		}
		set
		{
			this.nla_ghem = value;
		}
	}

	[ExposeProperty]
	public int nLA_NumRewardCount
	{
		get
		{
			return this.nla_numrewardcount;
		}
		set
		{
			this.nla_numrewardcount = value;
		}
	}

	[ExposeProperty]
	public int nLA_RewardInfoIdx
	{
		get
		{
			return this.nla_rewardinfoidx;
		}
		set
		{
			this.nla_rewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nMaxTry
	{
		get
		{
			return this.nmaxtry;
		}
		set
		{
			this.nmaxtry = value;
		}
	}

	[ExposeProperty]
	public int nMaxUser
	{
		get
		{
			return this.nmaxuser;
		}
		set
		{
			this.nmaxuser = value;
		}
	}

	[ExposeProperty]
	public int nMissionNum
	{
		get
		{
			return this.nmissionnum;
		}
		set
		{
			this.nmissionnum = value;
		}
	}

	[ExposeProperty]
	public int nMissionTime
	{
		get
		{
			return this.nmissiontime;
		}
		set
		{
			this.nmissiontime = value;
		}
	}

	[ExposeProperty]
	public int nName_Idx
	{
		get
		{
			return this.nname_idx;
		}
		set
		{
			this.nname_idx = value;
		}
	}

	[ExposeProperty]
	public int nNeedSTP
	{
		get
		{
			return this.nneedstp;
		}
		set
		{
			this.nneedstp = value;
		}
	}

	[ExposeProperty]
	public int nPart_Cash
	{
		get
		{
			return this.npart_cash;
		}
		set
		{
			this.npart_cash = value;
		}
	}

	[ExposeProperty]
	public int nPart_Exp
	{
		get
		{
			return this.npart_exp;
		}
		set
		{
			this.npart_exp = value;
		}
	}

	[ExposeProperty]
	public int nPart_Ghem
	{
		get
		{
			return this.npart_ghem;
		}
		set
		{
			this.npart_ghem = value;
		}
	}

	[ExposeProperty]
	public int nPart_NumRewardCount
	{
		get
		{
			return this.npart_numrewardcount;
		}
		set
		{
			this.npart_numrewardcount = value;
		}
	}

	/// <summary>
	/// The only reward-index property in the four prefixed sets that lacks Info in its name.
	/// </summary>
	[ExposeProperty]
	public int nPart_RewardIdx
	{
		get
		{
			return this.npart_rewardidx;
		}
		set
		{
			this.npart_rewardidx = value;
		}
	}

	[ExposeProperty]
	public int nRaidFP
	{
		get
		{
			return this.nraidfp;
		}
		set
		{
			this.nraidfp = value;
		}
	}

	[ExposeProperty]
	public int nRewardAmount_FinalAttack
	{
		get
		{
			return this.nrewardamount_finalattack;
		}
		set
		{
			this.nrewardamount_finalattack = value;
		}
	}

	[ExposeProperty]
	public int nRewardAmount_First
	{
		get
		{
			return this.nrewardamount_first;
		}
		set
		{
			this.nrewardamount_first = value;
		}
	}

	[ExposeProperty]
	public int nRewardAmount_Participate
	{
		get
		{
			return this.nrewardamount_participate;
		}
		set
		{
			this.nrewardamount_participate = value;
		}
	}

	/// <summary>
	/// Each numbered count property maps to exactly one field, so changing the number of slots
	/// means adding or removing both a field and a property.
	/// </summary>
	[ExposeProperty]
	public int nRewardBoxClearCount0
	{
		get
		{
			return this.nrewardboxclearcount0;
		}
		set
		{
			this.nrewardboxclearcount0 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount1
	{
		get
		{
			return this.nrewardboxclearcount1;
		}
		set
		{
			this.nrewardboxclearcount1 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount2
	{
		get
		{
			return this.nrewardboxclearcount2;
		}
		set
		{
			this.nrewardboxclearcount2 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount3
	{
		get
		{
			return this.nrewardboxclearcount3;
		}
		set
		{
			this.nrewardboxclearcount3 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount4
	{
		get
		{
			return this.nrewardboxclearcount4;
		}
		set
		{
			this.nrewardboxclearcount4 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxRepeatCount
	{
		get
		{
			return this.nrewardboxrepeatcount;
		}
		set
		{
			this.nrewardboxrepeatcount = value;
		}
	}

	[ExposeProperty]
	public int nRewardIdx_FinalAttack
	{
		get
		{
			return this.nrewardidx_finalattack;
		}
		set
		{
			this.nrewardidx_finalattack = value;
		}
	}

	[ExposeProperty]
	public int nRewardIdx_First
	{
		get
		{
			return this.nrewardidx_first;
		}
		set
		{
			this.nrewardidx_first = value;
		}
	}

	[ExposeProperty]
	public int nRewardIdx_Participate
	{
		get
		{
			return this.nrewardidx_participate;
		}
		set
		{
			this.nrewardidx_participate = value;
		}
	}

	/// <summary>
	/// Indexes 0 to 4 follow the same numbering as the nRewardBoxClearCount properties.
	/// </summary>
	[ExposeProperty]
	public int nRewardInfoClearIdx0
	{
		get
		{
			return this.nrewardinfoclearidx0;
		}
		set
		{
			this.nrewardinfoclearidx0 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx1
	{
		get
		{
			return this.nrewardinfoclearidx1;
		}
		set
		{
			this.nrewardinfoclearidx1 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx2
	{
		get
		{
			return this.nrewardinfoclearidx2;
		}
		set
		{
			this.nrewardinfoclearidx2 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx3
	{
		get
		{
			return this.nrewardinfoclearidx3;
		}
		set
		{
			this.nrewardinfoclearidx3 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx4
	{
		get
		{
			return this.nrewardinfoclearidx4;
		}
		set
		{
			this.nrewardinfoclearidx4 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoIdx
	{
		get
		{
			return this.nrewardinfoidx;
		}
		set
		{
			this.nrewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nRewardType_FinalAttack
	{
		get
		{
			return this.nrewardtype_finalattack;
		}
		set
		{
			this.nrewardtype_finalattack = value;
		}
	}

	[ExposeProperty]
	public int nRewardType_First
	{
		get
		{
			return this.nrewardtype_first;
		}
		set
		{
			this.nrewardtype_first = value;
		}
	}

	[ExposeProperty]
	public int nRewardType_Participate
	{
		get
		{
			return this.nrewardtype_participate;
		}
		set
		{
			this.nrewardtype_participate = value;
		}
	}

	[ExposeProperty]
	public int nStageNum
	{
		get
		{
			return this.nstagenum;
		}
		set
		{
			this.nstagenum = value;
		}
	}

	[ExposeProperty]
	public int nTime
	{
		get
		{
			return this.ntime;
		}
		set
		{
			this.ntime = value;
		}
	}

	/// <summary>
	/// The setter accepts null or empty strings and stores them unchanged. The gift text properties
	/// below behave the same way.
	/// </summary>
	[ExposeProperty]
	public string szGiftDesc
	{
		get
		{
			return this.szgiftdesc;
		}
		set
		{
			this.szgiftdesc = value;
		}
	}

	[ExposeProperty]
	public string szGiftKey
	{
		get
		{
			return this.szgiftkey;
		}
		set
		{
			this.szgiftkey = value;
		}
	}

	[ExposeProperty]
	public string szGiftTitle
	{
		get
		{
			return this.szgifttitle;
		}
		set
		{
			this.szgifttitle = value;
		}
	}

	/// <summary>
	/// No trimming or checks are done here, so an empty or null name reaches readers as is.
	/// </summary>
	[ExposeProperty]
	public string szName
	{
		get
		{
			return this.szname;
		}
		set
		{
			this.szname = value;
		}
	}
}
