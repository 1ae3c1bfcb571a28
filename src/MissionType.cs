/// <summary>
/// Kind of mission being played. The value is the nMissionType column of the mission, stage and
/// mission value tables (callers compare (int)MissionType with it), so each client name shares
/// the number of its MT_ table name: 0 is a normal story stage and 1 a raid (UserData), 3 the
/// challenge ranking (NetworkManager.Rank), 7 the side job whose tries are counted and 4 and 8 the
/// missions whose entry the server checks (QuestDetailItem).
/// </summary>
public enum MissionType
{
    MT_STORY = 0,
    MT_RAID = 1,
    MT_PVP = 2,
    MT_CHALLENGE = 3,
    MT_SPECIAL = 4,
    MT_RVR = 5,
    MT_TUTORIAL = 6,
    MT_ARBEIT = 7,
    MT_HARD = 8,

    // Client names; the story mission goes by several of them.
    Story = MT_STORY,
    Normal = MT_STORY,
    Main = MT_STORY,
    MainMission = MT_STORY,
    BasicMission = MT_STORY,
    SingleMission = MT_STORY,
    Raid = MT_RAID,
    PVP = MT_PVP,
    Challenge = MT_CHALLENGE,
    SpecialMission = MT_SPECIAL,
    RVR = MT_RVR,
    Tutorial = MT_TUTORIAL,
    Arbeit = MT_ARBEIT,
    HardMission = MT_HARD,
}
