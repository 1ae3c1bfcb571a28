/*
 * Holds one row of raid settings as plain serializable values. Each private field carries
 * [SerializeField] so that Unity stores it. A matching public property, tagged with
 * ExposePropertyAttribute, reads or writes that field directly, with no checks or side effects.
 * Nothing in the class computes, validates or links values, so whatever fills the row decides what
 * the values mean and whether they agree. Unity stores serialized data by field name, so the
 * lower-case backing names are the persisted keys and the capitalised properties are the names
 * code uses.
 */
using UnityEngine;

/// <summary>
/// Marking this plain class serializable lets Unity serialize its instances when they appear as a
/// field or an array element inside a serialized object.
/// </summary>
[System.Serializable]
public class RaidInfoz_JPData {
	#region Exposed Properties
	
	/// <summary>
	/// Renaming this or any other backing field loses the value already stored under the old name
	/// in existing assets, because Unity matches serialized data by field name. Rename only the
	/// property if just the code-facing name must change.
	/// </summary>
	[SerializeField] private int nbosshp;
	/// <summary>
	/// The getter and setter pass the value straight through, so a negative, zero or int.MaxValue
	/// boss HP is stored as given. Any range rule has to live in the code that reads nBossHP.
	/// </summary>
	[ExposePropertyAttribute]
	public int nBossHP {
		get { return nbosshp; }
		set { nbosshp = value; }
	}


	[SerializeField] private int nconstclearmissionidx;
	[ExposePropertyAttribute]
	public int nConstClearMissionIdx {
		get { return nconstclearmissionidx; }
		set { nconstclearmissionidx = value; }
	}


	[SerializeField] private int nconstrank;
	[ExposePropertyAttribute]
	public int nConstRank {
		get { return nconstrank; }
		set { nconstrank = value; }
	}


	/// <summary>
	/// Stored as a bare int rather than an enum, so any number round-trips unchanged. Code that
	/// switches on nDifficulty must handle values it does not expect.
	/// </summary>
	[SerializeField] private int ndifficulty;
	[ExposePropertyAttribute]
	public int nDifficulty {
		get { return ndifficulty; }
		set { ndifficulty = value; }
	}


	[SerializeField] private int nexp;
	[ExposePropertyAttribute]
	public int nExp {
		get { return nexp; }
		set { nexp = value; }
	}


	/// <summary>
	/// nfailexp and nfail_exp further down are separate fields with separate properties, nFailExp
	/// and nFail_Exp. Writing one leaves the other unchanged, so a reader must use the one its data
	/// source actually fills.
	/// </summary>
	[SerializeField] private int nfailexp;
	[ExposePropertyAttribute]
	public int nFailExp {
		get { return nfailexp; }
		set { nfailexp = value; }
	}


	/// <summary>
	/// Independent of nfail_ghem further down, in the same way that nfailexp is independent of
	/// nfail_exp.
	/// </summary>
	[SerializeField] private int nfailghem;
	[ExposePropertyAttribute]
	public int nFailGhem {
		get { return nfailghem; }
		set { nfailghem = value; }
	}


	/// <summary>
	/// The nFail_ fields form one group of cash, exp, ghem, reward count and reward info index. The
	/// nFirst_, nLA_ and nPart_ groups repeat that shape, and each group is stored in its own
	/// fields with no shared code.
	/// </summary>
	[SerializeField] private int nfail_cash;
	[ExposePropertyAttribute]
	public int nFail_Cash {
		get { return nfail_cash; }
		set { nfail_cash = value; }
	}


	[SerializeField] private int nfail_exp;
	[ExposePropertyAttribute]
	public int nFail_Exp {
		get { return nfail_exp; }
		set { nfail_exp = value; }
	}


	[SerializeField] private int nfail_ghem;
	[ExposePropertyAttribute]
	public int nFail_Ghem {
		get { return nfail_ghem; }
		set { nfail_ghem = value; }
	}


	/// <summary>
	/// Like the other NumRewardCount values, this is a bare int. Nothing here ties it to any array
	/// length, and a zero or negative count passes through unchanged.
	/// </summary>
	[SerializeField] private int nfail_numrewardcount;
	[ExposePropertyAttribute]
	public int nFail_NumRewardCount {
		get { return nfail_numrewardcount; }
		set { nfail_numrewardcount = value; }
	}


	[SerializeField] private int nfail_rewardinfoidx;
	[ExposePropertyAttribute]
	public int nFail_RewardInfoIdx {
		get { return nfail_rewardinfoidx; }
		set { nfail_rewardinfoidx = value; }
	}


