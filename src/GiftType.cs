/// <summary>
/// Source of a gift (_Gift.nSourceIdx). Raid event gifts build their text keys from the member
/// name ("Gift_{name}_Title"), so the names stay as they are.
/// </summary>
public enum GiftType
{
    Server = 0,
    GM,
    Operation_Center,
    Retire,
    Event_Login,
    Event_KeepAlive,
    Event_RaidSpecialTeam,
    Event_RaidSpecialHelper,
    Event_RaidSpecialRanking,
    Event_RaidSpecialTopRanking,
    Event_ExploreRankingFirstReward,
    Event_PVPRanking,
    Event_PVPMinimumRankReward,
    Event_VIPBonusCash,
    Event_TimeEvent,
    Event_FixedMonthlyPay,
    Event_Coupon,
    Event_Package,
    Event_OrderOfArrival,
    Event_BugFix,
    Event_GameInstall,
    Event_HiddenQuestReward,
    Event_ChallengeAddedReward,
    Event_TopRankingReward,
}
