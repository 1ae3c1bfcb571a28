/*
 * Holds raid rows and offers bounds-checked lookup by array position plus a per-stage list.
 * GetStage collects every row with the given stage number, whatever its other fields, and sorts it
 * by mission number into one public list that each call clears and reuses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RaidGameData
{
    private RaidInfoz infoz;

    public int Size { get { return infoz.dataArray.Length; } }

    public RaidGameData(RaidInfoz infoz)
    {
        this.infoz = infoz;
    }

    public RaidInfozData GetRaid(int idx)
    {
        if (idx < 0 || idx >= Size)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }

    public List<RaidInfozData> listRaidInfozData = new List<RaidInfozData>();

    public List<RaidInfozData> GetStage(int stageIdx)
    {
        listRaidInfozData.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Null entries are skipped here, unlike in GetRaid.
            if (infoz.dataArray[i] == null)
                continue;

            if (infoz.dataArray[i].nStageNum == stageIdx)
            {
                listRaidInfozData.Add(infoz.dataArray[i]);
            }
        }

        listRaidInfozData.Sort((a, b) => (a.nMissionNum - b.nMissionNum));

        return listRaidInfozData;
    }
}