	[SerializeField] private int nfirst_cash;
	[ExposePropertyAttribute]
	public int nFirst_Cash {
		get { return nfirst_cash; }
		set { nfirst_cash = value; }
	}


	[SerializeField] private int nfirst_exp;
	[ExposePropertyAttribute]
	public int nFirst_Exp {
		get { return nfirst_exp; }
		set { nfirst_exp = value; }
	}


	[SerializeField] private int nfirst_ghem;
	[ExposePropertyAttribute]
	public int nFirst_Ghem {
		get { return nfirst_ghem; }
		set { nfirst_ghem = value; }
	}


	[SerializeField] private int nfirst_numrewardcount;
	[ExposePropertyAttribute]
	public int nFirst_NumRewardCount {
		get { return nfirst_numrewardcount; }
		set { nfirst_numrewardcount = value; }
	}


	[SerializeField] private int nfirst_rewardinfoidx;
	[ExposePropertyAttribute]
	public int nFirst_RewardInfoIdx {
		get { return nfirst_rewardinfoidx; }
		set { nfirst_rewardinfoidx = value; }
	}


	[SerializeField] private int nfriendshiprewarditemidx;
	[ExposePropertyAttribute]
	public int nFriendshipRewardItemIdx {
		get { return nfriendshiprewarditemidx; }
		set { nfriendshiprewarditemidx = value; }
	}


	/// <summary>
	/// nFriendshipRewardMaxPercent and nFriendshipRewardPerRatio are raw ints with no scaling or
	/// clamping here. A value of 150 is kept as 150, and any percentage or ratio arithmetic belongs
	/// to the caller.
	/// </summary>
	[SerializeField] private int nfriendshiprewardmaxpercent;
	[ExposePropertyAttribute]
	public int nFriendshipRewardMaxPercent {
		get { return nfriendshiprewardmaxpercent; }
		set { nfriendshiprewardmaxpercent = value; }
	}


	[SerializeField] private int nfriendshiprewardperratio;
	[ExposePropertyAttribute]
	public int nFriendshipRewardPerRatio {
		get { return nfriendshiprewardperratio; }
		set { nfriendshiprewardperratio = value; }
	}


	[SerializeField] private int nghem;
	[ExposePropertyAttribute]
	public int nGhem {
		get { return nghem; }
		set { nghem = value; }
	}


	[SerializeField] private int ngiftdescidx;
	[ExposePropertyAttribute]
	public int nGiftDescIdx {
		get { return ngiftdescidx; }
		set { ngiftdescidx = value; }
	}


	[SerializeField] private int ngifttitleidx;
	[ExposePropertyAttribute]
	public int nGiftTitleIdx {
		get { return ngifttitleidx; }
		set { ngifttitleidx = value; }
	}


	/// <summary>
	/// nIdx has no uniqueness check, so two rows with the same value can sit side by side in a data
	/// array. Any lookup by nIdx decides which of them wins.
	/// </summary>
	[SerializeField] private int nidx;
	[ExposePropertyAttribute]
	public int nIdx {
		get { return nidx; }
		set { nidx = value; }
	}


	/// <summary>
	/// nIsSystemMsg is an int, not a bool, so values other than 0 and 1 are kept as they are. Do
	/// not assume it has only two states.
	/// </summary>
	[SerializeField] private int nissystemmsg;
	[ExposePropertyAttribute]
	public int nIsSystemMsg {
		get { return nissystemmsg; }
		set { nissystemmsg = value; }
	}


	[SerializeField] private int nla_cash;
	[ExposePropertyAttribute]
	public int nLA_Cash {
		get { return nla_cash; }
		set { nla_cash = value; }
	}


	[SerializeField] private int nla_exp;
	[ExposePropertyAttribute]
	public int nLA_Exp {
		get { return nla_exp; }
		set { nla_exp = value; }
	}


	[SerializeField] private int nla_ghem;
	[ExposePropertyAttribute]
	public int nLA_Ghem {
		get { return nla_ghem; }
		set { nla_ghem = value; }
	}


	[SerializeField] private int nla_numrewardcount;
	[ExposePropertyAttribute]
	public int nLA_NumRewardCount {
		get { return nla_numrewardcount; }
		set { nla_numrewardcount = value; }
	}


	[SerializeField] private int nla_rewardinfoidx;
	[ExposePropertyAttribute]
	public int nLA_RewardInfoIdx {
		get { return nla_rewardinfoidx; }
		set { nla_rewardinfoidx = value; }
	}


	/// <summary>
	/// nMaxTry and nMaxUser are limits only by name. Nothing in this class counts tries or users,
	/// or compares anything against these values.
	/// </summary>
	[SerializeField] private int nmaxtry;
	[ExposePropertyAttribute]
	public int nMaxTry {
		get { return nmaxtry; }
		set { nmaxtry = value; }
	}


