/*
 * Finds the value row for one mission formation in the mission value table. Each lookup is a
 * linear scan that returns the first row matching mission type, stage number, mission number and
 * formation number, or null when none match. GetMissionValue takes the type as a parameter, and
 * the other methods fix the type themselves. The special lookup also accepts arbeit rows, and the
 * raid lookup first turns a raid index into stage and mission numbers.
 */
using UnityEngine;

public class MissionValueGameData
{
    private MissionValueInfoz infoz;

    public MissionValueGameData(MissionValueInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// The type is compared by its integer value, so GetMissionValue(MissionType.MT_STORY, s, m, f)
    /// returns the same row as GetMissionValueStory(s, m, f).
    /// </summary>
    public MissionValueInfozData GetMissionValue(MissionType missionType, int stageNum, int missionNum, int formationNum)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            if (data.nMissionType == (int)missionType && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
            {
                return data;
            }
        }

        return null;
    }

    public MissionValueInfozData GetMissionValueStory(int stageNum, int missionNum, int formationNum)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            if (data.nMissionType == (int)MissionType.MT_STORY && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
            {
                return data;
            }
        }
        return null;
    }

    public MissionValueInfozData GetMissionValueSpecial(int stageNum, int missionNum, int formationNum)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            // Special and arbeit rows both qualify, so when they share stage, mission and
            // formation numbers, the one earlier in the array wins.
            if (data.nMissionType == (int)MissionType.MT_SPECIAL || data.nMissionType == (int)MissionType.MT_ARBEIT)
            {
                if (data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
                {
                    return data;
                }
            }
        }
        return null;
    }

    public MissionValueInfozData GetMissionValueRaid(int raidIdx, int formationNum)
    {
        // The raid row supplies the stage and mission numbers to match; its fields are read
        // without a null check, so raidIdx has to resolve to a row.
        RaidInfozData raid = GameData.raids.GetRaid(raidIdx);
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            // Only the raid's stage and mission numbers and the formation number are matched
            // against MT_RAID rows, not the raid index itself.
            if (data.nMissionType == (int)MissionType.MT_RAID && data.nStageNum == raid.nStageNum && data.nMissionNum == raid.nMissionNum && data.nFormationNum == formationNum)
            {
                return data;
            }
        }
        return null;
    }

    public MissionValueInfozData GetMissionValuePVP(int stageNum, int missionNum, int formationNum)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            if (data.nMissionType == (int)MissionType.MT_PVP && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
            {
                return data;
            }
        }
        return null;
    }

    public MissionValueInfozData GetMissionValueRVR(int stageNum, int missionNum, int formationNum)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            if (data.nMissionType == (int)MissionType.MT_RVR && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
            {
                return data;
            }
        }
        return null;
    }

    public MissionValueInfozData GetMissionValueChallenge(int stageNum, int missionNum, int formationNum)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            if (data.nMissionType == (int)MissionType.MT_CHALLENGE && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
            {
                return data;
            }
        }
        return null;
    }

    public MissionValueInfozData GetMissionValueTutorial(int stageNum, int missionNum, int formationNum)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            MissionValueInfozData data = infoz.dataArray[i];
            if (data.nMissionType == (int)MissionType.MT_TUTORIAL && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
            {
                return data;
            }
        }
        return null;
    }
}
