/*
 * Holds the GlobalInfo table in a Unity asset. The GlobalInfo object owns an array of
 * GlobalInfoData rows plus sheet and worksheet names, and OnEnable replaces a null array with an
 * empty one when Unity loads or creates the asset. Each GlobalInfoData row is a flat record of
 * integer settings kept in private serialized fields, each paired with a property that reads or
 * writes it directly. No field is validated, derived from another or kept in step with another.
 * Any constraint between values, such as one being a maximum for another, has to be enforced by
 * the code that reads them.
 */
using UnityEngine;
using System;

[Serializable]
public class GlobalInfo : ScriptableObject
{
	/// <summary>
	/// Nothing here limits how many rows the array holds. Code that expects a single row must pick
	/// one itself, and an empty array has no row to read.
	/// </summary>
	public GlobalInfoData[] dataArray;

	/// <summary>
	/// Unity serializes these public fields in any case. HideInInspector keeps them out of the
	/// default inspector, while SheetName and WorksheetName below read and write them unchanged.
	/// </summary>
	[SerializeField, HideInInspector] 	public string	sheetName		= string.Empty;
	[SerializeField, HideInInspector]	public string	worksheetName	= string.Empty;
						[ExposeProperty]	public string	SheetName		{ get { return sheetName; } set { sheetName = value; } }
						[ExposeProperty]	public string	WorksheetName	{ get { return worksheetName; } set { worksheetName = value; } }



    

    /// <summary>
    /// For example, an asset whose array was never assigned gets a length-0 array here.
    /// dataArray[0] then throws IndexOutOfRangeException rather than NullReferenceException.
    /// </summary>
    private void OnEnable() 
    {
        if( dataArray == null )
        {
            this.dataArray = new GlobalInfoData[0];
        }
    }
}

/// <summary>
/// Rows are plain serializable objects stored inline in the asset. Unity saves the private fields,
/// not the properties, and keys them by field name.
/// </summary>
[Serializable]
public class GlobalInfoData {