	[SerializeField] private int nmaxuser;
	[ExposePropertyAttribute]
	public int nMaxUser {
		get { return nmaxuser; }
		set { nmaxuser = value; }
	}


	[SerializeField] private int nmissionnum;
	[ExposePropertyAttribute]
	public int nMissionNum {
		get { return nmissionnum; }
		set { nmissionnum = value; }
	}


	/// <summary>
	/// nMissionTime and nTime carry no unit in the code. The class stores the number and leaves the
	/// unit to whoever writes and reads it.
	/// </summary>
	[SerializeField] private int nmissiontime;
	[ExposePropertyAttribute]
	public int nMissionTime {
		get { return nmissiontime; }
		set { nmissiontime = value; }
	}


	[SerializeField] private int nname_idx;
	[ExposePropertyAttribute]
	public int nName_Idx {
		get { return nname_idx; }
		set { nname_idx = value; }
	}


	/// <summary>
	/// nNeedSTP is stored as given; this class never checks it against any current value or
	/// subtracts from it.
	/// </summary>
	[SerializeField] private int nneedstp;
	[ExposePropertyAttribute]
	public int nNeedSTP {
		get { return nneedstp; }
		set { nneedstp = value; }
	}


	[SerializeField] private int npart_cash;
	[ExposePropertyAttribute]
	public int nPart_Cash {
		get { return npart_cash; }
		set { npart_cash = value; }
	}


	[SerializeField] private int npart_exp;
	[ExposePropertyAttribute]
	public int nPart_Exp {
		get { return npart_exp; }
		set { npart_exp = value; }
	}


	[SerializeField] private int npart_ghem;
	[ExposePropertyAttribute]
	public int nPart_Ghem {
		get { return npart_ghem; }
		set { npart_ghem = value; }
	}


	[SerializeField] private int npart_numrewardcount;
	[ExposePropertyAttribute]
	public int nPart_NumRewardCount {
		get { return npart_numrewardcount; }
		set { npart_numrewardcount = value; }
	}


	/// <summary>
	/// Named nPart_RewardIdx, not nPart_RewardInfoIdx as in the Fail, First and LA groups. Code
	/// that builds property names from that pattern will not find it.
	/// </summary>
	[SerializeField] private int npart_rewardidx;
	[ExposePropertyAttribute]
	public int nPart_RewardIdx {
		get { return npart_rewardidx; }
		set { npart_rewardidx = value; }
	}


	[SerializeField] private int nraidfp;
	[ExposePropertyAttribute]
	public int nRaidFP {
		get { return nraidfp; }
		set { nraidfp = value; }
	}


	/// <summary>
	/// The final-attack, first and participate rewards are each split across three properties:
	/// amount, index and type. Those three are set and read separately, so updating one without the
	/// others leaves a mixed reward.
	/// </summary>
	[SerializeField] private int nrewardamount_finalattack;
	[ExposePropertyAttribute]
	public int nRewardAmount_FinalAttack {
		get { return nrewardamount_finalattack; }
		set { nrewardamount_finalattack = value; }
	}


	[SerializeField] private int nrewardamount_first;
	[ExposePropertyAttribute]
	public int nRewardAmount_First {
		get { return nrewardamount_first; }
		set { nrewardamount_first = value; }
	}


	[SerializeField] private int nrewardamount_participate;
	[ExposePropertyAttribute]
	public int nRewardAmount_Participate {
		get { return nrewardamount_participate; }
		set { nrewardamount_participate = value; }
	}


	/// <summary>
	/// nRewardBoxClearCount0 to 4 and nRewardInfoClearIdx0 to 4 are five numbered slots held as
	/// separate fields rather than arrays. Adding a sixth slot means adding a new field and
	/// property, and any loop over the slots must name each one.
	/// </summary>
	[SerializeField] private int nrewardboxclearcount0;
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount0 {
		get { return nrewardboxclearcount0; }
		set { nrewardboxclearcount0 = value; }
	}


	[SerializeField] private int nrewardboxclearcount1;
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount1 {
		get { return nrewardboxclearcount1; }
		set { nrewardboxclearcount1 = value; }
	}


	[SerializeField] private int nrewardboxclearcount2;
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount2 {
		get { return nrewardboxclearcount2; }
		set { nrewardboxclearcount2 = value; }
	}


	[SerializeField] private int nrewardboxclearcount3;
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount3 {
		get { return nrewardboxclearcount3; }
		set { nrewardboxclearcount3 = value; }
	}


