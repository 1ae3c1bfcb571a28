/*
 * Holds request and reply message pairs, plus the shared record types they carry, for reward
 * boxes, special missions, daily quests, nickname change, PVP, RVR, team number, raid, rank,
 * system chat logs, version, server info, ping and keep-alive. Each message class holds a
 * _MSGHeader built with a fixed numeric id and an m_Data payload made of public fields with
 * defaults. A request class overrides ResponseProtocol to hand back a fresh instance of its
 * matching reply class. In most pairs the request id is even and the reply id is one higher, for
 * example 13800 and 13801. Apart from the _ServerInfo accessors, the only logic is the nickname
 * reply's PostProcess, which writes the new name into the static Protocol.NickName when the header
 * reports success.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Newtonsoft.Json;

#region protocolMgr

public class MSGCM_RewardBox : Protocol
{
    /// <summary>
    /// Id 11900 marks this request, and its reply MSGSM_RewardBox uses 11901; ResponseProtocol must
    /// keep returning that reply type for the two to stay paired.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(11900);
    public _Data m_Data = new _Data();
    
    public MSGCM_RewardBox()
    {
    }

    /// <summary>
    /// Builds a new, unfilled MSGSM_RewardBox on every call, so no reply object is shared between
    /// two requests.
    /// </summary>
    public override Protocol ResponseProtocol()
    {
        return new MSGSM_RewardBox();
    }

    /// <summary>
    /// In a fresh payload the mission type, index, grade and clear count start at 0, bDefault
    /// starts true and nRetryType starts at -1, so any of these left unassigned goes out with those
    /// values.
    /// </summary>
    public class _Data : Protocol
    {
        public int nMissionType = 0;
        public int nMissionIdx = 0;
        public int nGrade = 0;
        public int nClearCount = 0;
        public bool bDefault = true;
        public int nRetryType = -1;
    }
}

public class MSGSM_RewardBox : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11901);
    public _Data m_Data = new _Data();
    
    public MSGSM_RewardBox()
    {
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// Defaults to -1, outside both codes noted beside it, so a reply that never sets it reads
        /// as neither kind.
        /// </summary>
        public int nType = -1;  //0 = 강화재료 1 = 강화석
        public int nAmount = 0; //갯수
        public int nGhem = 0;

        /// <summary>
        /// Player info and a card come with the reward; both are created empty, so a new reply
        /// object never holds null here.
        /// </summary>
        public _PCInfo m_PCInfo = new _PCInfo();
        public _PlayerCard Card = new _PlayerCard();
    }
}

#endregion

#region DailyEventInfo

/// <summary>
/// Shared schedule record for one special mission, used by both the player reply and the GM reply.
/// Start and end are each split into separate hour, minute and second ints rather than one time
/// value, and nDayWeek starts at -1 while every other field starts at 0.
/// </summary>
public class _SpecialMissionInfo : Protocol
{
    public int nIdx = 0;
    public int nMissionType = 0;
    public int nStageNum = 0;
    public int nDifficulty = 0;

    public int nStart_Hour = 0;
    public int nStart_Minute = 0;
    public int nStart_Second = 0;
    public int nEnd_Hour = 0;
    public int nEnd_Minute = 0;
    public int nEnd_Second = 0;
    public int nDayWeek = -1;

}

/// <summary>
/// nQIdx and nBonusType default to -1, so an unset entry can be told apart from a real index 0;
/// fValue is a float starting at 0.
/// </summary>
public class _DailyEventQuestInfo : Protocol
{
    public int nQIdx = -1;
    public int nBonusType = -1;

    public float fValue = 0;
}

#endregion

#region Get Special Mission

public class MSGCM_SpecialMissionInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12700);
    /// <summary>
    /// A _Null payload means this request carries nothing beyond header id 12700.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGCM_SpecialMissionInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_SpecialMissionInfo();
    }
}

public class MSGSM_SpecialMissionInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12701);
    public _Data m_Data = new _Data();
    
    public MSGSM_SpecialMissionInfo()
    {
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// The map starts empty rather than null, so a reply with no missions can still be
        /// iterated; keys are strings set by whoever fills the reply.
        /// </summary>
        public Dictionary<string, _SpecialMissionInfo> SpecialMissionInfo = new Dictionary<string, _SpecialMissionInfo>();
    }
}

#endregion

#region Get Daily Quest

public class MSGCM_DailyEventQuestList : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12710);
    public _Null m_Data = new _Null();

    public MSGCM_DailyEventQuestList()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_DailyEventQuestList();
    }
}

public class MSGSM_DailyEventQuestList : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12711);
    public _Data m_Data = new _Data();

    public MSGSM_DailyEventQuestList()
    {
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// As with the special mission map, this starts empty, so a reply with no daily quests
        /// still gives a usable dictionary.
        /// </summary>
        public Dictionary<string, _DailyEventQuestInfo> DailyQuestz = new Dictionary<string, _DailyEventQuestInfo>();
    }
}

#endregion

#region 스페셜 미션 체크 관련

public class MSGCM_CheckSpecialMission : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13600);
    public _Data m_Data = new _Data();

    public MSGCM_CheckSpecialMission()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_CheckSpecialMission();
    }

    /// <summary>
    /// All three fields default to -1 rather than 0, which keeps an unset value apart from a real
    /// index or stage number 0.
    /// </summary>
    public class _Data : Protocol
    {
        //없으면 -1 냅둬
        //있을경우 idx 넣어줘
        public int nMissionInfoIdx = -1;

        //클라에서 보낼 건 타입, 스테이지 번호
        public int nMissionType = -1;
        public int nStageNum = -1;
    }
}

public class MSGSM_CheckSpecialMission : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13601);
    public _Data m_Data = new _Data();

    public MSGSM_CheckSpecialMission()
    {
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// The only reply field; with no initializer it reads false until assigned.
        /// </summary>
        public bool bCheck;
    }
}

#endregion

#region GM

#region SpecialMissionInfo

//미션 정보 불러오기
public class MSGCM_GM_GetSpecialMissionInfo : Protocol
{
    /// <summary>
    /// The GM pair 91400/91401 sits far from the player id ranges, and its reply reuses
    /// _SpecialMissionInfo records in the same string-keyed form as MSGSM_SpecialMissionInfo.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(91400);
    public _Data m_Data = new _Data();

    public MSGCM_GM_GetSpecialMissionInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_GM_GetSpecialMissionInfo();

    }

    public class _Data : Protocol
    {
        /// <summary>
        /// No initializer, so a new request holds 0 unless the caller assigns a search type.
        /// </summary>
        public int nSearchType;
    }
}

public class MSGSM_GM_GetSpecialMissionInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(91401);
    public _Data m_Data = new _Data();

    public MSGSM_GM_GetSpecialMissionInfo()
    {
    }

    public class _Data : Protocol
    {
        public Dictionary<string, _SpecialMissionInfo> SpecialMissionInfo = new Dictionary<string, _SpecialMissionInfo>();
    }
}

#endregion

#endregion

//닉네임 변경
public class MSGCM_Change_NickName : Protocol
{
    /// <summary>
    /// Request 12300 pairs with reply 12301; the reply's PostProcess is what updates the stored
    /// nickname.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(12300);
    public _Data m_Data = new _Data();

    public MSGCM_Change_NickName()
    {
            
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Change_NickName();
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string szNickName = string.Empty;
    }
}

public class MSGSM_Change_NickName : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12301);
    public _Data m_Data = new _Data();

    public MSGSM_Change_NickName()
    {
    }

    /// <summary>
    /// Overrides the base hook. Only when MSGHeader.bResult is true does it copy
    /// m_Data.m_PCInfo.szNickName into the static Protocol.NickName. A refused change, for example
    /// one reported with bOverlap or bProhibition set, leaves the stored nickname as it was.
    /// PostProcess reads neither flag, only bResult.
    /// </summary>
    public override void PostProcess()
    {
        if (MSGHeader.bResult)
        {
            Protocol.NickName = m_Data.m_PCInfo.szNickName;
        }
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// Plain flags carried beside the header result; nothing in PostProcess reads them.
        /// </summary>
        public bool bOverlap;
        public bool bProhibition;

        public _PCInfo m_PCInfo = new _PCInfo();
    }
}

//PVP관련
#region PVP

public class _PVPMission : Protocol
{
    /// <summary>
    /// Shared PVP record carried inside both the start and result requests; state, nIdx, scores,
    /// type and result are ints with no initializers, so they read 0 until assigned.
    /// </summary>
    public int state;
    public int nIdx;
    public int nScore;
    public int nPVPType;

    /// <summary>
    /// Both time fields are long while every score here is an int.
    /// </summary>
    public long nStartTime;
    public long nTime;

    public int nBuddyScore;
    public int nResultType;

    public string szNickName = string.Empty;
    public _PlayerCard m_LeaderCard = new _PlayerCard();
    /// <summary>
    /// Declared as String, the same type as string; it starts empty, like szNickName.
    /// </summary>
    public String _id = string.Empty;
}

public class MSGCM_PVP_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13800);
    /// <summary>
    /// The start request carries nPVPIdx, a full _PVPMission and a list of item indexes. Its reply,
    /// 13801, has only a _Null payload, so the outcome shows up in the header alone.
    /// </summary>
    public _Data m_Data = new _Data();
   
    public MSGCM_PVP_Start()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_PVP_Start();
    }

    
    public class _Data : Protocol
    {
        public int nPVPIdx;

        public _PVPMission m_PVPMission = new _PVPMission();

        /// <summary>
        /// Begins as an empty list rather than null, so sending with no items chosen still gives a
        /// valid list.
        /// </summary>
        public List<int> nItemIdxz = new List<int>();
    }    
}

public class MSGSM_PVP_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13801);
    public _Null m_Data = new _Null();

    public MSGSM_PVP_Start()
    {

    }
}

public class MSGCM_PVP_Result : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13802);
    public _Data m_Data = new _Data();
    
    public MSGCM_PVP_Result()
    {

    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_PVP_Result();
    }


    /// <summary>
    /// The result payload repeats nPVPIdx and the mission record and adds a boss kill count plus a
    /// list of mission indexes, which starts empty.
    /// </summary>
    public class _Data : Protocol
    {
        public int nPVPIdx;

        public int nKillBossCnt;
        public List<int> nMissionIdxz = new List<int>();
        public _PVPMission m_PVPMission = new _PVPMission();
    }    
}

public class MSGSM_PVP_Result : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13803);
    /// <summary>
    /// Like the start and reward replies, this reply carries no data beyond its header.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGSM_PVP_Result()
    {

    }
}

public class MSGCM_PVP_Reward : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13804);
    public _Data m_Data = new _Data();
    
    public MSGCM_PVP_Reward()
    {

    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_PVP_Reward();
    }

    /// <summary>
    /// Both fields lack initializers and default to 0, so a reward request sent without setting
    /// them names index 0.
    /// </summary>
    public class _Data : Protocol
    {
        public int nIdx;
        public int nPVPIdx;
    }
}

public class MSGSM_PVP_Reward : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13805);
    public _Null m_Data = new _Null();

    public MSGSM_PVP_Reward()
    {

    }
}

#endregion

#region 실행 PC 검사

public class MSGCM_Get_PCInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13900);
    /// <summary>
    /// This request sends no payload; the reply is MSGSM_Get_PCInfo with id 13901.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGCM_Get_PCInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Get_PCInfo();
    }
}

public class MSGSM_Get_PCInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13901);
    public MSGSM_Get_PCInfo()
    {

    }

    public class _Data : Protocol
    {
        /// <summary>
        /// Here m_PCInfo is an int defaulting to 0, not the _PCInfo object that other replies in
        /// this file hold under the same name.
        /// </summary>
        public int m_PCInfo = 0;
    }
}

#endregion


#region PingPong

public class MSGCM_PING_PONG : Protocol
{
    /// <summary>
    /// The same id 10001 serves both directions of the ping.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(10001);					// 핑 확인!
    public _Null m_Data = new _Null();

    public MSGCM_PING_PONG()
    {
    }

    /// <summary>
    /// Returns another MSGCM_PING_PONG instead of a separate reply class, so the ping and its
    /// response share one type and header id.
    /// </summary>
    public override Protocol ResponseProtocol()
    {
        return new MSGCM_PING_PONG();
    }
}

#endregion

#region RVR

/// <summary>
/// State of one RVR node. Counts and owner are ints starting at 0 and bIsNowWar starts true. The
/// red and blue rosters are string-keyed maps created empty, so a node with nobody on either side
/// still has both maps.
/// </summary>
public class _RVRNode: Protocol
{
    public int nRVRNodeIdx = 0;
    public int nRVRInfoIdx = 0;
    public int nCurrentClearCount = 0;              //당일기준 클리어 횟수(점령시 0)
    public int nRedPCCount = 0;                     //RVR 진행중인 레드 인원
    public int nBluePCCount = 0;                    //RVR 진행중인 블루 인원
    public int nRedClearCount = 0;                  //RVR 진행했던 레드 횟수
    public int nBlueClearCount = 0;                 //RVR 진행했던 블루 횟수
    public int nOwner = 0;                          //0 = 무소속 , 1 = 레드진영 , 2 = 블루진영
    public bool bIsNowWar = true;                   //true면 주사위 굴리기 가능, false면 주사위 굴리기 불가능

    public Dictionary<String, _PCInfo> RedPCInfoz = new Dictionary<string, _PCInfo>();      //RVR 진행중인 레드 인원 명단
    public Dictionary<String, _PCInfo> BluePCInfoz = new Dictionary<string, _PCInfo>();     //RVR 진행중인 블루 인원 명단
}

/// <summary>
/// Pairs the info of the last clearing player with all nodes keyed by string; clients receive it
/// inside MSGSM_RVR_Info.
/// </summary>
public class _RVRMgr : Protocol
{
    public _PCInfo LastClearPCInfoz = new _PCInfo();
    public Dictionary<String, _RVRNode> RVRNodez = new Dictionary<string, _RVRNode>();
}


/// <summary>
/// Schedule entry linked to a raid info by nRaidInfoIdx; like _SpecialMissionInfo, its times use
/// separate hour, minute and second fields with no date part.
/// </summary>
public class _RVRInfo: Protocol
{
    public int nIdx = 0;
    public int nRaidInfoIdx = 0;

    public string szDesc = string.Empty;
    public int nStart_Hour = 0;
    public int nStart_Minute = 0;
    public int nStart_Second = 0;
    public int nEnd_Hour = 0;
    public int nEnd_Minute = 0;
    public int nEnd_Second = 0;
}

public class MSGCM_RVR_Info : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12210);
    public _Null m_Data = new _Null();
   
    public MSGCM_RVR_Info()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_RVR_Info();
    }
}

public class MSGSM_RVR_Info : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12211);
    public _Data m_Data = new _Data();
   
    public MSGSM_RVR_Info()
    {
    }
    /// <summary>
    /// Bundles the live node manager and the schedule table, so one 12210 request brings back both.
    /// </summary>
    public class _Data : Protocol
    {
        public _RVRMgr RVRMgr = new _RVRMgr();
        public Dictionary<string, _RVRInfo> gInfo_RVRInfo = new Dictionary<string, _RVRInfo>();
    }
}

public class MSGCM_RVR_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12220);
    public _Data m_Data = new _Data();
  
    public MSGCM_RVR_REQ_Status()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_RVR_REQ_Status();
    }
    /// <summary>
    /// Defines its own _Data with no fields instead of using _Null, so the payload holds no values
    /// of its own.
    /// </summary>
    public class _Data : Protocol
    {
    }

}

public class MSGSM_RVR_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12221);
    public _Data m_Data = new _Data();
   
    public MSGSM_RVR_REQ_Status()
    {
    }
    public class _Data : Protocol
    {

    }

}

public class MSGCM_RVR_End : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12230);
    public _Data m_Data = new _Data();
  
    public MSGCM_RVR_End()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_RVR_End();
    }
    public class _Data : Protocol
    {
        /// <summary>
        /// Picks the node to end; the start request uses the same field name and default 0.
        /// </summary>
        public int nRVRNodeInfoIdx = 0;
    }
}

public class MSGSM_RVR_End : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12231);
    public _Data m_Data = new _Data();
   
    public MSGSM_RVR_End()
    {
    }
    public class _Data : Protocol
    {
    }
}

public class MSGCM_RVR_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12240);
    public _Data m_Data = new _Data();
   
    public MSGCM_RVR_Start()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_RVR_Start();
    }
    public class _Data : Protocol
    {
        /// <summary>
        /// Picks the node to start; left at 0, it names node info index 0.
        /// </summary>
        public int nRVRNodeInfoIdx = 0;
    }
}

public class MSGSM_RVR_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12241);
    public _Data m_Data = new _Data();
   
    public MSGSM_RVR_Start()
    {
    }
    public class _Data : Protocol
    {
    }
}

#endregion

#region Team Num

public class MSGCM_Change_TeamNum : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12500);
    public _Data m_Data = new _Data();
  
    public MSGCM_Change_TeamNum()
    {
           
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Change_TeamNum();
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// Defaults to 0; the matching reply 12501 carries only a _Null payload.
        /// </summary>
        public int nTeamNum = 0;
        }
}

public class MSGSM_Change_TeamNum : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12501);
    public _Null m_Data = new _Null();
   
    public MSGSM_Change_TeamNum()
    {
    }

}

#endregion

#region RAID

/// <summary>
/// One participant in a raid room, stored in _RaidRoom.PCInfoz. It carries damage dealt and entry
/// count alongside login key, nickname, user data and leader card, and every object field is
/// created non-null.
/// </summary>
public class _RaidFriend : Protocol
{
    public int nIdx = 0;

    public int nDamage = 0;
    public int nEnterCount = 0;

    public string szLoginKey = string.Empty;
    public string szNickName = string.Empty;

    public _UserData m_Data = new _UserData();
    public _PlayerCard m_LeaderCard = new _PlayerCard();
}

/// <summary>
/// Raid room snapshot that the attack, status, start and enter replies all return whole. nStartTime
/// is a long while boss HP and head count are ints, and szIP with nPort travel with the room.
/// </summary>
public class _RaidRoom : Protocol
{
    public int nRaidRoomIdx = 0;
    public int nRaidInfoIdx = 0;

    public int nCurrentBossHP = 0;
    public int nPCCount = 0;
    public long nStartTime = 0;

    public Dictionary<String, _RaidFriend> PCInfoz = new Dictionary<string, _RaidFriend>();

    public string szIP = string.Empty;
    public int nPort = 0;
}

/// <summary>
/// Pairs nRoomMaxIdx with a string-keyed map of rooms that starts empty.
/// </summary>
public class _RaidRoomMgr : Protocol
{
    public int nRoomMaxIdx = 0;
    public Dictionary<String, _RaidRoom> m_RaidRoomz = new Dictionary<string, _RaidRoom>();
}

/// <summary>
/// Unlike the special mission and RVR schedules, raid windows also carry year, month and day, so
/// each start and end names a full calendar moment rather than a time of day.
/// </summary>
public class _RaidInfo : Protocol
{
    public int nIdx = 0;
    public int nRaidInfoIdx = 0;

    public int nStart_Year = 0;
    public int nStart_Month = 0;
    public int nStart_Day = 0;
    public int nStart_Hour = 0;
    public int nStart_Minute = 0;
    public int nStart_Second = 0;
    
    public int nEnd_Year = 0;
    public int nEnd_Month = 0;
    public int nEnd_Day = 0;
    public int nEnd_Hour = 0;
    public int nEnd_Minute = 0;
    public int nEnd_Second = 0;
    
    public string sz_Desc = string.Empty;

    /// <summary>
    /// The raid's address and port travel with its info; the start and enter requests carry szIP
    /// and nPort fields of the same names.
    /// </summary>
    public string szIP = string.Empty;
    public int nPort = 0;
}

public class MSGCM_Raid_Info_List : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12110);
    public _Null m_Data = new _Null();

    public MSGCM_Raid_Info_List()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_Info_List();
    }
}

public class MSGSM_Raid_Info_List : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12111);
    public _Data m_Data = new _Data();
 
    public MSGSM_Raid_Info_List()
    {
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// The map starts empty, so a reply listing no raids still gives a usable dictionary.
        /// </summary>
        public Dictionary<string, _RaidInfo> RaidInfo = new Dictionary<string, _RaidInfo>();
    }
}



public class MSGCM_Raid_Attack : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12120);
    public _Data m_Data = new _Data();

    public MSGCM_Raid_Attack()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_Attack();
    }

    /// <summary>
    /// The attack request names the room and the damage dealt, both ints starting at 0.
    /// </summary>
    public class _Data : Protocol
    {
        public int nRaidRoomIdx = 0;
        public int nDamage = 0;
    }
}

public class MSGSM_Raid_Attack : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12121);
    public _Data m_Data = new _Data();
  
    public MSGSM_Raid_Attack()
    {
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// The attack reply returns the whole room, so boss HP and the participant map after the
        /// hit arrive together.
        /// </summary>
        public _RaidRoom RaidRoom = new _RaidRoom();
    }
}

public class MSGCM_Raid_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12122);
    public _Data m_Data = new _Data();

    public MSGCM_Raid_REQ_Status()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_REQ_Status();
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// The status request needs only the room index; its reply is the same _RaidRoom shape that
        /// the attack reply returns.
        /// </summary>
        public int nRaidRoomIdx = 0;
    }
}

public class MSGSM_Raid_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12123);
    public _Data m_Data = new _Data();

    public MSGSM_Raid_REQ_Status()
    {
    }

    public class _Data : Protocol
    {
        public _RaidRoom RaidRoom = new _RaidRoom();
    }
}

public class MSGCM_Raid_End : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12130);
    public _Data m_Data = new _Data();

    public MSGCM_Raid_End()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_End();
    }

    /// <summary>
    /// bSuccess starts true and nBuddyIdx starts at -1, while bIsBuddy and bIsDead start false. The
    /// bonus fields are floats but nGainGhem is an int, so any scaling of the gain by a bonus has
    /// to convert between the two.
    /// </summary>
    public class _Data : Protocol
    {
        public int nRaidInfoIdx = 0;
        public int nRaidRoomIdx = 0;

        public int nGainGhem = 0;
            
        public float fBonusGhem = 0;
        public float fBonusExp = 0;
       
        public bool bIsBuddy = false;
        public bool bIsDead = false;

        public int nKillEnemyPlaneCnt = 0;

        public bool bSuccess = true;

        public int nBuddyIdx = -1;
    }
}

public class MSGSM_Raid_End : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12131);
    public _Data m_Data = new _Data();
   
    public MSGSM_Raid_End()
    {
    }

    public class _Data : Protocol
    {
    }
}

public class MSGCM_Raid_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12140);
    public _Data m_Data = new _Data();

    public MSGCM_Raid_Start()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_Start();
    }

    /// <summary>
    /// The start request names the raid info plus the address and port to use; its reply returns a
    /// fresh _RaidRoom.
    /// </summary>
    public class _Data : Protocol
    {
        public int nRaidInfoIdx = 0;

        public string szIP = string.Empty;
        public int nPort = 0;
    }
}

public class MSGSM_Raid_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12141);
    public _Data m_Data = new _Data();

    public MSGSM_Raid_Start()
    {
    }

    public class _Data : Protocol
    {
        public _RaidRoom RaidRoom = new _RaidRoom();
    }
}

public class MSGCM_Raid_Enter : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12142);
    public _Data m_Data = new _Data();

    public MSGCM_Raid_Enter()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_Enter();
    }

    /// <summary>
    /// The enter request names both the raid info and the room, and adds a buddy payment type and
    /// an item list that starts empty, plus the same address and port pair as the start request.
    /// </summary>
    public class _Data : Protocol
    {
        public int nRaidInfoIdx = 0;
        public int nRaidRoomIdx = 0;

        public int nBuddyPaymentType = 0;

        public List<int> nItemIdxz = new List<int>();

        public string szIP = string.Empty;
        public int nPort = 0;
    }
}

public class MSGSM_Raid_Enter : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12143);
    public _Data m_Data = new _Data();
   
    public MSGSM_Raid_Enter()
    {
    }

    public class _Data : Protocol
    {
        public _RaidRoom RaidRoom = new _RaidRoom();
    }
}

#endregion


#region Rank

/// <summary>
/// One ranking row; _id and szNickName start empty and the numeric fields start at 0.
/// </summary>
public class _Rank : Protocol
{
    public int nIdx = 0;

    public int nScore = 0;

    public int nLeaderCardIdx = 0;
    public string _id = string.Empty;
    public string szNickName = string.Empty;
}

public class MSGCM_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10300);
    public _Data m_Data = new _Data();
   
    public MSGCM_Rank()
    {

    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Rank();
    }

    /// <summary>
    /// The rank request names a mission type and a string key, both sent as set by the caller.
    /// </summary>
    public class _Data : Protocol
    {
        public int nMissionType = 0;
        public string szKey = string.Empty;
    }
}

public class MSGSM_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10301);
    public _Data m_Data = new _Data();
   
    public MSGSM_Rank()
    {

    }

    /// <summary>
    /// nMyRank defaults to -1 while nMyScore defaults to 0, so a reply that sets no rank reads as
    /// -1 rather than as a real position 0.
    /// </summary>
    public class _Data : Protocol
    {
        public int nMyScore = 0;
        public int nMyRank = -1;

        /// <summary>
        /// Rows are keyed by string and the map starts empty, so an empty ranking still iterates
        /// cleanly.
        /// </summary>
        public Dictionary<String, _Rank> m_Rank = new Dictionary<string, _Rank>();
    }

}

public class MSGCM_Update_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13220);
    public _Data m_Data = new _Data();
  
    public MSGCM_Update_Rank()
    {

    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Update_Rank();
    }

    /// <summary>
    /// The update request carries the best score for one mission type under the same kind of string
    /// key used by MSGCM_Rank.
    /// </summary>
    public class _Data : Protocol
    {
        public int nMissionType = 0;
        public int nBestScore = 0;
        public string szKey = string.Empty;
    }
}

public class MSGSM_Update_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13221);

    public MSGSM_Update_Rank()
    {
    }

    public class _Data : Protocol
    {

    }
}
#endregion

#region ChatLog

public class MSGCM_SystemMsg : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10010);					// 채팅로그 istrue true
    public _Data m_Data = new _Data();

    public MSGCM_SystemMsg()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_SystemMsg();
    }

    /// <summary>
    /// Both fields default to -1, so an unassigned request is distinguishable from index or kind 0.
    /// </summary>
    public class _Data : Protocol
    {
        public int nIdx = -1;
        public int nChatKind = -1;
    }
}

public class MSGSM_SystemMsg : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10011);					// 채팅로그 istrue false
    public _Data m_Data = new _Data();

    public MSGSM_SystemMsg()
    {
    }

    /// <summary>
    /// Seven separate _Chat lists, each starting empty, let a caller read one log category without
    /// filtering the others.
    /// </summary>
    public class _Data : Protocol
    {
        public List<_Chat> Log_Enchant_All = new List<_Chat>();
        public List<_Chat> Log_Enchant_9 = new List<_Chat>();
        public List<_Chat> Log_Enchant_8 = new List<_Chat>();
        public List<_Chat> Log_Enchant_7 = new List<_Chat>();
        public List<_Chat> Log_Raid = new List<_Chat>();
        public List<_Chat> Log_System = new List<_Chat>();
        public List<_Chat> Log_Chat_All = new List<_Chat>();
    }
}

#endregion


#region VERSION

public class MSGCM_Version : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10100);					// 프로젝트 버전
    public _Null m_Data = new _Null();

    public MSGCM_Version()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Version();
    }
}

public class MSGSM_Version : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10101);					// 프로젝트 버전
    public _Data m_Data = new _Data();

    public MSGSM_Version()
    {
    }

    /// <summary>
    /// nMajorVersion, nMinorVersion and nDevMode default to 1 while every other field starts at 0,
    /// so a fresh instance is not an all-zero record.
    /// </summary>
    public class _GlobalData : Protocol
    {
        public int nIdx = 0;
        public int nInfozVersion = 0;
        public int nKind = 0;
        public int nMajorVersion = 1;
        public int nMinorVersion = 1;
        public int nDevMode = 1;
        public int nMaxLevel = 0;
        public int nMaxRank = 0;
    }

    /// <summary>
    /// One asset bundle entry giving its name and version number; nIdx, szName and nVersion start
    /// at 0, empty and 0.
    /// </summary>
    public class _AssetBundleData : Protocol
    {
        public int nIdx = 0;
        public string szName = string.Empty;
        public int nVersion = 0;
    }

    /// <summary>
    /// The version reply joins the single global record with a string-keyed map of bundle entries
    /// that starts empty.
    /// </summary>
    public class _Data : Protocol
    {
        public _GlobalData GlobalData = new _GlobalData();
        public Dictionary<string, _AssetBundleData> AssetBundleData = new Dictionary<string, _AssetBundleData>();      
    }
}


#endregion

#region SERVER_INFO

/// <summary>
/// Connection details for one server. szIP and szURL are private, so outside code reads them only
/// through the accessor methods, while port, name, type and KeepAlive are public fields.
/// </summary>
public class _ServerInfo : Protocol
{
    public int nIdx = 0;
    public int nServerType = 0;
    public int nPort = 0;
    public string szServerName = string.Empty;
    private string szIP = string.Empty;
    private string szURL = string.Empty;
    public long KeepAlive = 0;

    /// <summary>
    /// Returns szIP, the same field GetIP returns, so both methods always give equal results.
    /// </summary>
    public string GetHostAddress()
    {
        return szIP;
    }

    public string GetIP()
    {
        return szIP;
    }

    /// <summary>
    /// The only way to read szURL from outside the class.
    /// </summary>
    public string GetURL()
    {
        return szURL;
    }
}

#endregion

#region 시간 동기화

public class MSGCM_Keep_Alive : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13300);
    /// <summary>
    /// Keep-alive request 13300 and reply 13301 both carry _Null payloads, so the exchange consists
    /// of headers alone.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGCM_Keep_Alive()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Keep_Alive();
    }
}

public class MSGSM_Keep_Alive : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13301);
    public _Null m_Data = new _Null();

    public MSGSM_Keep_Alive()
    {
    }
}

#endregion