	/// <summary>
	/// Renaming one of these backing fields makes Unity lose its saved value on the next load,
	/// because serialized data is matched by field name. The public property name can change
	/// without that effect.
	/// </summary>
	[SerializeField]	private	int	nactiveskillcooltime;
	[SerializeField]	private	int	naddsuccess;
	[SerializeField]	private	int	naddtofp;
	[SerializeField]	private	int	naddtofptobuddy;
	[SerializeField]	private	int	naddtonewfp;
	[SerializeField]	private	int	naddtonewfptobuddy;
	/// <summary>
	/// nBigSuccessProbability and nBigSuccessProbabilityMax are two independent ints. Nothing here
	/// ensures the first is at most the second or that the second is nonzero.
	/// </summary>
	[SerializeField]	private	int	nbigsuccessprobability;
	[SerializeField]	private	int	nbigsuccessprobabilitymax;
	[SerializeField]	private	int	nchallengeopenlevel;
	[SerializeField]	private	int	nchallengeresetcash;
	[SerializeField]	private	int	nchallengeshowlevel;
	[SerializeField]	private	int	ndaymaxfp;
	[SerializeField]	private	int	ndeckslotmaxcnt;
	/// <summary>
	/// nDevMode is an int with no range check, so any integer value is stored as given.
	/// </summary>
	[SerializeField]	private	int	ndevmode;
	[SerializeField]	private	int	nexploreslotmaxcnt;
	/// <summary>
	/// The five fire fields, like the tree and water groups below, are separate numbered fields
	/// rather than an array. Reading all five means touching each property, and a sixth slot needs
	/// both a new field and a new property.
	/// </summary>
	[SerializeField]	private	int	nfirebegincardinfoidx0;
	[SerializeField]	private	int	nfirebegincardinfoidx1;
	[SerializeField]	private	int	nfirebegincardinfoidx2;
	[SerializeField]	private	int	nfirebegincardinfoidx3;
	[SerializeField]	private	int	nfirebegincardinfoidx4;
	[SerializeField]	private	int	nfreefpgachacnt;
	[SerializeField]	private	int	nfreefpgachacooltimetick;
	[SerializeField]	private	int	nfreepremiumgachacnt;
	[SerializeField]	private	int	nfreepremiumgachacooltimetick;
	[SerializeField]	private	int	nfriendhelpcooltimetick;
	/// <summary>
	/// GirlInfozData has a field with the same name. The two are stored in different assets, and
	/// nothing here keeps them equal.
	/// </summary>
	[SerializeField]	private	int	ngirlcooltimetick;
	/// <summary>
	/// These follow the same pairing as the big-success fields: the value and its maximum are
	/// stored separately, with no check between them.
	/// </summary>
	[SerializeField]	private	int	ngreatsuccessprobability;
	[SerializeField]	private	int	ngreatsuccessprobabilitymax;
	[SerializeField]	private	int	nidx;
	/// <summary>
	/// nInfozVersion, nMajorVersion and nMinorVersion are separate ints, so any comparison of
	/// versions has to combine them outside this class.
	/// </summary>
	[SerializeField]	private	int	ninfozversion;
	/// <summary>
	/// These are kept as ints, not bools, so values other than 0 and 1 can be stored, and nothing
	/// here narrows them.
	/// </summary>
	[SerializeField]	private	int	niszlibusec2s;
	[SerializeField]	private	int	niszlibuses2c;
	[SerializeField]	private	int	nmajorversion;
	[SerializeField]	private	int	nmaxitemamount;
	[SerializeField]	private	int	nmaxlevel;
	[SerializeField]	private	int	nmaxoperationbaserewardcnt;
	[SerializeField]	private	int	nmaxrank;
	[SerializeField]	private	int	nmaxviplevel;
	[SerializeField]	private	int	nminorversion;
	[SerializeField]	private	int	nmissionfp;
	[SerializeField]	private	int	nmsglogmode;
	[SerializeField]	private	int	noperationbasechargetick;
	/// <summary>
	/// The PVP fields here and the RandomPVP fields below form two parallel groups with separate
	/// storage, so changing one group's values leaves the other unchanged. The RandomPVP group has
	/// no counterpart of nPVPTime.
	/// </summary>
	[SerializeField]	private	int	npvpcntreset;
	[SerializeField]	private	int	npvpdrawpoint;
	[SerializeField]	private	int	npvplosepoint;
	[SerializeField]	private	int	npvpnotacceptpoint;
	[SerializeField]	private	int	npvptime;
	[SerializeField]	private	int	npvpwinpoint;
	[SerializeField]	private	int	nparttimereset;
	/// <summary>
	/// nRVRNoWarTime and nRvRFP spell the same prefix with different casing. Their property names
	/// keep that casing, so callers must match each exactly.
	/// </summary>
	[SerializeField]	private	int	nrvrnowartime;
	[SerializeField]	private	int	nraidfp;
	[SerializeField]	private	int	nrandompvpcntreset;
	[SerializeField]	private	int	nrandompvpdrawpoint;
	[SerializeField]	private	int	nrandompvplosepoint;
	[SerializeField]	private	int	nrandompvpnotacceptpoint;
	[SerializeField]	private	int	nrandompvpwinpoint;
	[SerializeField]	private	int	nreqaddfp;
	[SerializeField]	private	int	nreqaddfptobuddy;
	[SerializeField]	private	int	nreqbuddymaxcnt;
	[SerializeField]	private	int	nrvrfp;
	[SerializeField]	private	int	nstpcharge;
	[SerializeField]	private	int	nstpchargetick;
	[SerializeField]	private	int	nsendfp;
	/// <summary>
	/// The tree group uses the same five-slot layout as the fire group, with indices 0 to 4.
	/// </summary>
	[SerializeField]	private	int	ntreebegincardinfoidx0;
	[SerializeField]	private	int	ntreebegincardinfoidx1;
	[SerializeField]	private	int	ntreebegincardinfoidx2;
	[SerializeField]	private	int	ntreebegincardinfoidx3;
	[SerializeField]	private	int	ntreebegincardinfoidx4;
	[SerializeField]	private	int	nusebuddyhelpcash;
	[SerializeField]	private	int	nusebuddyhelpghem;
	/// <summary>
	/// The water group is the third five-slot set, laid out like the fire and tree groups.
	/// </summary>
	[SerializeField]	private	int	nwaterbegincardinfoidx0;
	[SerializeField]	private	int	nwaterbegincardinfoidx1;
	[SerializeField]	private	int	nwaterbegincardinfoidx2;
	[SerializeField]	private	int	nwaterbegincardinfoidx3;
	[SerializeField]	private	int	nwaterbegincardinfoidx4;