	[SerializeField] private int nrewardboxclearcount4;
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount4 {
		get { return nrewardboxclearcount4; }
		set { nrewardboxclearcount4 = value; }
	}


	/// <summary>
	/// nRewardBoxRepeatCount is a single value that sits alongside the five clear-count slots; it
	/// is not part of their numbering.
	/// </summary>
	[SerializeField] private int nrewardboxrepeatcount;
	[ExposePropertyAttribute]
	public int nRewardBoxRepeatCount {
		get { return nrewardboxrepeatcount; }
		set { nrewardboxrepeatcount = value; }
	}


	[SerializeField] private int nrewardidx_finalattack;
	[ExposePropertyAttribute]
	public int nRewardIdx_FinalAttack {
		get { return nrewardidx_finalattack; }
		set { nrewardidx_finalattack = value; }
	}


	[SerializeField] private int nrewardidx_first;
	[ExposePropertyAttribute]
	public int nRewardIdx_First {
		get { return nrewardidx_first; }
		set { nrewardidx_first = value; }
	}


	[SerializeField] private int nrewardidx_participate;
	[ExposePropertyAttribute]
	public int nRewardIdx_Participate {
		get { return nrewardidx_participate; }
		set { nrewardidx_participate = value; }
	}


	[SerializeField] private int nrewardinfoclearidx0;
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx0 {
		get { return nrewardinfoclearidx0; }
		set { nrewardinfoclearidx0 = value; }
	}


	[SerializeField] private int nrewardinfoclearidx1;
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx1 {
		get { return nrewardinfoclearidx1; }
		set { nrewardinfoclearidx1 = value; }
	}


	[SerializeField] private int nrewardinfoclearidx2;
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx2 {
		get { return nrewardinfoclearidx2; }
		set { nrewardinfoclearidx2 = value; }
	}


	[SerializeField] private int nrewardinfoclearidx3;
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx3 {
		get { return nrewardinfoclearidx3; }
		set { nrewardinfoclearidx3 = value; }
	}


	[SerializeField] private int nrewardinfoclearidx4;
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx4 {
		get { return nrewardinfoclearidx4; }
		set { nrewardinfoclearidx4 = value; }
	}


	/// <summary>
	/// nRewardInfoIdx is separate from the five numbered nRewardInfoClearIdx slots and from the
	/// grouped RewardInfoIdx fields. Each one is stored and returned on its own.
	/// </summary>
	[SerializeField] private int nrewardinfoidx;
	[ExposePropertyAttribute]
	public int nRewardInfoIdx {
		get { return nrewardinfoidx; }
		set { nrewardinfoidx = value; }
	}


	[SerializeField] private int nrewardtype_finalattack;
	[ExposePropertyAttribute]
	public int nRewardType_FinalAttack {
		get { return nrewardtype_finalattack; }
		set { nrewardtype_finalattack = value; }
	}


	[SerializeField] private int nrewardtype_first;
	[ExposePropertyAttribute]
	public int nRewardType_First {
		get { return nrewardtype_first; }
		set { nrewardtype_first = value; }
	}


	[SerializeField] private int nrewardtype_participate;
	[ExposePropertyAttribute]
	public int nRewardType_Participate {
		get { return nrewardtype_participate; }
		set { nrewardtype_participate = value; }
	}


	[SerializeField] private int nstagenum;
	[ExposePropertyAttribute]
	public int nStageNum {
		get { return nstagenum; }
		set { nstagenum = value; }
	}


	[SerializeField] private int ntime;
	[ExposePropertyAttribute]
	public int nTime {
		get { return ntime; }
		set { ntime = value; }
	}


	/// <summary>
	/// When an instance is built with new, the string fields start as null, while the int fields
	/// start as 0. Callers reading szGiftDesc, szGiftKey, szGiftTitle or szName outside
	/// deserialized data should allow for null.
	/// </summary>
	[SerializeField] private string szgiftdesc;
	[ExposePropertyAttribute]
	public string szGiftDesc {
		get { return szgiftdesc; }
		set { szgiftdesc = value; }
	}


	[SerializeField] private string szgiftkey;
	[ExposePropertyAttribute]
	public string szGiftKey {
		get { return szgiftkey; }
		set { szgiftkey = value; }
	}


	[SerializeField] private string szgifttitle;
	[ExposePropertyAttribute]
	public string szGiftTitle {
		get { return szgifttitle; }
		set { szgifttitle = value; }
	}


	/// <summary>
	/// szName is stored next to nName_Idx. The class keeps both and never derives one from the
	/// other.
	/// </summary>
	[SerializeField] private string szname;
	[ExposePropertyAttribute]
	public string szName {
		get { return szname; }
		set { szname = value; }
	}

	
	#endregion
}
