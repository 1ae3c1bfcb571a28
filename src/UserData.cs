/*
 * Holds the client-side copy of one player's account state and the queries built on it, reached
 * through the lazily created UserData.Instance. UpdateData rebuilds nearly everything from a
 * server _PCInfo snapshot: it converts each raw record into a client data object, works out story
 * progress, compares achievement states with earlier snapshots, and reloads locally stored
 * counters before calling every OnChangeDelegate listener. Other methods combine these collections
 * with GameData tables to answer questions about cards, decks, missions, friends and girls.
 * Stamina and girl cooldown timers are computed from stored timestamps and the local clock on each
 * read. In-game bomb use is counted locally, saved to PlayerPrefs and later reported to the server
 * through ProcTemporaryUserData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ArrayI = System.Collections.Generic.List<int>;

public class UserData {

	public delegate void voidDelNoArg();

	/// <summary>
	/// UpdateOperationBase overwrites this object's fields and reward list in place rather than
	/// creating a new object.
	/// </summary>
	public _UserOperationBaseInfo OperationBaseInfo = new _UserOperationBaseInfo();
	/// <summary>
	/// Stays false until the first UpdateData completes, so the first snapshot never raises the
	/// rank-up flag.
	/// </summary>
	private bool __initialized = false;
	/// <summary>
	/// Set by UpdateData when Rank rises between snapshots, and cleared by the first read of
	/// IsRankUp.
	/// </summary>
	private bool __isRankUp = false;
	/// <summary>
	/// Sum of the base and additional friend limits from the last snapshot, exposed through
	/// FriendMax.
	/// </summary>
	private int nFriendMaxCount;
	/// <summary>
	/// Keyed by achievement table index. Unlike the other collections it is never cleared, so it
	/// remembers which achievements were already satisfied across UpdateData calls and lets a
	/// false-to-true change trigger one notification.
	/// </summary>
	Dictionary<int, bool> achievementSatisfiedDict = new Dictionary<int, bool>();
	/// <summary>
	/// CardMaxBuy and CardMaxLevel add up to CardMax.
	/// </summary>
	private int CardMaxBuy;
	private int CardMaxLevel;
	

	
	/// <summary>
	/// Set only by ProcTemporaryUserData, when it finds no bomb item to report against.
	/// </summary>
	private bool __initSync = false;
	/// <summary>
	/// Bombs used in game since the last successful server report; persisted with
	/// SaveTemporaryUserData.
	/// </summary>
	private int __usedIngameBomb = 0;
	/// <summary>
	/// Bombs used while a report is in flight. They are kept apart so they survive when
	/// PostProcTemporaryUserData resets the reported count.
	/// </summary>
	private int __usedIngameBombAdditional = 0;
	/// <summary>
	/// True from the moment ProcTemporaryUserData starts a report; PostProcTemporaryUserData clears
	/// it after a successful reply. While true, UseItemBomb counts into the additional counter.
	/// </summary>
	private bool __waitProcIngameBomb = false;
	
	/// <summary>
	/// Suffixes for PlayerPrefs keys; each full key is prefixed with the channel name, app name and
	/// login key, so each combination keeps its own counts.
	/// </summary>
	private static readonly string UsedIngameBombPrefKey = "UsedIngameBombPref";
	private static readonly string UsedIngameBombAdditionalPrefKey = "UsedIngameBombAdditionalPref";
	
	/// <summary>
	/// OnChanged runs these listeners in list order after UpdateData, a stamina charge, SetExp and
	/// SetMoney; a delegate added twice is called twice.
	/// </summary>
	public List<voidDelNoArg> OnChangeDelegate = new List<voidDelNoArg>();
	
	//-------------------------------------------------------------------------
	public UserData()
	{
		// Every collection is created here, so code that reads the data before the first
		// UpdateData sees empty lists and dictionaries rather than null.
		Friends = new List<FriendData>();
		Cards = new List<UserCardData>();
		PlayedMissions = new List<PlayedMissionData>();
		
		FriendReceive = new List<FriendData>();
		FriendRequestSend = new List<FriendData>();
		FriendRecommend = new List<FriendData>();
		FriendHelps = new List<FriendHelpData>();
		PlayedRaids = new List<PlayedRaidData>();
		Items = new List<UserItemData>();
		
		GotLoginEvent = new List<_LoginEventInfo>();
		
		Gifts = new List<GiftData>();
		
		CardBooks = new Dictionary<int, CardBookData>();
		
		Formations = new List<int[]>();
		
		ChallengeUserCards = new Dictionary<int, ChallengeCardData>();
		ChallengeScores = new List<int>();
		
		RaidRoom = new SimpleRaidRoomData();
		
		Achievements = new List<int>();
		DailyAchievements = new Dictionary<int, bool>();
		WeeklyAchievements = new Dictionary<int, bool>();
		
		PlayerTitles = new List<int>();
		
		Girls = new Dictionary<int, _Girl>();
		
		ExploreMissions = new Dictionary<int, ExploreData>();
		ExploreCards = new List<int>();
		
		ReqPVPMissions = new List<PVPMissionData>();
		AcceptPVPMissions = new List<PVPMissionData>();
		ResultPVPMissions = new List<PVPMissionData>();
		
		BuyIAPInfo = new List<BuyIAPInfoData>();

		CardPieceManager = new List<CardPieceData>();
		UseItemList = new List<UseItemData>();
		
	}
	
	
	//-------------------------------------------------------------------------
	public string Nickname{get;private set;}
	public int Exp{get;private set;}
	public int Money{get;private set;}
	public int Cash{ get;private set; }
	
	public int Team{ get;private set; }
	/// <summary>
	/// Stored in PlayerPrefs rather than in the server snapshot, and clamped on both read and
	/// write: with DeckCount 3, a stored 7 reads as 2 and setting -1 stores 0.
	/// </summary>
	public int SelectedDeck{
		get{ 
			int select = PlayerPrefs.GetInt("SelectedDeck",0);
			return Mathf.Clamp(select,0,GlobalVariables.DeckCount-1);
		}
		set{
			int select = Mathf.Clamp(value,0,GlobalVariables.DeckCount-1);
			PlayerPrefs.SetInt("SelectedDeck",select);
		}
	}
	
	public int ChallengeStage{get; private set;}
	public int ChallengeWave{get; private set;}
	public string ChallengeInfoKey{get; private set;}
	public List<int> ChallengeScores{get; private set;}
	
	public int ChallengeBestScore{get; private set;}
	public int ChallengeRemainCashReset{get; private set;}
	public int ChallengeRemainDefaultReset{get; private set;}
	
	public int VIPLevel{get; private set;}
	public int VIPPoint{get; private set;}
	
	public int GirlCashGiftCnt{get; private set;}
	
	public int PlayerTitleIdx{get; private set;}
	
	public int KeepAliveCount{get; private set;}
	public int KeepAliveIdx{get; private set;}
	
	public int RaidReset{get; private set;}
	public int RaidCashReset{get; private set;}
	
	
	public int ChallengeTicket{ get; private set; }

	public Dictionary<int, ChallengeCardData> ChallengeUserCards{get; private set;}
	public List<UserCardData> Cards{get;private set;}
	public List<FriendData> Friends{get;private set;}
	public List<FriendData> FriendRecommend{get;private set;}
	public List<FriendHelpData> FriendHelps{get;private set;}
	public List<PlayedMissionData> PlayedMissions{get;private set;}
	public List<PlayedRaidData> PlayedRaids{get;private set;}
	
	public List<GiftData> Gifts{get;private set;}
	
	public Dictionary<int, CardBookData> CardBooks{get;private set;}
	
	public List<FriendData> FriendRequestSend{get;private set;}
	public List<FriendData> FriendReceive{get;private set;}
	public List<UserItemData> Items{get;private set;}
	
	public List<_LoginEventInfo> GotLoginEvent{get;set;}
	
	public List<int> Achievements{get;private set;}
	public Dictionary<int, bool> DailyAchievements{get;private set;}
	public Dictionary<int, bool> WeeklyAchievements{get;private set;}
	
	public Dictionary<int, ExploreData> ExploreMissions { get; private set; }
	public List<int> ExploreCards { get; private set; }
	
	public List<PVPMissionData> ReqPVPMissions { get; private set; }
	public List<PVPMissionData> AcceptPVPMissions { get; private set; }
	public List<PVPMissionData> ResultPVPMissions { get; private set; }
	public List<BuyIAPInfoData> BuyIAPInfo { get; private set; }
	
	public long MakeCharacterTime{get; private set;}
	
	/// <summary>
	/// Counts owned achievement ids whose table entry has a nonzero nType; type-0 entries are
	/// skipped, the same filter used by the satisfied-state loop in UpdateData.
	/// </summary>
	public int ClearAchievementNum{
		get{
			int clearNum = 0;
			for( int i = 0; i < Achievements.Count; ++i )
			{
				AchievementInfozData achieveData = GameData.achievements.GetAcheievement( Achievements[i] );
				
				if( achieveData.nType == 0 ) continue;
				++clearNum;
			}
			
			return clearNum;
		}
	}
	
	public List<int> PlayerTitles{get; private set;}
	
	public Dictionary<int, _Girl> Girls{get;private set;}
	
	/// <summary>
	/// Reads the girl's nLastDate through LAUtils.LocalTimeFromEpoch1000 and subtracts
	/// NetworkManager.ServerTimeOffset; a girl missing from Girls uses 0 as her last date.
	/// </summary>
	public DateTime LastGirlDateTime(int girlIdx)
	{
		long lastTime = 0;
		if( Girls.ContainsKey( girlIdx ) )
		{
			lastTime = Girls[ girlIdx ].nLastDate;
		}
		return LAUtils.LocalTimeFromEpoch1000(lastTime) - NetworkManager.ServerTimeOffset;
	}
	/// <summary>
	/// The wait is GirlCooltimeTick milliseconds shortened by the VIP rate taken as a percentage.
	/// With a tick of 3,600,000 and a rate of 20, subTime is 720,000, so the next date falls
	/// 2,880,000 ms (48 minutes) after the last one.
	/// </summary>
	public DateTime NextGirlDateTime(int girlIdx)
	{
		// 애정도 쿨감 추가.
		double subTime = GameData.globals.GirlCooltimeTick * ( GameData.VIPLevels.GetGirlDateCoolTimeRate( VIPLevel ) * .01 );
		return LastGirlDateTime(girlIdx) + TimeSpan.FromMilliseconds( GameData.globals.GirlCooltimeTick - subTime );
	}
	
	/// <summary>
	/// Returns 0 once the next date has passed, otherwise the remaining seconds plus one. So 0.4 s
	/// left reports as 1.4, and the value does not reach zero while the wait is still running.
	/// </summary>
	public float GirlRemainTime(int girlIdx)
	{
		DateTime next = NextGirlDateTime(girlIdx);
		if(next < DateTime.Now)
		{
			return 0;
		}
			
		return (float)(next - DateTime.Now).TotalSeconds + 1;
	}
	
	/// <summary>
	/// Derived from Exp through the rank table on every read; before GameData.ranks is loaded it
	/// reports 1.
	/// </summary>
	public int Rank
	{
		get{ 
			if( GameData.ranks == null )
				return 1;
			return GameData.ranks.GetRank(Exp);
		}
	}
	/// <summary>
	/// Read-once flag: a read returns whether a rank-up was recorded and clears it, so only the
	/// first caller after UpdateData sees true.
	/// </summary>
	public bool IsRankUp{
		get{
			bool ret = __isRankUp;
			__isRankUp = false;
			return ret;
		}
	}
	
	
	//-------------------------------------------------------------------------
	public int StaminaNow { get; private set; }
	/// <summary>
	/// Rank-table stamina plus the VIP bonus, or 1 until the rank table is loaded. Because Rank
	/// comes from Exp, raising Exp can raise this cap at once.
	/// </summary>
	public int StaminaMax
	{
		get{
			if( GameData.ranks == null )
				return 1;
			return GameData.ranks.GetMaxStamina(Rank) + GameData.VIPLevels.GetMaxStamina(VIPLevel);
		}
	}
	public int FriendPointNow{get;private set;}
	
	
	//-------------------------------------------------------------------------
	DateTime prevStaminaCharge{get;set;}
	/// <summary>
	/// One StaminaChargeTick after the last charge point; UpdateData sets prevStaminaCharge and
	/// UpdateStaminaTime moves it forward.
	/// </summary>
	DateTime NextStaminaCharge
	{
		get{ return prevStaminaCharge + TimeSpan
		                                  .FromMilliseconds(GameData.globals.StaminaChargeTick); }
	}
	
	/// <summary>
	/// Same rounding as GirlRemainTime: 0 once the charge time is reached, otherwise the remaining
	/// seconds plus one.
	/// </summary>
	public float StaminaRemainTime
	{
		get{
			if(NextStaminaCharge < DateTime.Now)
			{
				return 0;
			}
			
			return (float)(NextStaminaCharge - DateTime.Now).TotalSeconds + 1;
		}
	}
	
	/// <summary>
	/// Linear scan that returns a new list of the friends whose missionIdx matches; the list is
	/// empty when none do.
	/// </summary>
	public List<FriendData> GetMissionFriends(int missionIdx)
	{
		List<FriendData> ret = new List<FriendData>();
		for(int i = 0; i < Friends.Count; i++)
		{
			if(Friends[i].missionIdx == missionIdx)
			{
				ret.Add(Friends[i]);
			}
		}
		return ret;
	}
	
	/// <summary>
	/// StageId and MissionId are worked out in UpdateData as the next story mission to play.
	/// </summary>
	public int StageId { get; private set; }
	public int MissionId { get; private set; }
	public int MissionInfoIdx { get; private set; }

	// 특정 미션을 플레이했는지 여부
	public bool IsClearedMission(int missionIdx)
	{
		// 유효하지 않은 미션 id를 입력하면 true 리턴.
		if(missionIdx < 0) return true;

		// A mission counts as cleared as soon as any PlayedMissions entry exists for it, even one
		// with clearCount 0. IsAllQuestClearInStage is stricter and also requires clearCount above
		// 0.
		if(PlayedMission(missionIdx) != null)
		{
			return true;
		}

		return false;
	}

	public int Idx{ get; private set; }
	public string Id{ get; private set; }
	
	public SimpleRaidRoomData RaidRoom{get;private set;}
	
	/// <summary>
	/// Reads the first slot of deck 0 whatever SelectedDeck holds, and yields null when that
	/// inventory index matches no owned card. GetLeaderCard is the variant that follows the
	/// selected deck and falls back to an owned card.
	/// </summary>
	public UserCardData LeaderCard
	{
		get{
			int key = Formations[0][0];
			return GetCard(key);
		}
	}
	
	public int TotalInviteBuddy { get; private set; }
	public int TotalAddBuddy { get; private set; }
	public int TotalBigSuccessUpgrade { get; private set; }
	public int TotalGreatSuccessUpgrade { get; private set; }
	public int TotalEvolution { get; private set; }
	public int TotalUpgrade { get; private set; }
	public int TotalGacha { get; private set; }
	public int TotalGhem { get; private set; }
	public int TotalUseExtendCardinven { get; private set; }
	public int TotalAttend { get; private set; }
	
	
	public int Daily_nTotal_NormalMissionClear  {get ; private set;}
	public int Daily_nTotal_SpecialMissionClear  {get ; private set;}
	public int Daily_nTotal_CreateRoomRaidMission  {get ; private set;}
	public int Daily_nTotal_RaidMissionClear  {get ; private set;}
	public int Daily_nTotal_ChallengeMissionClear  {get ; private set;}
	public int Daily_nTotal_AddStar {get ; private set;}
	public int Daily_nTotal_KillEnemyPlane {get ; private set;}
	public int Daily_nTotal_BuddyHelp  {get ; private set;}
	public int Daily_nTotal_SendFP  {get ; private set;}
	public int Daily_nTotal_Upgrade {get ; private set;}
	public int Daily_nTotal_Evolution  {get ; private set;}
	public int Daily_nTotal_KeepAliveReward  {get ; private set;}
	public int Daily_nTotal_FPGacha  {get ; private set;}
	public int Daily_nTotal_PremiumGacha  {get ; private set;}
	public int Daily_nTotal_GirlDate  {get ; private set;}
	public int Daily_nTotal_GirlPresent  {get ; private set;}
	public int Daily_nTotal_ExploreClear  {get ; private set;}
	public int Daily_nTotal_PVPClear  {get ; private set;}
	public int Daily_nTotal_KillBoss  {get ; private set;}
	public int Daily_nTotal_AllCard  {get ; private set;}
	public int Daily_nTotal_Ghem  {get ; private set;}
	public int Daily_nTotal_DailyAchievementAllClear  {get ; private set;}
	public int Daily_nTotal_Card_Sell  {get ; private set;}
	
	public int Weekly_nTotal_NormalMissionClear  {get ; private set;}
	public int Weekly_nTotal_SpecialMissionClear  {get ; private set;}
	public int Weekly_nTotal_CreateRoomRaidMission  {get ; private set;}
	public int Weekly_nTotal_RaidMissionClear  {get ; private set;}
	public int Weekly_nTotal_ChallengeMissionClear  {get ; private set;}
	public int Weekly_nTotal_AddStar {get ; private set;}
	public int Weekly_nTotal_KillEnemyPlane {get ; private set;}
	public int Weekly_nTotal_BuddyHelp  {get ; private set;}
	public int Weekly_nTotal_SendFP  {get ; private set;}
	public int Weekly_nTotal_Upgrade {get ; private set;}
	public int Weekly_nTotal_Evolution  {get ; private set;}
	public int Weekly_nTotal_KeepAliveReward  {get ; private set;}
	public int Weekly_nTotal_FPGacha  {get ; private set;}
	public int Weekly_nTotal_PremiumGacha  {get ; private set;}
	public int Weekly_nTotal_GirlDate  {get ; private set;}
	public int Weekly_nTotal_GirlPresent {get ; private set;}
	public int Weekly_nTotal_ExploreClear {get ; private set;}
	public int Weekly_nTotal_PVPClear {get ; private set;}
	public int Weekly_nTotal_KillBoss {get ; private set;}
	public int Weekly_nTotal_AllCard {get ; private set;}
	public int Weekly_nTotal_Ghem {get ; private set;}
	public int Weekly_nTotal_DailyAchievementAllClear {get ; private set;}
	public int Weekly_nTotal_WeeklyAchievementAllClear  {get ; private set;}
	public int Weekly_nTotal_Card_Sell  {get ; private set;}

	public List<CardPieceData> CardPieceManager {get; private set;}
	public List<UseItemData> UseItemList {get; private set;}

	
	/// <summary>
	/// Grants at most one charge per call: stamina rises by StaminaChargeNum up to StaminaMax, and
	/// the charge point moves forward by exactly one tick. After three missed ticks, three calls
	/// are needed to catch up, and the charge point advances even when stamina is already full.
	/// </summary>
	public void UpdateStaminaTime()
	{
		if (DateTime.Now > NextStaminaCharge)
		{
			StaminaNow = Mathf.Min(StaminaNow + GameData.globals.StaminaChargeNum, StaminaMax);
			prevStaminaCharge +=
				TimeSpan.FromMilliseconds(GameData.globals.StaminaChargeTick);
			
			OnChanged();
		}
	}
	
	public int FriendMax{
		get{ 
			return nFriendMaxCount;
		}
	}
	
	/// <summary>
	/// Sum of the level-based and purchased card slots from the last snapshot, e.g. 100 + 20 gives
	/// 120.
	/// </summary>
	public int CardMax{
		get{
			return CardMaxBuy+CardMaxLevel;
		}
	}

	public int CardInDeck { get; private set; }

	public int ExploreSlot { get; private set; }
	
	public int PartTimeReset{ get; private set; }
	public int LoginEventInfoIdx { get; private set; }
	
	/// <summary>
	/// One int array per deck, each slot holding a card inventory index; UpdateData rebuilds the
	/// whole list.
	/// </summary>
	public List<int[]> Formations{ get; private set; }
	
	
	/// <summary>
	/// Returns the first inventory entry with this item id, or null when the player holds none.
	/// </summary>
	public UserItemData GetItem(int itemInfoIdx){
		for( int i = 0; i < Items.Count; ++i )
		{
			if( Items[i].ItemInfoIdx == itemInfoIdx )
				return Items[i];
		}
		
		return null;
	}
	/// <summary>
	/// Null when GetLeaderCard finds no card; otherwise the playing-card table row for that card's
	/// cardInfoIdx.
	/// </summary>
	public PlayingCardInfozData GetLeaderCardInfozData()
	{
		UserCardData userCard = GetLeaderCard();
		if( userCard != null )
		{
			return GameData.playingCards.GetPlayingCard( userCard.cardInfoIdx );
		}
		return null;
	}
	/// <summary>
	/// Picks a key, then looks it up. The key is the first slot of the selected deck when that deck
	/// exists; otherwise it is the inventory index of the first owned card, and with no cards the
	/// result is null. If the key matches no owned card, the first owned card is returned instead,
	/// so the result is null only when Cards is empty.
	/// </summary>
	public UserCardData GetLeaderCard(){
		int key;
		
		//현재 덱이 빈 덱인지 확인, 빈 덱이면 슬롯에 있는 0 번 카드를 리턴한다
		if ( SelectedDeck >= 0 && SelectedDeck < Formations.Count )
		{
			if ( Formations.Count > 0 )
				key = Formations[SelectedDeck][0];
			else if ( Cards.Count > 0 )
				key = Cards[0].invenIdx;
			else
				return null;
		}
		else if ( Cards.Count > 0 )
			key = Cards[ 0 ].invenIdx;
		else
			return null;
		
		int i = 0;
		for( ; i < Cards.Count; ++i )
		{
		    if (Cards[i].invenIdx == key)
		    {
		        return Cards[i];
		    }
		}
		if ( Cards.Count > 0 )
			return Cards[0];
		return null;
	}
	/// <summary>
	/// Linear search by inventory index; returns null when no owned card has that index.
	/// </summary>
	public UserCardData GetCard( int invenIdx ){
		for( int i = 0; i < Cards.Count; ++i )
		{
			if( Cards[i].invenIdx == invenIdx )
				return Cards[i];
		}
		
		return null;
	}
	
	/// <summary>
	/// True when the inventory index appears in any slot of any deck, not only the selected one.
	/// </summary>
	public bool IsCardInFormation(int key){
		for( int i = 0; i < Formations.Count; ++i )
		{
			for(int j = 0; j < Formations[i].Length; j++)
			{
				if(Formations[i][j] == key)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns true when any slot of the given deck holds an index that GetCard cannot find, and
	/// false only when every slot resolves to an owned card.
	/// </summary>
	public bool IsDeckEmpty(int deckIdx)
	{
		for(int j = 0; j < Formations[deckIdx].Length; j++)
		{
			if(GetCard( Formations[ deckIdx][j] ) == null)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Matches on friend idx; IsFriendRequestSend does the same over sent requests.
	/// </summary>
	public bool IsFriend(int idx)
	{
		for(int i = 0; i < Friends.Count; i++)
		{
			if(Friends[i].idx == idx)
			{
				return true;
			}
		}
		
		return false;
	}
	public bool IsFriendRequestSend(int idx)
	{
		for(int i = 0; i < FriendRequestSend.Count; i++)
		{
			if(FriendRequestSend[i].idx == idx)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns every owned copy of a card type, matched on cardInfoIdx rather than inventory index,
	/// as a new list.
	/// </summary>
	public List<UserCardData> FindCardsWithIndex(int idx){
		List<UserCardData> result = new List<UserCardData>();
		
		for( int i = 0; i < Cards.Count; ++i )
		{
			if( Cards[i].cardInfoIdx == idx )
				result.Add( Cards[i] );
		}
		
		return result;
	}
	
	/// <summary>
	/// Highest roomIdx among played raids with this raidInfoIdx, or -1 when none match; rooms 2 and
	/// 5 give 5.
	/// </summary>
	public int GetRaidRoom(int raidInfoIdx){
		int largetRoom = -1;
		for(int i=0; i<PlayedRaids.Count; ++i){
			if(PlayedRaids[i].raidInfoIdx == raidInfoIdx && PlayedRaids[i].roomIdx > largetRoom){
				largetRoom = PlayedRaids[i].roomIdx;
			}
		}
		return largetRoom;
	}
	
	/// <summary>
	/// Returns 0 for a mission that was never played.
	/// </summary>
	public int ClearCount( int idx ){
		PlayedMissionData playedMission = PlayedMission(idx);
		if( playedMission != null )
			return playedMission.clearCount;
		return 0;
	}
	
	/// <summary>
	/// Returns -1 for a mission with no PlayedMissions entry.
	/// </summary>
	public int Grade( int idx ){
		PlayedMissionData playedMission = PlayedMission(idx);
		if( playedMission != null )
			return playedMission.grade;
		return -1;
	}
	/// <summary>
	/// First entry with this mission idx, or null; ClearCount, Grade and IsClearedMission all build
	/// on it.
	/// </summary>
	public PlayedMissionData PlayedMission( int idx ){
		return PlayedMissions.Find( t => t.idx == idx );
	}
	
	//-------------------------------------------------------------------------
	public _PCInfo PCInfo{get; private set;}
	/// <summary>
	/// Counts the achievements marked satisfied in achievementSatisfiedDict. Entries that become
	/// true are never set back to false, so this number only grows while the object lives.
	/// </summary>
	public int SatisfiedAchievementNum{
		get{
			int num = 0;
			foreach(var active in achievementSatisfiedDict.Values)
			{
				if(active)
				{
					++num;
				}
			}
			return num;
		}
	}
	
	//1개의 스테이지안의 모든 퀘스트가 클리어되었는가
	public bool IsAllQuestClearInStage(int stageIdx)
	{
		// A stage is complete only when every story mission in it has a played entry with
		// clearCount above 0; a stage with no missions counts as complete.
		List<MissionInfozData> missions = GameData.missions.GetStoryStage( stageIdx );
		for( int i=0; i<missions.Count; ++i )
		{
			//최초 클리어 여부 검사
			PlayedMissionData playedMission = PlayedMission(missions[ i].nIdx);
			if( playedMission == null )
			{
				return false;
			}
			if( playedMission.clearCount <= 0 )
			{
				return false;
			}
		}
		return true;
	}

	public bool IsAllQuestClear_SS_InStageWithoutHidden(int stageIdx)
	{
		// Like IsAllQuestClearInStage, but it skips missions with nHidden set and also requires a
		// grade of at least EMissionResult.SS on every other mission.
		List<MissionInfozData> missions = GameData.missions.GetStoryStage(stageIdx);
		for (int i = 0; i < missions.Count; ++i)
		{
			PlayedMissionData playedMission = PlayedMission(missions[i].nIdx);
			if (missions[i].nHidden == 0)
			{
				if (playedMission == null)
				{         return false; 	}
				
				if (playedMission.clearCount <= 0)
				{         return false; 	}
				
				if (playedMission.grade < (int)EMissionResult.SS)
				{         return false; 	}
			}
		}
		return true;
	}
	
	public void UpdateData( _PCInfo pcInfo )
	{
		// The steps run in a set order: scalars are copied first, then each collection is rebuilt,
		// then derived state such as story progress and achievement notifications is computed.
		// Listeners are notified last, so they see the complete update.
		DebugEx.Log("Update Data");
		
		PCInfo = pcInfo;
		
		Idx = pcInfo.nIdx;
		Id = pcInfo._id;
		
		Nickname = pcInfo.szNickName;
		
		// Rank is read before and after Exp changes to detect a rank-up. The flag is raised only
		// once __initialized is set, so the very first snapshot never counts as one.
		int rank = Rank;
		
		Exp = pcInfo.m_Data.nExp;
		if( rank < Rank && __initialized )
		{
			__isRankUp = true;
		}
		
		VIPLevel = pcInfo.m_Data.nVIPLevel;
		
		VIPPoint = pcInfo.m_Data.nVIPPoint;
		GirlCashGiftCnt = pcInfo.m_Data.nGirlCashGiftCnt;
		Money = pcInfo.m_Data.nGhem;
		Cash = pcInfo.m_Data.nCash;
		
		// Cards and PlayedMissions get new list objects instead of being cleared, so a list
		// obtained before this call keeps its old contents; the other collections are cleared in
		// place.
		Cards = new List<UserCardData>();
		PlayedMissions = new List<PlayedMissionData>();
		
		StaminaNow = pcInfo.m_Data.nSTP;
		FriendPointNow = pcInfo.m_Data.nFP;
		
		Team = pcInfo.m_Data.nTeam;
		CardMaxLevel = pcInfo.m_Data.nMaxHaveCard;
		CardMaxBuy = pcInfo.m_Data.nAdditionalCard;
		PlayerTitleIdx = pcInfo.m_Data.nPlayerTitleInfoIdx;
		// A negative title index from the server is stored as 0.
		if(PlayerTitleIdx < 0){
			PlayerTitleIdx = 0;
		}
		
		//출석횟수, 버딧초대
		TotalInviteBuddy = pcInfo.m_Data.nTotal_InviteBuddy;
        TotalAddBuddy = pcInfo.m_Data.nTotal_AddBuddy;
        TotalBigSuccessUpgrade = pcInfo.m_Data.nTotal_BigSuccessUpgrade;
        TotalGreatSuccessUpgrade = pcInfo.m_Data.nTotal_GreatSuccessUpgrade;
        TotalEvolution = pcInfo.m_Data.nTotal_Evolution;
        TotalUpgrade = pcInfo.m_Data.nTotal_Upgrade;
        TotalGacha = pcInfo.m_Data.nTotal_Gacha;
        TotalGhem = pcInfo.m_Data.nTotal_Ghem;
        TotalUseExtendCardinven = pcInfo.m_Data.nTotal_UseExtendCardInven;
        TotalAttend = pcInfo.m_Data.nTotal_Attend;
		
        //버디수
		nFriendMaxCount = pcInfo.m_Data.nMaxHaveBuddy + pcInfo.m_Data.nAdditionalBuddy;
		
        //일일업적
        Daily_nTotal_NormalMissionClear  = pcInfo.m_Data.Daily_nTotal_NormalMissionClear;
        Daily_nTotal_SpecialMissionClear  = pcInfo.m_Data.Daily_nTotal_SpecialMissionClear;
        Daily_nTotal_CreateRoomRaidMission  = pcInfo.m_Data.Daily_nTotal_CreateRoomRaidMission;
        Daily_nTotal_RaidMissionClear  = pcInfo.m_Data.Daily_nTotal_RaidMissionClear;
        Daily_nTotal_ChallengeMissionClear  = pcInfo.m_Data.Daily_nTotal_ChallengeMissionClear;
        Daily_nTotal_AddStar = pcInfo.m_Data.Daily_nTotal_AddStar;
        Daily_nTotal_KillEnemyPlane = pcInfo.m_Data.Daily_nTotal_KillEnemyPlane;
        Daily_nTotal_BuddyHelp  = pcInfo.m_Data.Daily_nTotal_BuddyHelp;
        Daily_nTotal_SendFP  = pcInfo.m_Data.Daily_nTotal_SendFP;
        Daily_nTotal_Upgrade = pcInfo.m_Data.Daily_nTotal_Upgrade;
        Daily_nTotal_Evolution  = pcInfo.m_Data.Daily_nTotal_Evolution;
        Daily_nTotal_KeepAliveReward  = pcInfo.m_Data.Daily_nTotal_KeepAliveReward;
        Daily_nTotal_FPGacha  = pcInfo.m_Data.Daily_nTotal_FPGacha;
        Daily_nTotal_PremiumGacha  = pcInfo.m_Data.Daily_nTotal_PremiumGacha;
        Daily_nTotal_GirlDate  = pcInfo.m_Data.Daily_nTotal_GirlDate;
        Daily_nTotal_GirlPresent  = pcInfo.m_Data.Daily_nTotal_GirlPresent;
        Daily_nTotal_ExploreClear  = pcInfo.m_Data.Daily_nTotal_ExploreClear;
        Daily_nTotal_PVPClear  = pcInfo.m_Data.Daily_nTotal_PVPClear;
        Daily_nTotal_KillBoss  = pcInfo.m_Data.Daily_nTotal_KillBoss;
        Daily_nTotal_AllCard  = pcInfo.m_Data.Daily_nTotal_AllCard;
        Daily_nTotal_Ghem  = pcInfo.m_Data.Daily_nTotal_Ghem;
		Daily_nTotal_DailyAchievementAllClear = pcInfo.m_Data.Daily_nTotal_DailyAchievementAllClear;
		Daily_nTotal_Card_Sell = pcInfo.m_Data.Daily_nTotal_Card_Sell;
		
        //주간업적
        Weekly_nTotal_NormalMissionClear  = pcInfo.m_Data.Weekly_nTotal_NormalMissionClear;
        Weekly_nTotal_SpecialMissionClear  = pcInfo.m_Data.Weekly_nTotal_SpecialMissionClear;
        Weekly_nTotal_CreateRoomRaidMission  = pcInfo.m_Data.Weekly_nTotal_CreateRoomRaidMission;
        Weekly_nTotal_RaidMissionClear  = pcInfo.m_Data.Weekly_nTotal_RaidMissionClear;
        Weekly_nTotal_ChallengeMissionClear  = pcInfo.m_Data.Weekly_nTotal_ChallengeMissionClear;
        Weekly_nTotal_AddStar = pcInfo.m_Data.Weekly_nTotal_AddStar;
        Weekly_nTotal_KillEnemyPlane = pcInfo.m_Data.Weekly_nTotal_KillEnemyPlane;
        Weekly_nTotal_BuddyHelp  = pcInfo.m_Data.Weekly_nTotal_BuddyHelp;
        Weekly_nTotal_SendFP  = pcInfo.m_Data.Weekly_nTotal_SendFP;
        Weekly_nTotal_Upgrade = pcInfo.m_Data.Weekly_nTotal_Upgrade;
        Weekly_nTotal_Evolution  = pcInfo.m_Data.Weekly_nTotal_Evolution;
        Weekly_nTotal_KeepAliveReward  = pcInfo.m_Data.Weekly_nTotal_KeepAliveReward;
        Weekly_nTotal_FPGacha  = pcInfo.m_Data.Weekly_nTotal_FPGacha;
        Weekly_nTotal_PremiumGacha  = pcInfo.m_Data.Weekly_nTotal_PremiumGacha;
        Weekly_nTotal_GirlDate  = pcInfo.m_Data.Weekly_nTotal_GirlDate;
        Weekly_nTotal_GirlPresent  = pcInfo.m_Data.Weekly_nTotal_GirlPresent;
        Weekly_nTotal_ExploreClear  = pcInfo.m_Data.Weekly_nTotal_ExploreClear;
        Weekly_nTotal_PVPClear  = pcInfo.m_Data.Weekly_nTotal_PVPClear;
        Weekly_nTotal_KillBoss  = pcInfo.m_Data.Weekly_nTotal_KillBoss;
        Weekly_nTotal_AllCard  = pcInfo.m_Data.Weekly_nTotal_AllCard;
        Weekly_nTotal_Ghem  = pcInfo.m_Data.Weekly_nTotal_Ghem;
		Weekly_nTotal_DailyAchievementAllClear = pcInfo.m_Data.Weekly_nTotal_DailyAchievementAllClear;
		Weekly_nTotal_WeeklyAchievementAllClear = pcInfo.m_Data.Weekly_nTotal_WeeklyAchievementAllClear;
		Weekly_nTotal_Card_Sell = pcInfo.m_Data.Weekly_nTotal_Card_Sell;
		
        KeepAliveCount = pcInfo.m_Data.nKeepAliveCnt;
		KeepAliveIdx = pcInfo.m_Data.nKeepAliveIdx;
		
		RaidReset = pcInfo.m_Data.nRaidReset;
		RaidCashReset = pcInfo.m_Data.nRaidCashReset;
		
		ChallengeTicket = pcInfo.m_Data.nChallengeTicket;
		
		CardInDeck = pcInfo.m_Data.nDeckSlot;
		ExploreSlot = pcInfo.m_Data.nExploreSlot;
		
		LoginEventInfoIdx = pcInfo.m_Data.nLoginEventInfoIdx;
		
		PartTimeReset = pcInfo.m_Data.nPartTimeReset;
		
		// The server's last stamina charge time is shifted by the gap between DateTime.Now and the
		// server's NowDate4STP, putting it on the clock that NextStaminaCharge and
		// UpdateStaminaTime compare against. If the server's now is 10 s behind the local clock,
		// the charge point moves 10 s later.
		prevStaminaCharge = LAUtils.LocalTimeFromEpoch1000(
			pcInfo.m_Data.nSTPTime) + 
			(System.DateTime.Now - 
			 LAUtils.LocalTimeFromEpoch1000(pcInfo.m_Data.NowDate4STP));
		
		foreach( _PlayerCard playerCard in pcInfo.m_PlayerCardInven.Values )
		{
			Cards.Add( new UserCardData( playerCard ) );
		}
		
		// Tracks the furthest story mission played as a stage and mission-number pair, starting at
		// stage 1, mission 0. Only normal, non-hidden missions found in the mission table take
		// part.
		int rawMissionStage = 1;
		int rawMissionId = 0;
		foreach( _PlayedMission mission in pcInfo.m_PlayedMissionz.Values )
		{
			// Every played mission is recorded, including ones the mission table does not know;
			// only the progress calculation skips those.
			PlayedMissions.Add( new PlayedMissionData(mission.nIdx, mission.nClearCount, mission.nGrade) );
			
			MissionInfozData missionInfo = GameData.missions.GetMission( mission.nIdx );
			if(missionInfo == null)
			{
				continue;
			}
			
			//missionType가 0이면 일반스테이지, 1이면 스폐셜스테이지(레이드). 스토리 미션만 계산.
			//보스 레이드 포함 미션은 missionType 필드를 사용하여 충분히 걸름.
			if(missionInfo.nMissionType == (int)MissionType.Normal
				&& missionInfo.nHidden == 0)
			{
				int receivedStage = missionInfo.nStageNum;
				int receivedMissionIdAtStage = missionInfo.nMissionNum;
				// A higher stage always wins, and within the same stage the higher mission number
				// wins. Played missions (2,3), (1,5) and (2,1) end at stage 2, mission 3.
				if(rawMissionStage < receivedStage)
				{
					rawMissionStage = receivedStage;
					rawMissionId = receivedMissionIdAtStage;
				}
				else if(rawMissionStage == receivedStage &&
				        rawMissionId < receivedMissionIdAtStage)
				{
					rawMissionId = receivedMissionIdAtStage;
				}
			}
		}

		
		
		// Turns the furthest played mission into the next one to play. After the last non-hidden
		// mission of a stage it moves to mission 1 of the next stage; otherwise it moves to the
		// next number in the same stage, so (2,3) becomes (2,4). On the last mission of the final
		// stage the pair stays unchanged.
		if(GameData.missions.IsLastMissionInStageWithoutHidden(rawMissionStage, rawMissionId))
		{
			if(GameData.missions.StageMax != rawMissionStage)
			{
				++rawMissionStage;
				rawMissionId = 1;
			}
		}
		else
		{
			++rawMissionId;
		}
		
		StageId = rawMissionStage;
		MissionId = rawMissionId;
		// Taken straight from the server, not derived from the StageId and MissionId computed
		// above.
		MissionInfoIdx = pcInfo.m_Data.nFinalMissionIdx;

		PlayedRaids.Clear();
		foreach( _PlayedRaid raid in pcInfo.m_PlayedRaidz.Values )
		{
			PlayedRaids.Add( new PlayedRaidData( raid.nIdx, raid.nRaidInfoIdx ) );
		}
		
		Friends.Clear();
		foreach( _Friend _friend in pcInfo.m_Friendz.Values )
		{
			Friends.Add( new FriendData(_friend) );
		}
		
		
		FriendReceive.Clear();
		foreach( _Friend _friend in pcInfo.m_Friendz_Req.Values )
		{
			FriendReceive.Add(new FriendData(_friend));
		}
		
		FriendRequestSend.Clear();
		foreach( _Friend _friend in pcInfo.m_Friendz_Req_Send.Values )
		{
			FriendRequestSend.Add(new FriendData(_friend));
		}
		
		// Each deck is read from the "Deck0", "Deck1" and following entries of the snapshot and
		// copied into a fixed array of CardCountInDeck slots. Extra ids are dropped and missing
		// ones stay 0, so with 5 slots a list of 3 ids leaves the last two slots at 0.
		Formations.Clear();
		for(int formationIdx = 0; formationIdx < GlobalVariables.DeckCount; ++formationIdx)
		{
			int[] formation;
			formation = new int[ GlobalVariables.CardCountInDeck ];
			string deckKey = string.Format("Deck{0}",formationIdx);
			ArrayI cardz = pcInfo.m_PlayerCardIdxDeckz[deckKey];
			for(int i=0; i<Mathf.Min(cardz.Count, GlobalVariables.CardCountInDeck); ++i)
			{
				formation[ i ] = cardz[i];
			}
			
			Formations.Add(formation);
		}
		
		Gifts.Clear();
		foreach( _Gift gift in pcInfo.m_GiftBox.Values )
		{
			Gifts.Add(new GiftData(gift));
		}
		// 선물은 최신순으로 정렬하고 받는다
		Gifts.Sort( ( a, b ) =>
		           {
			           if (b.recvDate > a.recvDate )
				           return 1;
			           if (b.recvDate < a.recvDate )
				           return -1;
			           return 0;
		           } );
		
		Items.Clear();
		foreach(_UserItemInfo itemInfo in pcInfo.m_Inven.Values)
		{
			Items.Add(new UserItemData(itemInfo));
		}
		
		// Several book entries may share a card id: the first creates the record, and any later
		// entry with bIsBuddy false clears isBuddy. The merged flag is therefore true only when
		// every entry for that card is a buddy entry.
		CardBooks.Clear();
		foreach( _CardBook _book in pcInfo.m_CardBookMgr.Values )
		{
			if( CardBooks.ContainsKey(_book.nPlayerCardInfoIdx))
			{
				if( false == _book.bIsBuddy )
				{
					CardBooks[_book.nPlayerCardInfoIdx].isBuddy = false;
				}
			}
			else
			{
				CardBooks.Add(_book.nPlayerCardInfoIdx, new CardBookData(_book.nPlayerCardInfoIdx, _book.bIsBuddy));
			}
		}
		
		ChallengeStage = pcInfo.m_ChallengeMission.nStage;
		// Stage values below ChallengeStageStart are raised to it.
		if( ChallengeStage < GlobalVariables.ChallengeStageStart )
		{
			ChallengeStage = GlobalVariables.ChallengeStageStart;
		}
		
		ChallengeWave = pcInfo.m_ChallengeMission.nWave;
		ChallengeRemainDefaultReset = pcInfo.m_Data.nRemainChallengeReset;
		ChallengeRemainCashReset = pcInfo.m_Data.nRemainChallengeReset_Cash;
		ChallengeUserCards.Clear();
		foreach(_ChallengeCard _card in pcInfo.m_ChallengeMission.UsedCards)
		{
			// Dictionary.Add throws on a repeated key, so the used-card list must hold each card
			// id once. DailyAchievements, WeeklyAchievements and ExploreMissions below follow the
			// same rule for their keys.
			ChallengeUserCards.Add(_card.nPlayerCardInfoIdx, new ChallengeCardData(_card));
		}

		ChallengeScores.Clear();
		ChallengeScores.AddRange( pcInfo.m_ChallengeMission.BestScores );
		// Pads with zeros until there are ChallengeStageEnd scores, so every index below that
		// count exists; a longer list from the server is kept whole.
		while( ChallengeScores.Count < GlobalVariables.ChallengeStageEnd )
			ChallengeScores.Add(0);

		ChallengeBestScore = pcInfo.m_ChallengeMission.nBestScore;
		ChallengeInfoKey = pcInfo.m_ChallengeMission.szChallengeInfoKey;
		
		RaidRoom = new SimpleRaidRoomData(pcInfo.m_Data.RaidRoom);
		
		
		Achievements.Clear();
		foreach( _Achievement _ach in pcInfo.m_Achievementz.Values )
		{
			Achievements.Add(_ach.nIdx);
		}
		
		DailyAchievements.Clear();
		foreach( _UserDailyWeeklyAchievement _ach in pcInfo.m_DailyAchievementz.Values )
		{
			DailyAchievements.Add(_ach.nIdx, _ach.bClear);
		}
		
		WeeklyAchievements.Clear();
		foreach( _UserDailyWeeklyAchievement _ach in pcInfo.m_WeeklyAchievementz.Values )
		{
			WeeklyAchievements.Add(_ach.nIdx, _ach.bClear);
		}
		
		// Runs after the achievement lists and counters above are refreshed, and skips type-0
		// entries. The first time an index is seen, its state is only recorded. Later, only a
		// change from unsatisfied to satisfied updates the entry and shows a notification, once,
		// when CommonUI exists; a satisfied entry is never reset.
		for(int i=0; i<GameData.achievements.Size; ++i)
		{
			AchievementInfozData achieveData = GameData.achievements.GetAcheievement(i);
			if( achieveData.nType == 0 ) continue;
			
			bool isSatisfied = AchievementHelper.AchievementConditionSatisfied(achieveData);
			if(!achievementSatisfiedDict.ContainsKey(i))
			{
				achievementSatisfiedDict.Add(i, isSatisfied);
			}
			else
			{
				if(achievementSatisfiedDict[i])
				{
				}
				else
				{
					// unsatisfied -> satisfied
					if( isSatisfied )
					{
						achievementSatisfiedDict[i] = true;
						
						if( CommonUI.Instance != null )
						{
							CommonUI.Instance
								.AchievementNoti
								.ShowAchievement( i );
						}
					}
				}
			}
		}
		
		PlayerTitles.Clear();
		foreach( _PlayerTitle _title in pcInfo.m_PlayerTitlez.Values )
		{
			PlayerTitles.Add(_title.nIdx);
		}
		
		Girls.Clear();
		foreach( _Girl _girl in pcInfo.m_Girlz.Values )
		{
			int id = _girl.nGirlIdx;
			// A repeated girl index is logged, and the later record overwrites the earlier one.
			if( Girls.ContainsKey( id ) )
			{
				DebugEx.LogError("girl Idx duplication error");
			}
			Girls[ _girl.nGirlIdx ] = _girl;
		}
		
		ExploreMissions.Clear();
		ExploreCards.Clear();
		// ExploreCards collects the inventory index of the card used by each explore mission, in
		// the order the missions are read.
		foreach( _ExploreMission _mission in pcInfo.m_ExploreMission.Values )
		{
			ExploreMissions.Add( _mission.nIdx, new ExploreData( _mission ) );
			ExploreCards.Add( _mission.nUseCardInvenIdx );
		}
		
		ReqPVPMissions.Clear();
		AcceptPVPMissions.Clear();
		ResultPVPMissions.Clear();
		// The second constructor argument tags each record with its source list: 0 for requests, 1
		// for accepted missions, 2 for results.
		foreach( _PVPMission _mission in pcInfo.m_Req_PVP_Mission.Values )
		{
			ReqPVPMissions.Add( new PVPMissionData(_mission, 0 ) );
		}
		foreach( _PVPMission _mission in pcInfo.m_Accept_PVP_Mission.Values )
		{
			AcceptPVPMissions.Add( new PVPMissionData(_mission, 1 ) );
		}
		foreach( _PVPMission _mission in pcInfo.m_Result_PVP_Mission.Values )
		{
			ResultPVPMissions.Add( new PVPMissionData(_mission, 2 ) );
		}
		
		BuyIAPInfo.Clear();
		foreach( _BuyIAPInfo _info in pcInfo.m_BuyIAPInfo.Values )
		{
			BuyIAPInfo.Add( new BuyIAPInfoData(_info ) );
		}

		CardPieceManager.Clear();
		foreach (_CardPiece _item in pcInfo.m_CardPieceMgr.Values)
		{
			CardPieceManager.Add(new CardPieceData(_item));
		}

		UseItemList.Clear();
		foreach (_UseItem _item in pcInfo.m_UseItem.Values)
		{
			UseItemList.Add(new UseItemData(_item));
		}

		
		
		MakeCharacterTime = pcInfo.nMakeCharaterTime;
		
		// These last steps run in order: operation base data, then the locally stored bomb
		// counters, then __initialized is set, and only then are listeners told, so none of them
		// sees a half-updated object.
		UpdateOperationBase (pcInfo.m_OperationBaseInfo);
		LoadTemporaryUserData();
		__initialized = true;
		OnChanged();
	}
	
	/// <summary>
	/// Matches pending PvP requests by nickname rather than by id.
	/// </summary>
	public bool IsFriendRequestingPvP(FriendData friendData) {
		PVPMissionData item = ReqPVPMissions.Find (x => x.nickName == friendData.nickName);
		if (item != null)
			return true;
		return false;
	}
	
	/// <summary>
	/// Copies level, time and reward count, then rebuilds the reward list from scratch, so no
	/// rewards from an earlier snapshot remain.
	/// </summary>
	public void UpdateOperationBase (_OperationBaseInfo operationBaseInfo)
	{
		OperationBaseInfo.Level = operationBaseInfo.nLevel;
		OperationBaseInfo.OperationBaseTime = operationBaseInfo.OperationBaseTime;
		OperationBaseInfo.NowRewardNum = operationBaseInfo.nNowRewardNum;
		
		OperationBaseInfo.Rewardz.Clear();
		foreach(_OperationBaseInfo._Rewardz rewarditems in operationBaseInfo.Rewardz)
		{
			OperationBaseInfo.Rewardz.Add (new _UserOperationBaseInfo._Rewardz (
				rewarditems.nRewardType,
				rewarditems.nRewardItemInfoIdx,
				rewarditems.nEventValue));
		}
	}

	/// <summary>
	/// Returns the held piece count only for cards whose table entry needs pieces, meaning
	/// nCompletePiece above 0. Unknown cards, cards with no piece requirement and cards with no
	/// piece record all give 0.
	/// </summary>
	public int GetNumCardPiece(int cardInfoIdx)
	{
		PlayingCardInfozData playcardinfo = GameData.playingCards.GetPlayingCard(cardInfoIdx);

		if (playcardinfo == null)
			return 0;

		if (playcardinfo.nCompletePiece <= 0)
			return 0;
		
		for (int i = 0; i < CardPieceManager.Count; ++i)
		{
			if(CardPieceManager[i].PlayerCardInfoIdx == cardInfoIdx)
				return CardPieceManager[i].Amount;
		}
		return 0;
	}
	/// <summary>
	/// True only when the held pieces reach nCompletePiece: with a requirement of 30, holding 30
	/// gives true and holding 29 gives false.
	/// </summary>
	public bool CanUseCardPiece(int cardInfoIdx)
	{
		PlayingCardInfozData playcardinfo = GameData.playingCards.GetPlayingCard(cardInfoIdx);
		
		if (playcardinfo == null)
			return false;
		
		if (playcardinfo.nCompletePiece <= 0)
			return false;

		for (int i = 0; i < CardPieceManager.Count; ++i)
		{
			if(CardPieceManager[i].PlayerCardInfoIdx == cardInfoIdx)
			{
				if(CardPieceManager[i].Amount >= playcardinfo.nCompletePiece)
					return true;
				else
					return false;
			}
		}
		
		return false;
	}
	


	/// <summary>
	/// Replaces the recommendation list, keeping only friends whose leaderCardIdx is 0 or more.
	/// </summary>
	public void SetFriendRecommend(List<_Friend> recommends)
	{
		FriendRecommend.Clear();
		
		foreach(_Friend _friend in recommends)
		{
			FriendData newFriend = new FriendData(_friend);
			
			if(newFriend.leaderCardIdx >= 0)
			{
				FriendRecommend.Add(newFriend);
			}
		}
	}
	
	/// <summary>
	/// 시나리오를 가지고있다면 반환, 없으면 null
	/// </summary>
	/// <returns>The scenario data.</returns>
	/// <param name="girlIdx">Girl Index.</param>
	public GirlEventInfozData GirlScenarioData(int girlIdx)
	{
		//소유중인 캐릭터일경우
		if(Girls.ContainsKey(girlIdx))
		{
			// For an owned girl, the favor value selects a grade. At Grademax or above nothing is
			// returned; otherwise the result is the first scenario event for that grade whose
			// "nIdx{n}" key is absent from GirlEvent.
			_Girl _data = Girls[girlIdx];
			int favor = _data.nFavor;
			int grade = GameData.girlFavorabilties.GetGrade(favor);
			
			//순애엔딩
			if(grade >= GameData.girlFavorabilties.Grademax)
			{
				return null;
			}
			
			//미개방 이벤트 리스트
			List<GirlEventInfozData> list = GameData.girlEvents.GetEventForScenario(girlIdx, grade);
			for(int i = 0; i < list.Count; ++i)
			{
				string key = string.Format("nIdx{0}", list[i].nIdx);
				if(_data.GirlEvent.ContainsKey(key) == false)
				{
					return list[i];
				}
			}
			
			//개방된 이벤트 모두 열람함 NULL
			return null;
		}
		else
		{
			//미보유 캐릭터일경우
			//카드보유중일경우
			bool have = false;
			// For a girl not yet in Girls, owning any card whose table entry names her girl index
			// is enough; the first event of the HateStranger grade is then offered.
			for(int i = 0; i < Cards.Count; ++i)
			{
				PlayingCardInfozData playCardData = GameData.playingCards.GetPlayingCard(Cards[i].cardInfoIdx);
				if(playCardData.nGirlIdx == girlIdx)
				{
					have = true;
				}
			}
			
			//보유중이 아니면 NULL
			if(have == false)
			{
				return null;
			}
			
			List<GirlEventInfozData> list = GameData.girlEvents.GetEventForScenario(girlIdx, (int)EGirlFavorabiltyResult.HateStranger);
			//보유중이면 이벤트 등급1 RETURN
			
			if(list.Count > 0)
			{
				return list[0];
			}
		}
		
		return null;
	}
	
	
	
	
	
	//=========================================================================
	static UserData instance = null;
	/// <summary>
	/// Created on first access and kept for the rest of the run; every caller shares this one
	/// object.
	/// </summary>
	public static UserData Instance
	{
		get{
			if( instance == null )
				instance = new UserData();
			return instance;
		}
	}
	
	void OnChanged(){
		for(int i=0; i<OnChangeDelegate.Count; ++i)
		    OnChangeDelegate[i]();
	}
	
	
	/// <summary>
	/// SetExp and SetMoney replace the value directly and notify listeners; unlike UpdateData,
	/// SetExp does not record a rank-up.
	/// </summary>
	public void SetExp(int exp){
		Exp = exp;
		OnChanged();
	}
	
	public void SetMoney(int money){
		Money = money;
		OnChanged();
	}
	
	/// <summary>
	/// Inventory index of the first owned card of this type, or -1 when none is owned.
	/// </summary>
	public int GetInvenIdxByCardIdx(int cardIdx) {
		for( int i = 0; i < Cards.Count; ++i ) {
			if (Cards[i].cardInfoIdx == cardIdx) {
				return Cards[i].invenIdx;
			}
		}
		return -1;
	}
	
	public bool IsAllCleardStage( int nTheStageId  )
	{
		return true;
	}
	
	/// <summary>
	/// Returns true when the friend has no help record, or when more than FriendHelpCooltimeTick
	/// has passed since it, measured in the units of LAUtils.CurrentEpoch1000. An elapsed time
	/// exactly equal to the cooldown returns false.
	/// </summary>
	public bool CheckCooltime(FriendData friendData){
		for(int i = 0; i < FriendHelps.Count; i++)
		{
			if(FriendHelps[i].id == friendData.id)
			{
				if(LAUtils.CurrentEpoch1000 - FriendHelps[i].coolTimeTick > GameData.globals.FriendHelpCooltimeTick)
				{
					DebugEx.Log("++++ Passed unused friend. (" + friendData.id + ") ++++");
					return true;
				}
				else
				{
					DebugEx.Log(">>>> Filtered used friend. (" + friendData.id + ") <<<<");
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// True only when an owned card with this inventory index is marked locked; unknown indexes
	/// give false.
	/// </summary>
	public bool IsLockedCard( int key ){
		for(int i = 0; i < Cards.Count; ++i)
		{
			if(Cards[i] != null)//초기화때 널이 들어온다.
			{
				if(Cards[i].invenIdx == key)
				{
					if(Cards[i].locking == true)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	
	// 인게임 최초 동기화가 완료되었는지 여부
	public bool initSync{ get { return __initSync; } }
	
	// 인게임에서 사용한 폭탄갯수를 다 합한 갯수
	public int usedIngameBomb{ get { return __usedIngameBomb + __usedIngameBombAdditional; } }
	
	// 아이템 갯수 구하기
	public int GetNumItem(int itemInfoIdx)
	{
		// 폭탄은 별도로 처리한다
		if (itemInfoIdx == 22)
			return GetNumItemBomb();

		// Item ids other than the bomb return the inventory amount, or 0 when the item is not
		// held.
		UserItemData item = GetItem( itemInfoIdx );
		if( item != null )
			return item.Amount;

		return 0;
	}
	// 폭탄 갯수는 인게임에서 사용한 폭탄갯수 만큼 뺀 실제 사용가능갯수를 리턴한다
	public int GetNumItemBomb()
	{
		// The result is not clamped: holding 5 with counters of 2 and 1 gives 2, and counters
		// totalling more than the amount held give a negative value.
		UserItemData item = GetItem(22);
		int bomb_cnt = 0;
		if (item != null)
		{
			bomb_cnt = (item.Amount - __usedIngameBomb - __usedIngameBombAdditional);
		}
		else
		{
			bomb_cnt = 0;
		}
		return bomb_cnt;
	}
	
	// 인게임에서 폭탄을 사용했다
	public bool UseItemBomb()
	{
		// Refuses when no usable bomb remains. Otherwise it counts the use in whichever counter
		// matches the sync state and saves both counters at once, so the use is still counted at
		// the next LoadTemporaryUserData.
		if (GetNumItemBomb() > 0)
		{
			// 폭탄사용동기화가 진행중이라면 받은 정보에 의해 사용한 폭탄갯수가 초기화되므로 2차 저장소에 변화된 폭탄사용갯수를 넣어둔다
			if (__waitProcIngameBomb)
				__usedIngameBombAdditional++;
			else
				__usedIngameBomb++;

			SaveTemporaryUserData();

			return true;
		}

		return false;
	}
	/// <summary>
	/// Runs only after a successful UseItem reply for the reported count, so only the uses made
	/// during the request are left to count. If 3 were reported and 1 more was used meanwhile, the
	/// counters become 1 and 0.
	/// </summary>
	private void PostProcTemporaryUserData()
	{
		// 폭탄사용횟수가 게임중 변화된 횟수만큼 추가되었으므로 
		__usedIngameBomb = __usedIngameBombAdditional;
		__usedIngameBombAdditional = 0;
		SaveTemporaryUserData();

		// 폭탄사용 변화값 동기화 완료때까지 변화된 정보는 2차 저장소에 보관한다
		__waitProcIngameBomb = false;
	}
	
	/// <summary>
	/// Merges the additional count into the main one, so stored values of 3 and 1 become 4 and 0,
	/// then saves the merged pair; always returns true. Called at the end of every UpdateData.
	/// </summary>
	public bool LoadTemporaryUserData()
	{
		__usedIngameBomb = PlayerPrefs.GetInt(Protocol.GetChannelName()+Protocol.GetAppName()+Protocol.LoginKey+UsedIngameBombPrefKey, 0);
		__usedIngameBombAdditional = PlayerPrefs.GetInt(Protocol.GetChannelName()+Protocol.GetAppName()+Protocol.LoginKey+UsedIngameBombAdditionalPrefKey, 0);
		
		__usedIngameBomb += __usedIngameBombAdditional;
		__usedIngameBombAdditional = 0;

		SaveTemporaryUserData();

		return true;
	}
	/// <summary>
	/// Writes both counters under the per-login keys; always returns true.
	/// </summary>
	public bool SaveTemporaryUserData()
	{
		PlayerPrefs.SetInt(Protocol.GetChannelName()+Protocol.GetAppName()+Protocol.LoginKey+UsedIngameBombPrefKey, __usedIngameBomb);
		PlayerPrefs.SetInt(Protocol.GetChannelName()+Protocol.GetAppName()+Protocol.LoginKey+UsedIngameBombAdditionalPrefKey, __usedIngameBombAdditional);
		return true;
	}

	public void ProcTemporaryUserData()
	{
		// 인게임에서 사용한 폭탄정보 동기화 시작
		if (__usedIngameBomb > 0)
		{
			// Only a nonzero used count starts a report. The waiting flag is set before the
			// request, so uses made meanwhile go to the additional counter.
			__waitProcIngameBomb = true;
			
			// 서버에서 폭탄갯수 갱신 실패시대비, 현재 가지고 있는 폭탄갯수 보다 사용한 폭탄 갯수가 많으면
			// 메인화면에서 한번만 검사하는 __initSync 체크 변수를 체크하여 가지고 있는 갯수를 초과하여 폭탄사용분을 상쇄한다
			UserItemData item = GetItem(22);
			// With no bomb item in the inventory, the used count is dropped to 0, __initSync is
			// set, and no request is sent.
			if (item == null || __usedIngameBomb <= 0)
			{
				__initSync = true;
				__usedIngameBomb = 0;
				return;
			}

			// 인벤 아이템 사용 요청
			LoadingSpinner.Instance.Show();
			// Reports the whole used count in one UseItem request against the bomb's inventory
			// entry. Only a successful reply runs PostProcTemporaryUserData; otherwise the spinner
			// is hidden and the counters stay as they were.
			NetworkManager.UseItem(item.Idx, __usedIngameBomb,
				(Protocol p) =>
				{
					LoadingSpinner.Instance.Hide();

					MSGSM_Use_Item useItemProt = p as MSGSM_Use_Item;

					if( useItemProt != null && useItemProt.MSGHeader.bResult ) {
						PostProcTemporaryUserData();
					}
				});

		}

	}
	
}