									/// <summary>
									/// Every property below is a direct pass-through: get returns
									/// the backing field and set overwrites it, with no validation,
									/// events or conversion. Setting one on a row reached through a
									/// loaded asset changes the in-memory instance that all
									/// references to that asset share.
									/// </summary>
									[ExposeProperty]	public	int	nActiveSkillCooltime	{ get { return nactiveskillcooltime; } set { nactiveskillcooltime = value; } }
									[ExposeProperty]	public	int	nAddSuccess	{ get { return naddsuccess; } set { naddsuccess = value; } }
									[ExposeProperty]	public	int	nAddToFP	{ get { return naddtofp; } set { naddtofp = value; } }
									[ExposeProperty]	public	int	nAddToFPToBuddy	{ get { return naddtofptobuddy; } set { naddtofptobuddy = value; } }
									/// <summary>
									/// The name uses a lowercase 't' in Addto, unlike nAddToFP. C#
									/// is case-sensitive, so both spellings must be used as
									/// written.
									/// </summary>
									[ExposeProperty]	public	int	nAddtoNewFP	{ get { return naddtonewfp; } set { naddtonewfp = value; } }
									[ExposeProperty]	public	int	nAddtoNewFPToBuddy	{ get { return naddtonewfptobuddy; } set { naddtonewfptobuddy = value; } }
									[ExposeProperty]	public	int	nBigSuccessProbability	{ get { return nbigsuccessprobability; } set { nbigsuccessprobability = value; } }
									[ExposeProperty]	public	int	nBigSuccessProbabilityMax	{ get { return nbigsuccessprobabilitymax; } set { nbigsuccessprobabilitymax = value; } }
									[ExposeProperty]	public	int	nChallengeOpenLevel	{ get { return nchallengeopenlevel; } set { nchallengeopenlevel = value; } }
									[ExposeProperty]	public	int	nChallengeResetCash	{ get { return nchallengeresetcash; } set { nchallengeresetcash = value; } }
									[ExposeProperty]	public	int	nChallengeShowLevel	{ get { return nchallengeshowlevel; } set { nchallengeshowlevel = value; } }
									[ExposeProperty]	public	int	nDayMaxFP	{ get { return ndaymaxfp; } set { ndaymaxfp = value; } }
									[ExposeProperty]	public	int	nDeckSlotMaxCnt	{ get { return ndeckslotmaxcnt; } set { ndeckslotmaxcnt = value; } }
									[ExposeProperty]	public	int	nDevMode	{ get { return ndevmode; } set { ndevmode = value; } }
									[ExposeProperty]	public	int	nExploreSlotMaxCnt	{ get { return nexploreslotmaxcnt; } set { nexploreslotmaxcnt = value; } }
									[ExposeProperty]	public	int	nFireBeginCardInfoIdx0	{ get { return nfirebegincardinfoidx0; } set { nfirebegincardinfoidx0 = value; } }
									[ExposeProperty]	public	int	nFireBeginCardInfoIdx1	{ get { return nfirebegincardinfoidx1; } set { nfirebegincardinfoidx1 = value; } }
									[ExposeProperty]	public	int	nFireBeginCardInfoIdx2	{ get { return nfirebegincardinfoidx2; } set { nfirebegincardinfoidx2 = value; } }
									[ExposeProperty]	public	int	nFireBeginCardInfoIdx3	{ get { return nfirebegincardinfoidx3; } set { nfirebegincardinfoidx3 = value; } }
									[ExposeProperty]	public	int	nFireBeginCardInfoIdx4	{ get { return nfirebegincardinfoidx4; } set { nfirebegincardinfoidx4 = value; } }
									[ExposeProperty]	public	int	nFreeFPGachaCnt	{ get { return nfreefpgachacnt; } set { nfreefpgachacnt = value; } }
									[ExposeProperty]	public	int	nFreeFPGachaCooltimeTick	{ get { return nfreefpgachacooltimetick; } set { nfreefpgachacooltimetick = value; } }
									[ExposeProperty]	public	int	nFreePremiumGachaCnt	{ get { return nfreepremiumgachacnt; } set { nfreepremiumgachacnt = value; } }
									[ExposeProperty]	public	int	nFreePremiumGachaCooltimeTick	{ get { return nfreepremiumgachacooltimetick; } set { nfreepremiumgachacooltimetick = value; } }
									[ExposeProperty]	public	int	nFriendHelpCooltimeTick	{ get { return nfriendhelpcooltimetick; } set { nfriendhelpcooltimetick = value; } }
									[ExposeProperty]	public	int	nGirlCooltimeTick	{ get { return ngirlcooltimetick; } set { ngirlcooltimetick = value; } }
									[ExposeProperty]	public	int	nGreatSuccessProbability	{ get { return ngreatsuccessprobability; } set { ngreatsuccessprobability = value; } }
									[ExposeProperty]	public	int	nGreatSuccessProbabilityMax	{ get { return ngreatsuccessprobabilitymax; } set { ngreatsuccessprobabilitymax = value; } }
									[ExposeProperty]	public	int	nIdx	{ get { return nidx; } set { nidx = value; } }
									[ExposeProperty]	public	int	nInfozVersion	{ get { return ninfozversion; } set { ninfozversion = value; } }
									/// <summary>
									/// Both properties return the raw int, so a caller treating
									/// them as flags decides for itself how nonzero values are
									/// read.
									/// </summary>
									[ExposeProperty]	public	int	nIsZlibUseC2S	{ get { return niszlibusec2s; } set { niszlibusec2s = value; } }
									[ExposeProperty]	public	int	nIsZlibUseS2C	{ get { return niszlibuses2c; } set { niszlibuses2c = value; } }
									[ExposeProperty]	public	int	nMajorVersion	{ get { return nmajorversion; } set { nmajorversion = value; } }
									[ExposeProperty]	public	int	nMaxItemAmount	{ get { return nmaxitemamount; } set { nmaxitemamount = value; } }
									[ExposeProperty]	public	int	nMaxLevel	{ get { return nmaxlevel; } set { nmaxlevel = value; } }
									[ExposeProperty]	public	int	nMaxOperationBaseRewardCnt	{ get { return nmaxoperationbaserewardcnt; } set { nmaxoperationbaserewardcnt = value; } }
									[ExposeProperty]	public	int	nMaxRank	{ get { return nmaxrank; } set { nmaxrank = value; } }
									/// <summary>
									/// nMaxVIPLevel and nMaxLevel are only stored limits; no
									/// property here clamps any level against them.
									/// </summary>
									[ExposeProperty]	public	int	nMaxVIPLevel	{ get { return nmaxviplevel; } set { nmaxviplevel = value; } }
									[ExposeProperty]	public	int	nMinorVersion	{ get { return nminorversion; } set { nminorversion = value; } }
									[ExposeProperty]	public	int	nMissionFP	{ get { return nmissionfp; } set { nmissionfp = value; } }
									[ExposeProperty]	public	int	nMsgLogMode	{ get { return nmsglogmode; } set { nmsglogmode = value; } }
									[ExposeProperty]	public	int	nOperationBaseChargeTick	{ get { return noperationbasechargetick; } set { noperationbasechargetick = value; } }
									[ExposeProperty]	public	int	nPVPCntReset	{ get { return npvpcntreset; } set { npvpcntreset = value; } }
									[ExposeProperty]	public	int	nPVPDrawPoint	{ get { return npvpdrawpoint; } set { npvpdrawpoint = value; } }
									[ExposeProperty]	public	int	nPVPLosePoint	{ get { return npvplosepoint; } set { npvplosepoint = value; } }
									[ExposeProperty]	public	int	nPVPNotAcceptPoint	{ get { return npvpnotacceptpoint; } set { npvpnotacceptpoint = value; } }
									[ExposeProperty]	public	int	nPVPTime	{ get { return npvptime; } set { npvptime = value; } }
									[ExposeProperty]	public	int	nPVPWinPoint	{ get { return npvpwinpoint; } set { npvpwinpoint = value; } }
									[ExposeProperty]	public	int	nPartTimeReset	{ get { return nparttimereset; } set { nparttimereset = value; } }
									[ExposeProperty]	public	int	nRVRNoWarTime	{ get { return nrvrnowartime; } set { nrvrnowartime = value; } }
									[ExposeProperty]	public	int	nRaidFP	{ get { return nraidfp; } set { nraidfp = value; } }
									[ExposeProperty]	public	int	nRandomPVPCntReset	{ get { return nrandompvpcntreset; } set { nrandompvpcntreset = value; } }
									[ExposeProperty]	public	int	nRandomPVPDrawPoint	{ get { return nrandompvpdrawpoint; } set { nrandompvpdrawpoint = value; } }
									[ExposeProperty]	public	int	nRandomPVPLosePoint	{ get { return nrandompvplosepoint; } set { nrandompvplosepoint = value; } }
									[ExposeProperty]	public	int	nRandomPVPNotAcceptPoint	{ get { return nrandompvpnotacceptpoint; } set { nrandompvpnotacceptpoint = value; } }
									[ExposeProperty]	public	int	nRandomPVPWinPoint	{ get { return nrandompvpwinpoint; } set { nrandompvpwinpoint = value; } }
									[ExposeProperty]	public	int	nReqAddFP	{ get { return nreqaddfp; } set { nreqaddfp = value; } }
									[ExposeProperty]	public	int	nReqAddFPToBuddy	{ get { return nreqaddfptobuddy; } set { nreqaddfptobuddy = value; } }
									[ExposeProperty]	public	int	nReqBuddyMaxCnt	{ get { return nreqbuddymaxcnt; } set { nreqbuddymaxcnt = value; } }
									[ExposeProperty]	public	int	nRvRFP	{ get { return nrvrfp; } set { nrvrfp = value; } }
									/// <summary>
									/// nSTPCharge and nSTPChargeTick are independent values, and
									/// nothing here derives one from the other.
									/// </summary>
									[ExposeProperty]	public	int	nSTPCharge	{ get { return nstpcharge; } set { nstpcharge = value; } }
									[ExposeProperty]	public	int	nSTPChargeTick	{ get { return nstpchargetick; } set { nstpchargetick = value; } }
									[ExposeProperty]	public	int	nSendFP	{ get { return nsendfp; } set { nsendfp = value; } }
									[ExposeProperty]	public	int	nTreeBeginCardInfoIdx0	{ get { return ntreebegincardinfoidx0; } set { ntreebegincardinfoidx0 = value; } }
									[ExposeProperty]	public	int	nTreeBeginCardInfoIdx1	{ get { return ntreebegincardinfoidx1; } set { ntreebegincardinfoidx1 = value; } }
									[ExposeProperty]	public	int	nTreeBeginCardInfoIdx2	{ get { return ntreebegincardinfoidx2; } set { ntreebegincardinfoidx2 = value; } }
									[ExposeProperty]	public	int	nTreeBeginCardInfoIdx3	{ get { return ntreebegincardinfoidx3; } set { ntreebegincardinfoidx3 = value; } }
									[ExposeProperty]	public	int	nTreeBeginCardInfoIdx4	{ get { return ntreebegincardinfoidx4; } set { ntreebegincardinfoidx4 = value; } }
									[ExposeProperty]	public	int	nUseBuddyHelpCash	{ get { return nusebuddyhelpcash; } set { nusebuddyhelpcash = value; } }
									/// <summary>
									/// Callers must use the spelling Ghem exactly as it stands,
									/// since it is both the property name and the field name.
									/// </summary>
									[ExposeProperty]	public	int	nUseBuddyHelpGhem	{ get { return nusebuddyhelpghem; } set { nusebuddyhelpghem = value; } }
									[ExposeProperty]	public	int	nWaterBeginCardInfoIdx0	{ get { return nwaterbegincardinfoidx0; } set { nwaterbegincardinfoidx0 = value; } }
									[ExposeProperty]	public	int	nWaterBeginCardInfoIdx1	{ get { return nwaterbegincardinfoidx1; } set { nwaterbegincardinfoidx1 = value; } }
									[ExposeProperty]	public	int	nWaterBeginCardInfoIdx2	{ get { return nwaterbegincardinfoidx2; } set { nwaterbegincardinfoidx2 = value; } }
									[ExposeProperty]	public	int	nWaterBeginCardInfoIdx3	{ get { return nwaterbegincardinfoidx3; } set { nwaterbegincardinfoidx3 = value; } }
									/// <summary>
									/// This is the last property. Adding a setting means adding a
									/// private [SerializeField] field and a matching property, and
									/// existing assets load the new field with its default of 0
									/// until it is set.
									/// </summary>
									[ExposeProperty]	public	int	nWaterBeginCardInfoIdx4	{ get { return nwaterbegincardinfoidx4; } set { nwaterbegincardinfoidx4 = value; } }
}
