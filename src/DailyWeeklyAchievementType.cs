/// <summary>
/// Kind of a daily or weekly achievement (nType). The names are read back: AchievementHelper
/// reads the _UserData counter "Daily_nTotal_" / "Weekly_nTotal_" + name, and AchievementItem
/// the text "PeriodicAchievement_{name}_Title", so they stay as the counters are named.
/// </summary>
public enum DailyWeeklyAchievementType
{
    NormalMissionClear = 0,
    SpecialMissionClear,
    CreateRoomRaidMission,
    RaidMissionClear,
    ChallengeMissionClear,
    AddStar,
    KillEnemyPlane,
    BuddyHelp,
    SendFP,
    Upgrade,
    Evolution,
    KeepAliveReward,
    FPGacha,
    PremiumGacha,
    GirlDate,
    GirlPresent,
    ExploreClear,
    PVPClear,
    KillBoss,
    AllCard,
    Ghem,
    DailyAchievementAllClear,
    WeeklyAchievementAllClaer,
    Card_Sell,
}
