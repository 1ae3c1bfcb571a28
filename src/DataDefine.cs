/*
 * Client-side data classes that copy fields out of server protocol objects (the
 * underscore-prefixed types such as _PlayerCard, _Friend and _Gift), each in its constructor, so
 * the rest of the game can read plain fields. GiftData goes further: it turns a gift's numeric
 * source type and underscore-separated source key into localized title and description text
 * through LanguageData. LanguageSprite is a Unity component that picks a language-specific sprite
 * once, in Start. PrefabData loads prefab assets from Resources by an index placed into a path
 * format.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One per-language sprite override; Serializable so Unity can show and store a list of these in
/// the inspector of a LanguageSprite.
/// </summary>
[System.Serializable]
public class LanguageSpriteData
{
    public Language Language;
    public string spriteName;

    /// <summary>
    /// Written straight onto the UISprite when this entry matches, so the override keeps this size
    /// instead of the atlas sprite's native size.
    /// </summary>
    public int width;
    public int height;
}

[RequireComponent(typeof(UISprite))]
public class LanguageSprite : MonoBehaviour
{
    /// <summary>
    /// Explicit per-language overrides, searched in list order; the first entry whose Language
    /// equals the current language wins and any later duplicates are ignored.
    /// </summary>
    public List<LanguageSpriteData> sprites;
    /// <summary>
    /// Base name for the fallback lookup; an underscore and the language postfix are appended to
    /// it.
    /// </summary>
    public string spriteName;

    /// <summary>
    /// The sprite is chosen only here, so the language current at Start decides the sprite.
    /// </summary>
    void Start()
    {
        SetSprite();
    }

    /// <summary>
    /// Resolution order: explicit override from the list first, then "base_postfix" for the current
    /// language, then "base_postfix" for Japanese.
    /// </summary>
    private void SetSprite()
    {
        UISprite uiSprite = GetComponent<UISprite>();
        // RequireComponent normally guarantees a UISprite, but the method still returns quietly
        // without one.
        if (uiSprite == null)
        {
            return;
        }

        for (int i = 0; i < sprites.Count; i++)
        {
            if (sprites[i].Language == LanguageData.Language)
            {
                uiSprite.spriteName = sprites[i].spriteName;
                uiSprite.width = sprites[i].width;
                uiSprite.height = sprites[i].height;
                return;
            }
        }

        // The name is the base name, an underscore and the current language's postfix; for example
        // the base "title" becomes "title_" followed by that postfix.
        string spName = string.Format("{0}_{1}", spriteName, LanguageData.PostFix());
        // If the atlas has no sprite under the localized name, the Japanese-postfixed name is used
        // instead; that name is assigned without being checked.
        if (uiSprite.atlas.GetSprite(spName) == null)
        {
            spName = string.Format("{0}_{1}", spriteName, LanguageData.PostFix(Language.Japanese));
        }

        uiSprite.spriteName = spName;
        // Unlike the override path, this path sizes the widget to the chosen sprite's native pixel
        // size.
        uiSprite.MakePixelPerfect();
    }
}

/// <summary>
/// Loads prefabs whose Resources paths differ only by an index; valid indices are 0 to prefabCount
/// - 1.
/// </summary>
public class PrefabData
{
    /// <summary>
    /// Format string with a {0} slot for the index, for example "Prefabs/Enemy_{0}" with index 3
    /// gives "Prefabs/Enemy_3".
    /// </summary>
    public string pathFormat;
    public int prefabCount;
    /// <summary>
    /// Cache keyed by index, filled only by Load.
    /// </summary>
    public Dictionary<int, Transform> tms = new Dictionary<int, Transform>();

    public PrefabData(string pathFormat, int prefabCount)
    {
        this.pathFormat = pathFormat;
        this.prefabCount = prefabCount;
    }

    /// <summary>
    /// Returns the loaded prefab asset's transform, not a scene instance; it loads through
    /// Resources every call without using the cache, and returns null for an index outside the
    /// range.
    /// </summary>
    public Transform Get(int index)
    {
        if (index < 0 || index >= prefabCount)
        {
            return null;
        }
        return (Resources.Load(string.Format(pathFormat, index)) as GameObject).transform;
    }

    public Transform GetRandom()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to
        // prefabCount - 1; with prefabCount 0 it returns 0, which Get rejects with null.
        return Get(UnityEngine.Random.Range(0, prefabCount));
    }

    /// <summary>
    /// Same bounds and path as Get, but the first load of an index is stored in tms and later calls
    /// return that cached transform.
    /// </summary>
    private Transform Load(int idx)
    {
        if (idx < 0 || idx >= prefabCount)
        {
            return null;
        }

        if (tms.ContainsKey(idx))
        {
            return tms[idx];
        }

        tms[idx] = (Resources.Load(string.Format(pathFormat, idx)) as GameObject).transform;
        return tms[idx];
    }

    public System.Collections.IEnumerator LoadPrefabs()
    {
        yield return null;
    }
}

/// <summary>
/// Client copy of one owned player card, taking each field from the protocol card.
/// </summary>
public class UserCardData
{
    public int invenIdx;
    public int cardInfoIdx;
    public int exp;
    public int lucky;
    public _CardWingman wingman;
    public int activeSkillLevel;
    public int evadeSkillLevel;
    public bool locking;

    /// <summary>
    /// Every field maps one to one from the _PlayerCard source.
    /// </summary>
    public UserCardData(_PlayerCard card)
    {
        invenIdx = card.nIdx;
        cardInfoIdx = card.nPlayerCardInfoIdx;
        exp = card.nExp;
        lucky = card.nLuck;
        wingman = card.m_WingManInfo;
        activeSkillLevel = card.nActiveSkillLevel;
        evadeSkillLevel = card.nEvadeSkillLevel;
        locking = card.bLocking;
    }
}

/// <summary>
/// A friend's help entry together with the tick value of its cooldown.
/// </summary>
public class FriendHelpData
{
    public int idx;
    public string id;
    public long coolTimeTick;

    public FriendHelpData(int aIdx, string aId, long aCoolTimeTick)
    {
        idx = aIdx;
        id = aId;
        coolTimeTick = aCoolTimeTick;
    }
    /// <summary>
    /// Copy constructor: all three fields are an int, a long and an immutable string, so later
    /// changes to the copy never reach the source.
    /// </summary>
    public FriendHelpData(FriendHelpData friendHelpData)
    {
        idx = friendHelpData.idx;
        id = friendHelpData.id;
        coolTimeTick = friendHelpData.coolTimeTick;
    }
    public FriendHelpData(_FriendHelpz friendHelpz)
    {
        idx = friendHelpz.nIdx;
        id = friendHelpz._id;
        coolTimeTick = friendHelpz.nCoolTimeTick;
    }
}

/// <summary>
/// A friend or player entry. isReal is true only when it is built from server data (_Friend or
/// _PCInfo).
/// </summary>
public class FriendData
{
    public int idx;
    public string loginKey;
    public string nickName;
    public int rank;
    public string statusMsg;
    public long lastLogin;
    public int leaderCardIdx;
    public int leaderCardExp;

    public string id;

    public bool isReal;

    public int missionIdx;

    public SimpleRaidRoomData RaidRoom;

    /// <summary>
    /// Builds an entry from loose values: isReal is false, loginKey and id are empty, missionIdx is
    /// 0 and RaidRoom stays null.
    /// </summary>
    public FriendData(int idx, string nickName, int rank,
                      string msg, long lastLogin, int leaderCardIdx, int leaderCardExp)
    {
        this.isReal = false;
        this.idx = idx;
        this.loginKey = string.Empty;
        this.nickName = nickName;
        this.rank = rank;
        this.statusMsg = msg;
        this.lastLogin = lastLogin;
        this.leaderCardIdx = leaderCardIdx;
        this.leaderCardExp = leaderCardExp;
        this.id = string.Empty;
        this.missionIdx = 0;
    }

    /// <summary>
    /// Builds from a server friend record: rank comes from the level, lastLogin from nLastRecvTime,
    /// statusMsg is left empty and the friend's raid room is wrapped in a SimpleRaidRoomData.
    /// </summary>
    public FriendData(_Friend friend)
    {
        this.isReal = true;
        this.idx = friend.nIdx;
        this.loginKey = friend.szLoginKey;
        this.nickName = friend.szNickName;
        this.rank = friend.m_Data.nLevel;
        this.statusMsg = string.Empty;
        this.lastLogin = friend.m_Data.nLastRecvTime;
        this.leaderCardIdx = friend.m_LeaderCard.nPlayerCardInfoIdx;
        this.leaderCardExp = friend.m_LeaderCard.nExp;
        this.missionIdx = friend.m_Data.nFinalMissionIdx;
        this.id = friend._id;

        RaidRoom = new SimpleRaidRoomData(friend.m_Data.RaidRoom);
    }

    /// <summary>
    /// Builds from a full player record, which has no ready leader card, so it is looked up through
    /// the first deck; RaidRoom is not set here and stays null.
    /// </summary>
    public FriendData(_PCInfo pcInfo)
    {
        this.isReal = true;
        this.idx = pcInfo.nIdx;
        this.loginKey = pcInfo.szLoginKey;
        this.nickName = pcInfo.szNickName;
        this.rank = pcInfo.m_Data.nLevel;
        this.statusMsg = string.Empty;
        this.lastLogin = pcInfo.m_Data.nLastRecvTime;
        this.missionIdx = pcInfo.m_Data.nFinalMissionIdx;

        // Local value that hides the field of the same name; it holds the leader's inventory
        // index, and -1 means the deck gave none.
        int leaderCardIdx = -1;
        // The leader is the first entry of "Deck0"; a missing or empty deck leaves -1.
        if (pcInfo.m_PlayerCardIdxDeckz.ContainsKey("Deck0") && pcInfo.m_PlayerCardIdxDeckz["Deck0"].Count > 0)
        {
            leaderCardIdx = pcInfo.m_PlayerCardIdxDeckz["Deck0"][0];
        }
        // Inventory keys are "nIdx" plus the index, so a Deck0 of [12, 5] looks up "nIdx12", and
        // the -1 case looks up "nIdx-1".
        string leaderCardKey = "nIdx" + leaderCardIdx.ToString();
        if (pcInfo.m_PlayerCardInven.ContainsKey(leaderCardKey))
        {
            this.leaderCardIdx = pcInfo.m_PlayerCardInven[leaderCardKey].nPlayerCardInfoIdx;
            this.leaderCardExp = pcInfo.m_PlayerCardInven[leaderCardKey].nExp;
        }
        else
        {
            // -1 and 0 mean no leader card was found.
            this.leaderCardIdx = -1;
            this.leaderCardExp = 0;
        }
        this.id = pcInfo._id;
    }
}

/// <summary>
/// Play record for one mission: its index, clear count and grade.
/// </summary>
public class PlayedMissionData
{
    public int idx;
    public int clearCount;
    public int grade;

    public PlayedMissionData(int idx, int clearCount, int grade)
    {
        this.idx = idx;
        this.clearCount = clearCount;
        this.grade = grade;
    }
}

/// <summary>
/// Raid room the player took part in and that raid's info index.
/// </summary>
public class PlayedRaidData
{
    public int roomIdx;
    public int raidInfoIdx;

    public PlayedRaidData(int roomIdx, int raidInfoIdx)
    {
        this.roomIdx = roomIdx;
        this.raidInfoIdx = raidInfoIdx;
    }
}

/// <summary>
/// Card collection entry with a buddy flag.
/// </summary>
public class CardBookData
{
    public int cardInfoIdx;
    public bool isBuddy;

    public CardBookData(int cardInfoIdx, bool isBuddy)
    {
        this.cardInfoIdx = cardInfoIdx;
        this.isBuddy = isBuddy;
    }
}

/// <summary>
/// Short raid room summary: which raid, which room and when it started.
/// </summary>
public class SimpleRaidRoomData
{
    public int RaidInfoIdx;
    public int RaidRoomIdx;
    public long StartTime;

    public SimpleRaidRoomData(_SimpleRaidRoom room)
    {
        this.RaidInfoIdx = room.nRaidInfoIdx;
        this.RaidRoomIdx = room.nRaidRoomIdx;
        this.StartTime = room.nStartTime;
    }

    /// <summary>
    /// Empty state: -1 indices and 0 start time, which IsValid reports as invalid.
    /// </summary>
    public SimpleRaidRoomData()
    {
        this.RaidInfoIdx = -1;
        this.RaidRoomIdx = -1;
        this.StartTime = 0;
    }

    /// <summary>
    /// Only a positive room index counts as valid, so both the -1 default and a room index of 0 are
    /// invalid.
    /// </summary>
    public bool IsValid()
    {
        return (this.RaidRoomIdx > 0);
    }
}

/// <summary>
/// Mailbox gift with display text already localized for the current language.
/// </summary>
public class GiftData
{
    public int giftIdx;
    public bool apply;
    public bool read;
    public int type;
    public long recvDate;
    public string title;
    public string desc;
    public string fromPCInfo;
    public int eventType;
    public int rewardType;
    public int rewardIdx;
    public int rewardAmount;
    public int eventValue;
    public bool bSave;

    /// <summary>
    /// Copies the basic flags, then picks title and desc by gift.nSourceIdx; most source types also
    /// read extra data from szSourceKey, which is split on underscores.
    /// </summary>
    public GiftData(_Gift gift)
    {
        giftIdx = gift.nIdx;
        apply = gift.bApply;
        read = gift.bRead;
        type = gift.nType;
        recvDate = gift.RecvDate;
        // Server-sent gifts carry their own title and description text.
        if (gift.nSourceIdx == (int)GiftType.Server)
        {
            title = gift.szTitle;
            desc = gift.szDesc;
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_Login)
        {
            // Needs at least three underscore parts; otherwise day and count stay 0, and
            // int.TryParse also sets 0 for text it can't parse.
            string[] split = gift.szSourceKey.Split('_');
            int day = 0;
            int count = 0;
            if (split.Length >= 3)
            {
                int.TryParse(split[1], out day);
                int.TryParse(split[2], out count);
            }

            title = string.Format(LanguageData.UIString(LanguageKey.Gift_LoginEvent_Title));
            desc = string.Format(LanguageData.UIString(LanguageKey.Gift_LoginEvent_Desc));
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_KeepAlive)
        {
            // The second part of the key is a number of minutes, left as 0 if it is missing or
            // can't be parsed.
            string[] split = gift.szSourceKey.Split('_');
            int count = 0;
            if (split.Length >= 2)
            {
                int.TryParse(split[1], out count);
            }

            // For 135 minutes this gives 2 hours and 15 minutes, joined by a space; 60 gives the
            // hour text alone, and 0 gives an empty string.
            int hour = count / 60;
            int min = count % 60;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (hour > 0)
            {
                sb.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Hour), hour));
            }
            if (min > 0)
            {
                if (hour > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Minute), min));
            }
            string countString = sb.ToString();

            title = string.Format(LanguageData.UIString(LanguageKey.Gift_KeepAlive_Title), countString);
            desc = string.Format(LanguageData.UIString(LanguageKey.Gift_KeepAlive_Desc), countString);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_RaidSpecialTeam ||
                 gift.nSourceIdx == (int)GiftType.Event_RaidSpecialHelper ||
                 gift.nSourceIdx == (int)GiftType.Event_RaidSpecialRanking ||
                 gift.nSourceIdx == (int)GiftType.Event_RaidSpecialTopRanking)
        {
            // Resource keys come from the enum member's name, for example
            // "Gift_Event_RaidSpecialTeam_Title", so these four types need matching keys in the
            // string table.
            string titleString = string.Format("Gift_{0}_Title", (GiftType)gift.nSourceIdx);
            string descString = string.Format("Gift_{0}_Desc", (GiftType)gift.nSourceIdx);
            string raidName = string.Empty;

            string[] split = gift.szSourceKey.Split('_');
            // Stays -1 only when the key has fewer than two parts; a second part that can't be
            // parsed makes int.TryParse set 0.
            int raidIdx = -1;
            if (split.Length >= 2)
            {
                int.TryParse(split[1], out raidIdx);
            }
            raidName = LanguageData.raidName(raidIdx);

            title = string.Format(LanguageData.UIString(titleString), raidName);
            desc = string.Format(LanguageData.UIString(descString), raidName);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_ExploreRankingFirstReward)
        {
            string[] split = gift.szSourceKey.Split('_');
            // As with raidIdx, an unparsable second part yields 0, which passes the check below
            // and is looked up as an explore name.
            int eventInfoIdx = -1;
            if (split.Length >= 2)
            {
                int.TryParse(split[1], out eventInfoIdx);
            }
            string exploreName = string.Empty;
            if (eventInfoIdx >= 0)
            {
                // The explore name key is built by placing the index into the Explore_Name_x
                // format.
                exploreName = LanguageData.UIString(string.Format(LanguageKey.Explore_Name_x, eventInfoIdx));
            }
            title = string.Format(LanguageData.UIString(LanguageKey.Gift_Explore_Title), exploreName);
            desc = string.Format(LanguageData.UIString(LanguageKey.Gift_Explore_Desc), exploreName);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_PVPRanking)
        {
            string[] split = gift.szSourceKey.Split('_');
            int missionIdx = -1;
            if (split.Length >= 2)
            {
                int.TryParse(split[1], out missionIdx);
            }
            string missionName = string.Empty;
            if (missionIdx >= 0)
            {
                MissionInfozData missionInfo = GameData.missions.GetMission(missionIdx);
                if (missionInfo != null)
                {
                    missionName = LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y, missionInfo.nStageNum, missionInfo.nMissionNum));
                }
            }
            // The title is the PVP title label and the reward label joined by one space.
            title = string.Format(LanguageData.UIString(LanguageKey.PVP_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Reward_Label));
            desc = string.Format(LanguageData.UIString(LanguageKey.Gift_PVP));
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_PVPMinimumRankReward)
        {
            string[] split = gift.szSourceKey.Split('_');
            int missionIdx = -1;
            if (split.Length >= 2)
            {
                int.TryParse(split[1], out missionIdx);
            }
            string missionName = string.Empty;
            if (missionIdx >= 0)
            {
                MissionInfozData missionInfo = GameData.missions.GetMission(missionIdx);
                if (missionInfo != null)
                {
                    missionName = LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y, missionInfo.nStageNum, missionInfo.nMissionNum));
                }
            }
            // Uses the same title and description as the PVP ranking gift above.
            title = string.Format(LanguageData.UIString(LanguageKey.PVP_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Reward_Label));
            desc = string.Format(LanguageData.UIString(LanguageKey.Gift_PVP));
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_VIPBonusCash)
        {
            title = LanguageData.UIString(LanguageKey.Gift_VIPBonusCash_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_VIPBonusCash_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_TimeEvent)
        {
            title = LanguageData.UIString(LanguageKey.Gift_TimeEvent_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_TimeEvent_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_FixedMonthlyPay)
        {
            title = LanguageData.UIString(LanguageKey.Gift_FixedMonthlyPay_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_FixedMonthlyPay_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_Coupon)
        {
            title = LanguageData.UIString(LanguageKey.Gift_Coupon_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_Coupon_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_Package)
        {
            title = LanguageData.UIString(LanguageKey.Gift_Package_Common_Title_7);
            desc = LanguageData.UIString(LanguageKey.Gift_Package_Common_Desc_1);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_OrderOfArrival)
        {
            title = LanguageData.UIString(LanguageKey.Gift_OrderOfArrival_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_OrderOfArrival_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_BugFix)
        {
            title = LanguageData.UIString(LanguageKey.Gift_BugFix_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_BugFix_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_GameInstall)
        {
            title = LanguageData.UIString(LanguageKey.Gift_GameInstall_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_GameInstall_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Operation_Center)
        {
            title = LanguageData.UIString(LanguageKey.Command_Center_Supplies);
            desc = LanguageData.UIString(LanguageKey.Command_Center_Supplies_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Retire)
        {
            // Retire gifts show the same GM title and description as GM gifts.
            title = LanguageData.UIString(LanguageKey.Gift_GM_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_GM_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.GM)
        {
            title = LanguageData.UIString(LanguageKey.Gift_GM_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_GM_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_HiddenQuestReward)
        {
            title = LanguageData.UIString(LanguageKey.Gift_HiddenQuestReward_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_HiddenQuestReward_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_ChallengeAddedReward)
        {
            title = LanguageData.UIString(LanguageKey.Gift_ChallengeAddedReward_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_ChallengeAddedReward_Desc);
        }
        else if (gift.nSourceIdx == (int)GiftType.Event_TopRankingReward)
        {
            title = LanguageData.UIString(LanguageKey.Gift_RaidTeamReward_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_RaidTeamReward_Desc);
        }
        else
        {
            // Unknown source types still produce a usable gift with generic text; the unknown
            // value is logged as an error.
            title = LanguageData.UIString(LanguageKey.Gift_Common_Title);
            desc = LanguageData.UIString(LanguageKey.Gift_Common_Desc);
            DebugEx.LogError("unknown gift source : " + gift.nSourceIdx);
        }
        fromPCInfo = gift.szFromPCInfo;
        // Holds the same value as type, since both are copied from nType.
        rewardType = gift.nType;
        rewardIdx = gift.nRewardItemInfoIdx;
        rewardAmount = gift.nRewardItemAmount;
        eventValue = gift.nEventValue;
        bSave = gift.bSave;
    }
}

/// <summary>
/// Owned item entry: amount, start and end dates, and upgrade level.
/// </summary>
public class UserItemData
{
    public int Idx;
    public int ItemInfoIdx;
    public int Amount;
    public long StartDate;
    public long EndDate;
    public int Upgrade;

    public UserItemData(_UserItemInfo itemInfo)
    {
        Idx = itemInfo.nIdx;
        ItemInfoIdx = itemInfo.nItemInfoIdx;
        Amount = itemInfo.nAmount;
        StartDate = itemInfo.StartDate;
        EndDate = itemInfo.EndDate;
        Upgrade = itemInfo.Upgrade;
    }
}

/// <summary>
/// 챌린지에서 이어서 하기 카드 애들
/// </summary>
public class ChallengeCardData
{
    public int CardInfoIdx;
    public int Idx;
    public int HP;
    public int SP;

    /// <summary>
    /// Every field is copied directly from the _ChallengeCard source.
    /// </summary>
    public ChallengeCardData(_ChallengeCard card)
    {
        CardInfoIdx = card.nPlayerCardInfoIdx;
        Idx = card.nIdx;
        HP = card.nHP;
        SP = card.nSP;
    }
}

/// <summary>
/// 탐색 정보
/// </summary>
public class ExploreData
{
    public int missionIdx;
    public long startTime;
    public long exploreTime;
    public int cardInvenIdx;

    /// <summary>
    /// missionIdx comes from the source's nIdx, and exploreTime comes from nTime.
    /// </summary>
    public ExploreData(_ExploreMission explore)
    {
        missionIdx = explore.nIdx;
        startTime = explore.nStartTime;
        exploreTime = explore.nTime;
        cardInvenIdx = explore.nUseCardInvenIdx;
    }
}

/// <summary>
/// Opponent or record entry for a PVP mission; state is passed in by the caller rather than read
/// from the mission.
/// </summary>
public class PVPMissionData
{
    public int state;

    public int idx;
    public string nickName = string.Empty;
    public int score;
    public int PVPType;
    public long startTime;
    public long time;
    public int buddyScore;
    public int resultType;
    /// <summary>
    /// The field initializer runs before the constructor, which then replaces this card with the
    /// mission's own leader card.
    /// </summary>
    public _PlayerCard LeaderCard = new _PlayerCard();
    public string id = string.Empty;

    public PVPMissionData(_PVPMission pvpMission, int state)
    {
        this.state = state;
        this.idx = pvpMission.nIdx;
        this.nickName = pvpMission.szNickName;
        this.LeaderCard = pvpMission.m_LeaderCard;
        this.id = pvpMission._id;
        this.score = pvpMission.nScore;
        this.PVPType = pvpMission.nPVPType;
        this.startTime = pvpMission.nStartTime;
        this.time = pvpMission.nTime;
        this.buddyScore = pvpMission.nBuddyScore;
        this.resultType = pvpMission.nResultType;
    }
}

/// <summary>
/// Purchased in-app product record with its item type, active period and nReceiveUpdateDate value.
/// </summary>
public class BuyIAPInfoData
{
    public int IAPInfozIdx;
    public int ItemType;
    public long StartTime;
    public long EndTime;
    public int ReceiveUpdateDate;

    public BuyIAPInfoData(_BuyIAPInfo info)
    {
        IAPInfozIdx = info.nIAPInfozIdx;
        ItemType = info.nItemType;
        StartTime = info.nStartTime;
        EndTime = info.nEndTime;
        ReceiveUpdateDate = info.nReceiveUpdateDate;
    }
}

public class CardPieceData
{
    /// <summary>
    /// Both constructors shown overwrite the -1 default.
    /// </summary>
    public int PlayerCardInfoIdx = -1;
    public int Amount;

    public CardPieceData(_CardPiece cardPiece)
    {
        PlayerCardInfoIdx = cardPiece.nPlayerCardInfoIdx;
        Amount = cardPiece.nAmount;
    }
}

public class UseItemData
{
    public int Idx = -1;
    public int Period;
    public long StartDate;
    public long EndDate;

    /// <summary>
    /// Built from loose values; Period is fixed at 0 here, while the other constructor takes it
    /// from the source.
    /// </summary>
    public UseItemData(int aIdx, long aStartDate, long aEndDate)
    {
        Idx = aIdx;
        Period = 0;
        StartDate = aStartDate;
        EndDate = aEndDate;
    }

    public UseItemData(_UseItem useItem)
    {
        Idx = useItem.nIdx;
        Period = useItem.nPeriod;
        StartDate = useItem.nStartDate;
        EndDate = useItem.nEndDate;
    }
}

/// <summary>
/// Operation base state: level, base time, current reward number and a list of rewards that starts
/// empty.
/// </summary>
public class _UserOperationBaseInfo
{
    public int Level;
    public long OperationBaseTime;
    public int NowRewardNum;

    public List<_Rewardz> Rewardz = new List<_Rewardz>();
    /// <summary>
    /// One reward entry: type, item info index and event value, set only through its constructor.
    /// </summary>
    public class _Rewardz
    {
        public int RewardType;
        public int RewardItemInfoIdx;
        public int EventValue;

        public _Rewardz(int type, int itemInfoIdx, int eventValue)
        {
            RewardType = type;
            RewardItemInfoIdx = itemInfoIdx;
            EventValue = eventValue;
        }
    }
}
