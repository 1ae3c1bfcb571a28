/*
 * Defines a reflection-based base type for network messages and the payload classes built on it,
 * and holds the static login state that every message shares. SerializeField walks an object's
 * public fields into Hashtables and lists that Json.Serialize can turn into text. DeserializeField
 * pushes a parsed JSON dictionary back into fields, creating nested message objects as it goes.
 * Process ties a request to its reply: the request picks the reply type, the reply is filled from
 * the dictionary, PostProcess runs when the header reports success, and any player info in the
 * payload replaces PCInfo. _MSGHeader copies the static session, account and login values when it
 * is constructed, so they must be set before a header is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


using UnityEngine;

using MiniJSON;

/// <summary>
/// Subclasses declare their wire data as public instance fields, and the field names double as JSON
/// keys, so renaming a field changes the message format.
/// </summary>
public abstract class Protocol
{
    private static string session0 = string.Empty;
    private static string session1 = string.Empty;
    /// <summary>
    /// Starts as "0", and ResetSession restores "0" rather than an empty string.
    /// </summary>
    private static string loginKey = "0";
    
    private static string nickName = string.Empty;

	/// <summary>
	/// Public and writable from anywhere, and ResetSession leaves it untouched.
	/// </summary>
	public static string UserID = string.Empty;
    /// <summary>
    /// Created lazily by the PCInfo getter; Process swaps in a fresh instance on each reply that
    /// carries player info.
    /// </summary>
    private static _PCInfo __pcInfo = null;
    /// <summary>
    /// Both prefixes feed GetLoginId; the channel can be changed through SetChannelName, the app
    /// name cannot.
    /// </summary>
    private static string channelName = "GUS_";
    private static string appName = "MS_";

    /// <summary>
    /// Setters are protected, so only Protocol subclasses can change the session values that later
    /// headers copy.
    /// </summary>
    public static string Session0
    {
        get { return session0; }
        protected set { session0 = value; }
    }

    public static string Session1
    {
        get { return session1; }
        protected set { session1 = value; }
    }

    public static long AccountIdx
    {
        get;
        protected set;
    }

    public static string Id
    {
        get;
        protected set;
    }

    public static string LoginKey
    {
        get { return loginKey; }
        protected set { loginKey = value; }
    }

    public static string NickName
    {
        get { return nickName; }
        protected set { nickName = value; }
    }

    /// <summary>
    /// Reading this never yields null, because the first read creates an empty _PCInfo.
    /// </summary>
    public static _PCInfo PCInfo
    {
        get
        {
            if(__pcInfo == null)
            {
                __pcInfo = new _PCInfo();
            }

            return __pcInfo;
        }

        protected set
        {
            __pcInfo = value;
        }
    }

    /// <summary>
    /// Has a public setter and is not cleared by ResetSession.
    /// </summary>
    public static long ChatTimeStamp
    {
        get;
        set;
    }

    /// <summary>
    /// Returns the login state to its defaults; channelName, UserID, PCInfo and ChatTimeStamp keep
    /// their values.
    /// </summary>
    public static void ResetSession()
    {
        session0 = string.Empty;
        session1 = string.Empty;
        AccountIdx = 0;

        loginKey = "0";

        nickName = string.Empty;
        Id = string.Empty;
    }

    /// <summary>
    /// Caches the result of the most recent SerializeField call, and Serialize hands back this
    /// cache.
    /// </summary>
    protected Hashtable lastHash;

    /// <summary>
    /// Unless a subclass overrides it, this returns null until SerializeField or ToString has run
    /// at least once.
    /// </summary>
    public virtual Hashtable Serialize()
    {
        return lastHash;
    }

    /// <summary>
    /// The default null reply makes Process skip deserializing and PostProcess, so only the
    /// m_PCInfo handling runs; subclasses return a fresh reply object here.
    /// </summary>
    public virtual Protocol ResponseProtocol()
    {
        DebugEx.Log(string.Format("ResponseProtocol"));
        return null;
    }

    public virtual void PostProcess()
    {
        DebugEx.Log(string.Format("PostProcess()"));
    }

    /// <summary>
    /// Process calls this overload with the whole reply dictionary; by default it falls through to
    /// the parameterless version.
    /// </summary>
    public virtual void PostProcess(IDictionary dic)
    {
        DebugEx.Log(string.Format("PostProcess(IDictionary dic)"));
        PostProcess();
    }

    public Hashtable SerializeField()
    {
        lastHash = new Hashtable();

        // GetFields with no flags returns only public fields, so protected and private members
        // such as lastHash are never sent.
        FieldInfo[] infos = this.GetType().GetFields();

        foreach(FieldInfo info in infos)
        {
            // Only types whose direct base is Protocol recurse here; a deeper subclass is not
            // IList or IDictionary, so it lands in the final branch and is stored as the object
            // itself.
            if(info.FieldType.BaseType == typeof(Protocol))
            {
                Protocol p = (Protocol)info.GetValue(this);
                lastHash.Add(info.Name, p.SerializeField());
            }
            
            else if(info.GetValue(this) is IList)
            {
                IList li = info.GetValue(this) as IList;
                List<object> liLastHash = new List<object>();

                foreach(object o in li)
                {
                    if(o is Protocol)
                    {
                        Protocol p = o as Protocol;
                        liLastHash.Add(p.SerializeField());
                    }
                    else
                    {
                        liLastHash.Add(o);
                    }
                }

                lastHash.Add(info.Name, liLastHash);
            }
            else if(info.GetValue(this) is IDictionary)
            {
                IDictionary di = info.GetValue(this) as IDictionary;
                Hashtable diLastHash = new Hashtable();
                
                foreach(object o in di.Keys)
                {
                    if(di[o] is Protocol)
                    {
                        Protocol p = di[o] as Protocol;
                        diLastHash.Add(o, p.SerializeField());
                    }
                    else
                    {
                        diLastHash.Add(o, di[o]);
                    }
                }

                lastHash.Add(info.Name, diLastHash);
            }
			else
            {
                // Scalars and strings are stored directly, and a null field stays null in the
                // hash.
                lastHash.Add(info.Name, info.GetValue(this));
            }
        }

        return lastHash;
    }

    /// <summary>
    /// Keys are cast to string by the foreach, so the dictionary needs string keys. The lookup
    /// includes non-public instance fields, which is wider than the public-only set that
    /// SerializeField writes.
    /// </summary>
    public void DeserializeField(IDictionary dic)
    {

        foreach(string s in dic.Keys)
        {
            FieldInfo info = this.GetType().GetField(s, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // Unknown keys and null values are skipped, so the field keeps its initializer value,
            // such as -1 for _PlayerCard.nIdx.
            if(info == null)
                continue;

            if(dic[s] == null)
                continue;

            // The exact runtime types tested here match what MiniJSON produces: Dictionary<string,
            // object> for objects, List<object> for arrays, long for integers and double for
            // fractions.
            if(dic[s].GetType() == typeof(Dictionary<string, object>))
            {
                // A nested message is filled in place, so the field must already hold an instance,
                // which is why payload classes initialize their nested objects.
                if(info.FieldType.BaseType == typeof(Protocol))
                {
                    Protocol p = info.GetValue(this) as Protocol;
                    p.DeserializeField(dic[s] as IDictionary);
                }
                else if(info.GetValue(this) is IDictionary)
                {
                    IDictionary idic = info.GetValue(this) as IDictionary;
                    // The dictionary's Item indexer gives the value type; for Dictionary<string,
                    // _PlayerCard> that is _PlayerCard.
                    PropertyInfo pi = idic.GetType().GetProperty("Item");

                    IDictionary d = dic[s] as IDictionary;

                    // Entries go in with Add, so the target dictionary must start empty; filling
                    // the same object twice throws on the first repeated key.
                    foreach(object o in d.Keys)
                    {
                        string os = o as string;
                        if(d[os] is IDictionary)
                        {
                            // Needs the value type to be a Protocol with a parameterless
                            // constructor.
                            Protocol p = (Protocol)Activator.CreateInstance(pi.PropertyType);
                            p.DeserializeField(d[os] as IDictionary);
                            idic.Add(os, p);
                        }
                        else if(d[os] is IList)
                        {
                            // The value type's own indexer picks the element type, and only int
                            // and string element lists are built; any other element type drops the
                            // entry.
                            PropertyInfo subPI = pi.PropertyType.GetProperty("Item");

                            if(subPI.PropertyType == typeof(int))
                            {
                                IList l = d[os] as IList;
                                List<int> lt = new List<int>();

                                foreach(object temp in l)
                                {
                                    if(temp == null)
                                        continue;

                                    // For example, a deck sent as [3, 7] arrives as longs 3 and 7
                                    // and becomes List<int>{3, 7}; null items are dropped.
                                    if(temp.GetType() == typeof(System.Int64))
                                    {
                                        lt.Add((int)(Int64)temp);
                                    }
                                    else if(temp.GetType() == typeof(System.Int32))
                                    {
                                        lt.Add((int)temp);
                                    }
                                }

                                idic.Add(os, lt);
                            }
                            else if(subPI.PropertyType == typeof(string))
                            {
                                IList l = d[os] as IList;
                                List<string> lt = new List<string>();

                                foreach(object temp in l)
                                {
                                    // Non-string items are dropped rather than converted.
                                    if(temp is string)
                                    {
                                        lt.Add((string)temp);
                                    }
                                }

                                idic.Add(os, lt);
                            }
                        }
                    }
                }
            }
            else if(dic[s].GetType() == typeof(List<object>))
            {
                // A list field must already be non-null, and parsed items are appended to whatever
                // it already holds.
                IList li = info.GetValue(this) as IList;

                if(li == null)
                    continue;

                PropertyInfo returnInfo = li.GetType().GetProperty("Item");

                IList l = dic[s] as IList;

                foreach(object o in l)
                {
                    if(o == null)
                    {}
                    else if(o.GetType() == typeof(Dictionary<string, object>))
                    {
                        // Objects become elements only when the list's element type is a Protocol
                        // subclass; otherwise they are dropped.
                        if(returnInfo.PropertyType.IsSubclassOf(typeof(Protocol)))
                        {
                            Protocol p = (Protocol)Activator.CreateInstance(returnInfo.PropertyType);
                            p.DeserializeField(o as IDictionary);
                            li.Add(p);
                        }
                    }
                    else if(o.GetType() == typeof(string))
                    {
                        li.Add((string)o);
                    }
                    else if(o.GetType() == typeof(int))
                    {
                        li.Add((int)o);
                    }
                    else if(o.GetType() == typeof(System.Int64))
                    {
                        // Integers are kept as long or narrowed to int according to the element
                        // type, so 42 into a List<int> becomes 42; any other element type drops
                        // the value.
                        if(returnInfo.PropertyType == typeof(System.Int64))
                        {
                            li.Add((System.Int64)o);
                        }
                        else if(returnInfo.PropertyType == typeof(System.Int32))
                        {
                            li.Add((int)(System.Int64)o);
                        }
                    }
                }
            }
            else if(info.FieldType == typeof(int) && dic[s].GetType() == typeof(Int64))
            {
                info.SetValue(this, (int)(Int64)dic[s]);
            }
            else if(info.FieldType == typeof(string) && dic[s].GetType() != typeof(string))
            {
                info.SetValue(this, dic[s].ToString());
            }
            else if(info.FieldType == typeof(bool) && dic[s].GetType() == typeof(Int64) )
            {
                info.SetValue(this, (Int64)dic[s] == 0 ? false : true);
            }
            else if(info.FieldType == typeof(float) && dic[s].GetType() == typeof(double))
            {
                info.SetValue(this, (float)(double)dic[s]);
            }
            else
            {
                info.SetValue(this, dic[s]);
			}
        }
    }

    /// <summary>
    /// Takes the whole parsed reply and returns the reply object, or null when the request defines
    /// no reply type.
    /// </summary>
    public static Protocol Process(Protocol request, IDictionary dic)
    {
        Protocol p = null;

        p = request.ResponseProtocol();

        if(p != null)
        {
            p.DeserializeField(dic);

            if(dic.Contains("MSGHeader"))
            {
                IDictionary idicHeader = dic["MSGHeader"] as IDictionary;

                // PostProcess runs only when a header is present and its bResult, which must be a
                // boxed bool, is true.
                if((bool)idicHeader["bResult"])
                {
                    p.PostProcess(dic);
                }
            }
        }

        // Runs whether or not a reply type existed and regardless of bResult.
        if(dic.Contains("m_Data"))
        {
            IDictionary idicData = dic["m_Data"] as IDictionary;

            if(idicData != null && idicData.Contains("m_PCInfo"))
            {
                IDictionary idicPCInfo = idicData["m_PCInfo"] as IDictionary;

                if(idicPCInfo != null)
                {
                    // A new instance is used instead of refilling the old one, because dictionary
                    // fields are only ever added to and would throw on repeated keys.
                    PCInfo = new _PCInfo();
                    PCInfo.DeserializeField(idicPCInfo);
                    UserData.Instance.UpdateData(PCInfo);
                    // The offset is server time minus local time; with a server time of 10:00:05
                    // and a local time of 10:00:00, the offset is +5 seconds.
                    NetworkManager.ServerTimeOffset = LAUtils.LocalTimeFromEpoch1000(PCInfo.m_Data.NowDate4STP) - DateTime.Now;
                    DebugEx.Log(LAUtils.LocalTimeFromEpoch1000(PCInfo.m_Data.NowDate4STP));
                }
            }
        }
        
        DebugEx.Log(string.Format("End Process"));

        return p;
    }

    public bool UpdateSimpleUserData(IDictionary dic)
    {
        if(dic.Contains("m_Data"))
        {
            IDictionary idicData = dic["m_Data"] as IDictionary;
        }

        return false;
    }

    public static string GetChannelName()
    {
        return channelName;
    }

    public static void SetChannelName(string channelName)
    {
        Protocol.channelName = channelName;
    }

    public static string GetAppName()
    {
        return appName;
    }
    
    /// <summary>
    /// With the defaults this yields "GUS_" + "MS_" + "0", which is "GUS_MS_0".
    /// </summary>
    public static string GetLoginId()
    {
        return GetChannelName() + GetAppName() + LoginKey;
    }

    /// <summary>
    /// Each _MSGHeader calls this twice, for nTimeStamp and requestTime, so the two values can
    /// differ slightly.
    /// </summary>
    public static long GetTimeStamp ()
    {
        return LAUtils.Epoch1000FromDateTime(DateTime.Now);
    }

    /// <summary>
    /// As a side effect this rebuilds lastHash, so a later Serialize call returns this fresh hash.
    /// </summary>
    public override string ToString()
    {
        return Json.Serialize(SerializeField());
    }
}

public class _CardWingman : Protocol
{
    public int nIdx;
    public int nElementalType;
    public int nLevel;
}

public class _PlayerCard : Protocol
{
    /// <summary>
    /// -1 marks a card that the reply did not fill, since missing keys leave initializers in place.
    /// </summary>
    public int nIdx = -1;
    public int nPlayerCardInfoIdx = -1;
    public int nUpgrade;
    public int nExp;
    public int nLuck;
    public int nActiveSkillLevel;
    public int nEvadeSkillLevel;
    public int nActiveSkillGhemUpgradeCnt;
    public int nActiveSkillCashUpgradeCnt;
    public int nEvadeSkillGhemUpgradeCnt;
    public int nEvadeSkillCashUpgradeCnt;
    public int nWingManGhemUpgradeCnt;
    public int nWingManCashUpgradeCnt;
    public bool bLocking;

    /// <summary>
    /// Created up front so DeserializeField can fill it in place.
    /// </summary>
    public _CardWingman m_WingManInfo = new _CardWingman();
}

public class _PlayedMission : Protocol
{
    public int nIdx;
    public int nClearCount;
    public int nGrade;
}

public class _PlayedRaid : Protocol
{
    public int nIdx;
    public int nRaidInfoIdx;
}

public class _CardBook : Protocol
{
    public int nPlayerCardInfoIdx;
    public bool bIsBuddy;
}

public class _UserData : Protocol
{
    public string szSession0 = string.Empty;
    public string szSession1 = string.Empty;

    public int nTeam;
    public int nLevel;

    public int nVIPLevel;
    public int nVIPPoint;

    public int nGirlCashGiftCnt;

    public int nExp;

    public int nGhem;
    public int nCash;
    public int nTicket;
    public int nFP;

    public long nLastRecvTime;

    public int nTotalPlayTime;
    public int nTotalScore;

    public int nSTP;
    public long nSTPTime;
    public long NowDate4STP;

    public int nFinalMissionIdx;

    public int nPlayerTitleInfoIdx;

    public int nMaxHaveCard;
    public int nAdditionalCard;

    public int nMaxHaveBuddy;
    public int nAdditionalBuddy;

    public int nRemainChallengeReset;
    public int nRemainChallengeReset_Cash;

    public int nRaidTicket;

    public int nKeepAliveCnt;

    public int nRaidReset;
    public int nRaidCashReset;

    public int nChallengeTicket;

    public int nDeckSlot;
    public int nExploreSlot = 1;
    // reward box
    public int nCurrentRewardInfoIdx;

    public int nKeepAliveIdx = -1;

    public int			nTotal_InviteBuddy						       ;
	public int			nTotal_AddBuddy							       ;
	public int			nTotal_BigSuccessUpgrade				       ;
	public int			nTotal_GreatSuccessUpgrade				       ;
	public int			nTotal_Evolution						       ;
	public int			nTotal_Upgrade							       ;
	public int			nTotal_Gacha							       ;
	public int			nTotal_Ghem								       ;
	public int			nTotal_UseExtendCardInven				       ;
	public int			nTotal_Attend							       ;
	public int			Daily_nTotal_NormalMissionClear			       ;
	public int			Daily_nTotal_SpecialMissionClear		       ;
	public int			Daily_nTotal_CreateRoomRaidMission		       ;
	public int			Daily_nTotal_RaidMissionClear			       ;
	public int			Daily_nTotal_ChallengeMissionClear		       ;
	public int			Daily_nTotal_AddStar					       ;
	public int			Daily_nTotal_KillEnemyPlane				       ;
	public int			Daily_nTotal_BuddyHelp					       ;
	public int			Daily_nTotal_SendFP						       ;
	public int			Daily_nTotal_Upgrade					       ;
	public int			Daily_nTotal_Evolution					       ;
	public int			Daily_nTotal_KeepAliveReward			       ;
	public int			Daily_nTotal_FPGacha					       ;
	public int			Daily_nTotal_PremiumGacha				       ;
	public int			Daily_nTotal_GirlDate					       ;
	public int			Daily_nTotal_GirlPresent				       ;
	public int			Daily_nTotal_ExploreClear				       ;
	public int			Daily_nTotal_PVPClear					       ;
	public int			Daily_nTotal_KillBoss					       ;
	public int			Daily_nTotal_AllCard					       ;
	public int			Daily_nTotal_Ghem						       ;
	public int			Daily_nTotal_DailyAchievementAllClear	       ;
	public int			Daily_nTotal_WeeklyAchievementAllClaer	       ;
	public int			Daily_nTotal_Card_Sell					       ;
	public int			Weekly_nTotal_NormalMissionClear		       ;
	public int			Weekly_nTotal_SpecialMissionClear		       ;
	public int			Weekly_nTotal_CreateRoomRaidMission		       ;
	public int			Weekly_nTotal_RaidMissionClear			       ;
	public int			Weekly_nTotal_ChallengeMissionClear		       ;
	public int			Weekly_nTotal_AddStar					       ;
	public int			Weekly_nTotal_KillEnemyPlane			       ;
	public int			Weekly_nTotal_BuddyHelp					       ;
	public int			Weekly_nTotal_SendFP					       ;
	public int			Weekly_nTotal_Upgrade					       ;
	public int			Weekly_nTotal_Evolution					       ;
	public int			Weekly_nTotal_KeepAliveReward			       ;
	public int			Weekly_nTotal_FPGacha					       ;
	public int			Weekly_nTotal_PremiumGacha				       ;
	public int			Weekly_nTotal_GirlDate					       ;
	public int			Weekly_nTotal_GirlPresent				       ;
	public int			Weekly_nTotal_ExploreClear				       ;
	public int			Weekly_nTotal_PVPClear					       ;
	public int			Weekly_nTotal_KillBoss					       ;
	public int			Weekly_nTotal_AllCard					       ;
	public int			Weekly_nTotal_Ghem						       ;
	public int			Weekly_nTotal_DailyAchievementAllClear	       ;
	public int			Weekly_nTotal_WeeklyAchievementAllClear	       ;
	public int			Weekly_nTotal_Card_Sell					       ;
    public int nPVPCntReset;
    public int nRandomPVPCntReset;
    public int nPVPPoint;
    public int nRandomPVPPoint;
    public int nLoginEventInfoIdx;

    public int nPartTimeReset;

    /// <summary>
    /// Both are pre-created because nested objects are filled in place and the list branch skips
    /// null lists.
    /// </summary>
    public _SimpleRaidRoom RaidRoom = new _SimpleRaidRoom();
    public List<_RewardBox> CurrentRewardBoxz = new List<_RewardBox>();
}
public class _RewardBox : Protocol
{
    public int nProbability;
    public int nPlayingCardIdx;
}

public class _EventInfo : Protocol
{
    public int nEvent_type;
    public int nRewardType;
    public int nRewardItemInfoIdx;
    public int nRewardItemAmount;
}

public class _Gift : Protocol 
{
    public int nIdx;
    public bool bApply;
    public bool bRead;
    public string szTitle = string.Empty;
    public string szDesc = string.Empty;
    public int nType;
    public long RecvDate;
    public int nSourceIdx;
    public string szSourceKey = string.Empty;
    public string szFromPCInfo = string.Empty;
    public int nRewardItemInfoIdx;
    public int nRewardItemAmount;
    /// <summary>
    /// Pre-created for the same in-place fill that nested objects need.
    /// </summary>
    public _EventInfo EventInfo = new _EventInfo();
    public int nEventValue;
    public bool bSave;

    public List<_RewardBox> CurrentRewardBoxz = new List<_RewardBox>();
}
public class _SimpleRaidRoom : Protocol
{
    public int nRaidInfoIdx;
    public int nRaidRoomIdx;
    public long nStartTime;
}
public class _OperationBaseInfo : Protocol
{
    /// <summary>
    /// Derives directly from Protocol, so it meets both the recursion test in SerializeField and
    /// the IsSubclassOf test used when list elements are created.
    /// </summary>
    public class _Rewardz : Protocol
    {
        public int nRewardType = -1;
        public int nRewardItemInfoIdx = -1;
        public int nEventValue;
    }

    public long OperationBaseTime;
    public int nNowRewardNum;
    public int nLevel = 1;
    /// <summary>
    /// Reply items become _Rewardz instances through Activator, because the element type comes from
    /// the list's indexer.
    /// </summary>
    public List<_Rewardz> Rewardz = new List<_Rewardz>();
}
/// <summary>
/// The root of the player state; Process builds a new one for each reply that carries m_PCInfo and
/// passes it to UserData.
/// </summary>
public class _PCInfo : Protocol
{
    public int nIdx;
    public long nMakeCharaterTime;

    public string szLoginKey = "0";
    public string szID = string.Empty;
    public string szNickName = string.Empty;
    public string szName = string.Empty;
    public string szDesc = string.Empty;
	public string _id = string.Empty;

    public _UserData m_Data = new _UserData();
    public _ChallengeMission m_ChallengeMission = new _ChallengeMission();
    /// <summary>
    /// Keyed by string because JSON object keys are always strings; the server's ids arrive as
    /// those keys.
    /// </summary>
    public Dictionary<string, _PlayerCard> m_PlayerCardInven = new Dictionary<string, _PlayerCard>();
    public Dictionary<string, _PlayedMission> m_PlayedMissionz = new Dictionary<string, _PlayedMission>();
    /// <summary>
    /// Exercises the int-list path in DeserializeField, where each value becomes a List&lt;int&gt;.
    /// </summary>
    public Dictionary<string, List<int>> m_PlayerCardIdxDeckz = new Dictionary<string, List<int>>();
    public Dictionary<string, _Friend> m_Friendz = new Dictionary<string, _Friend>();
    public Dictionary<string, _Friend> m_Friendz_Req = new Dictionary<string, _Friend>();
    public Dictionary<string, _Friend> m_Friendz_Req_Send = new Dictionary<string, _Friend>();
    public Dictionary<string, _PlayedRaid> m_PlayedRaidz = new Dictionary<string, _PlayedRaid>();
    public Dictionary<string, _Gift> m_GiftBox = new Dictionary<string, _Gift>();
    public Dictionary<string, _UserItemInfo> m_Inven = new Dictionary<string, _UserItemInfo>();
    public Dictionary<string, _LoginEventInfo> m_GotLoginEvent = new Dictionary<string, _LoginEventInfo>();
    public Dictionary<string, _CardBook> m_CardBookMgr = new Dictionary<string, _CardBook>();
    public Dictionary<string, _Achievement> m_Achievementz = new Dictionary<string, _Achievement>();
    public Dictionary<string, _UserDailyWeeklyAchievement> m_DailyAchievementz = new Dictionary<string, _UserDailyWeeklyAchievement>();
    public Dictionary<string, _UserDailyWeeklyAchievement> m_WeeklyAchievementz = new Dictionary<string, _UserDailyWeeklyAchievement>();
    public Dictionary<string, _PlayerTitle> m_PlayerTitlez = new Dictionary<string, _PlayerTitle>();
    public Dictionary<string, _Girl> m_Girlz = new Dictionary<string, _Girl>();
    public Dictionary<string, _ExploreMission> m_ExploreMission = new Dictionary<string, _ExploreMission>();
    public Dictionary<string, _PVPMission> m_Req_PVP_Mission = new Dictionary<string, _PVPMission>();
    public Dictionary<string, _PVPMission> m_Accept_PVP_Mission = new Dictionary<string, _PVPMission>();
    public Dictionary<string, _PVPMission> m_Result_PVP_Mission = new Dictionary<string, _PVPMission>();
    public Dictionary<string, _BuyIAPInfo> m_BuyIAPInfo = new Dictionary<string, _BuyIAPInfo>();
    public Dictionary<string, _CardPiece> m_CardPieceMgr = new Dictionary<string, _CardPiece>();
    public Dictionary<string, _UseItem> m_UseItem = new Dictionary<string, _UseItem>();
    public _OperationBaseInfo m_OperationBaseInfo = new _OperationBaseInfo();
}

public class _UserItemInfo : Protocol
{
    public int nIdx;
    public int nItemInfoIdx;
    public int nAmount;
    public long StartDate;
    public long EndDate;
    public int Upgrade;
}

public class _ShopGotcha : Protocol
{
    public int nShopItemIdx;
    public string szName = string.Empty;
    public string szDesc = string.Empty;
    public int nPrice;
    public int nCount;

    public List<int> m_ItemInfoIdxz = new List<int>();
}

public class _Noti : Protocol
{
    public long nTimeStamp;
    public string szImgURL = string.Empty;
}

public class _Receipt : Protocol
{
    public int nPCInfoIdx;
    public string szReceiptKey = string.Empty;
    public string szAppName = string.Empty;
    public string szLoginKey = string.Empty;
}

public class _Deckz : Protocol
{
    public List<int> Deck0 = new List<int>();
    public List<int> Deck1 = new List<int>();
    public List<int> Deck2 = new List<int>();
    public List<int> Deck3 = new List<int>();
    public List<int> Deck4 = new List<int>();
}

public class _BuyIAPInfo : Protocol
{
    public int nIAPInfozIdx;
    public int nItemType;
    public long nStartTime;
    public long nEndTime;
    public int nReceiveUpdateDate;
}

public class _CardPiece : Protocol
{
    public int nPlayerCardInfoIdx = -1;
    public int nAmount;
}

public class _UseItem : Protocol
{
    public int nIdx = -1;
    public int nPeriod;
    public long nStartDate;
    public long nEndDate;
}

/// <summary>
/// Field initializers run before the constructor body and read the static login state at that
/// moment, so a header built before login carries defaults such as szLoginKey "0".
/// </summary>
public class _MSGHeader : Protocol
{
	public _MSGHeader(int cmd)
    {
        nCmd = cmd;
    }

    /// <summary>
    /// Widened to long from the int constructor argument.
    /// </summary>
    public long nCmd;
    public int nMajorVersion = VersionHelper.ClientMajorVersion;
    public int nMinorVersion = VersionHelper.ClientMinorVersion;
    public long n64Account = AccountIdx;
    public string szSession0 = Session0;
    public string szSession1 = Session1;
    public long nTimeStamp = GetTimeStamp();
    public string szChannelName = GetChannelName();
    public string szAppName = GetAppName();
    public string szLoginKey = LoginKey;
    public long nIdx = AccountIdx;
	public string _id = Protocol.Id;
    public string szNickName = NickName;
    /// <summary>
    /// Defaults to true on outgoing headers; Process reads the server's copy of this flag in
    /// replies.
    /// </summary>
    public bool bResult = true;
    public long requestTime = GetTimeStamp();
    public string authKey = string.Empty;
}

/// <summary>
/// Has no fields, so it serializes to an empty Hashtable.
/// </summary>
public class _Null : Protocol
{
    public _Null()
    {
    }
}
