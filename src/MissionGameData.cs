/*
 * Wraps the mission table's row array and answers queries about it by linear scans. It offers
 * single-row lookups by mission type, stage number and mission number, per-stage lists sorted by
 * mission number, last-mission checks, row counts and the highest story stage. Single-row lookups
 * return the first matching row in array order, or null when none match. Every per-stage list
 * method fills and returns one list owned by the instance, so each call overwrites what an earlier
 * call returned. The last-mission checks call those list methods, so they overwrite it as well.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionGameData
{
    private MissionInfoz infoz;

    /// <summary>
    /// Highest story stage number; only the constructor sets it, so it is computed once and not
    /// recalculated afterwards.
    /// </summary>
    public int StageMax { get; private set; }
    public int Size { get { return infoz.dataArray.Length; } }

    public MissionGameData(MissionInfoz infoz)
    {
        this.infoz = infoz;
        // Starting at 1 means a table with no story rows, or with story rows only in stage 1 or
        // lower, still reports 1; story rows in stages 1, 3 and 2 give 3.
        StageMax = 1;
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Rows of other mission types never raise the maximum, even when their stage numbers
            // are higher.
            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_STORY && StageMax < infoz.dataArray[i].nStageNum)
            {
                StageMax = infoz.dataArray[i].nStageNum;
            }
        }
    }

    /// <summary>
    /// Story rows only; the first row matching both the stage number and the mission number is
    /// returned.
    /// </summary>
    public MissionInfozData GetMission(int stageIdx, int missionIdx)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_STORY
                && infoz.dataArray[i].nStageNum == stageIdx
                && infoz.dataArray[i].nMissionNum == missionIdx)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Rows of either special or arbeit type qualify, so when the two types share stage and mission
    /// numbers, whichever comes first in the array is returned.
    /// </summary>
    public MissionInfozData GetSpecialMission(int stageIdx, int missionIdx)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_SPECIAL
                || infoz.dataArray[i].nMissionType == (int)MissionType.MT_ARBEIT)
            {
                if (infoz.dataArray[i].nStageNum == stageIdx
                    && infoz.dataArray[i].nMissionNum == missionIdx)
                {
                    return infoz.dataArray[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first arbeit row with the given stage and mission numbers, or null.
    /// </summary>
    public MissionInfozData GetArbeitMission(int stageIdx, int missionIdx)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_ARBEIT
                || infoz.dataArray[i].nMissionType == (int)MissionType.MT_ARBEIT)
            {
                if (infoz.dataArray[i].nStageNum == stageIdx
                    && infoz.dataArray[i].nMissionNum == missionIdx)
                {
                    return infoz.dataArray[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same scan as the story lookup, restricted to hard rows.
    /// </summary>
    public MissionInfozData GetHardMission(int stageIdx, int missionIdx)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_HARD
                && infoz.dataArray[i].nStageNum == stageIdx
                && infoz.dataArray[i].nMissionNum == missionIdx)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same scan as the story lookup, restricted to challenge rows.
    /// </summary>
    public MissionInfozData GetChallengeMission(int stageIdx, int missionIdx)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_CHALLENGE
                && infoz.dataArray[i].nStageNum == stageIdx
                && infoz.dataArray[i].nMissionNum == missionIdx)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }

    /// <summary>
    /// This overload looks up by array position, not by mission number; a negative or too-large
    /// position gives null instead of throwing.
    /// </summary>
    public MissionInfozData GetMission(int nIdx)
    {
        if (0 <= nIdx && nIdx < infoz.dataArray.Length)
        {
            return infoz.dataArray[nIdx];
        }

        return null;
    }

    /// <summary>
    /// Scratch list shared by every Get...Stage method, each of which clears it, refills it and
    /// returns this same instance; a caller that keeps a result must copy it before running another
    /// stage query.
    /// </summary>
    private List<MissionInfozData> listMissionInfozData = new List<MissionInfozData>();

    public List<MissionInfozData> GetChallengeStage(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // The stage-list scans skip null array entries, while the constructor, single-row
            // lookups and GetNumMissionCount read entries without this check.
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_CHALLENGE
                && infoz.dataArray[i].nStageNum == stageIdx)
            {
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        // Orders the stage's rows by ascending mission number, so rows stored as 3, 1, 2 come back
        // as 1, 2, 3 whatever their array order.
        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    public List<MissionInfozData> GetTutorialStage(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_TUTORIAL
                && infoz.dataArray[i].nStageNum == stageIdx)
            {
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    public List<MissionInfozData> GetStoryStage(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_STORY
                && infoz.dataArray[i].nStageNum == stageIdx)
            {
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    /// <summary>
    /// Same as GetStoryStage, but keeps only rows whose nHidden is 0.
    /// </summary>
    public List<MissionInfozData> GetStoryStageWithoutHidden(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_STORY && infoz.dataArray[i].nStageNum == stageIdx
             && infoz.dataArray[i].nHidden == 0)
			{
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    /// <summary>
    /// Special rows only; unlike GetSpecialMission, this list leaves out arbeit rows.
    /// </summary>
    public List<MissionInfozData> GetSpecialStage(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_SPECIAL
                && infoz.dataArray[i].nStageNum == stageIdx)
            {
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    public List<MissionInfozData> GetHardStage(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_HARD
                && infoz.dataArray[i].nStageNum == stageIdx)
            {
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    public List<MissionInfozData> GetArbeitStage(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_ARBEIT && infoz.dataArray[i].nStageNum == stageIdx)
            {
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    public List<MissionInfozData> GetPVPStage(int stageIdx)
    {
        listMissionInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nMissionType == (int)MissionType.MT_PVP
                && infoz.dataArray[i].nStageNum == stageIdx)
            {
                listMissionInfozData.Add(infoz.dataArray[i]);
            }
        }

        listMissionInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listMissionInfozData;
    }

    /// <summary>
    /// True when no story mission in the stage has a higher mission number than missionIdx. This
    /// also holds for an empty stage or a number that is not in the stage. With missions 1, 2 and
    /// 3, missionIdx 3 gives true and 2 gives false.
    /// </summary>
    public bool IsLastMissionInStage(int stageIdx, int missionIdx)
    {
        // The local variable shadows the field but holds the same shared list, which GetStoryStage
        // has just refilled.
        List<MissionInfozData> listMissionInfozData = GetStoryStage(stageIdx);
        for (int i = 0; i < listMissionInfozData.Count; ++i)
        {
            if (listMissionInfozData[i].nMissionNum > missionIdx)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Hidden missions are ignored: with missions 1, 2 and 3 where 3 is hidden, missionIdx 2
    /// already counts as the last.
    /// </summary>
    public bool IsLastMissionInStageWithoutHidden(int stageIdx, int missionIdx)
    {
        List<MissionInfozData> listMissionInfozData = GetStoryStageWithoutHidden(stageIdx);
        for (int i = 0; i < listMissionInfozData.Count; ++i)
        {
            if (listMissionInfozData[i].nMissionNum > missionIdx)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Counts matching rows directly without touching the shared list, comparing the enum's integer
    /// value with nMissionType.
    /// </summary>
    public int GetNumMissionCount(MissionType type, int stageId)
    {
        int result = 0;
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nMissionType == (int)type
                && infoz.dataArray[i].nStageNum == stageId)
            {
                result++;
            }
        }
        return result;
    }
}
