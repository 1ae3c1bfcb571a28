/*
 * Wraps a KeepAliveRewardInfoz table and returns all of its rows as a new list on each call, in
 * table order and without filtering.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeepAliveRewardGameData
{
    private KeepAliveRewardInfoz infoz;

    public KeepAliveRewardGameData(KeepAliveRewardInfoz infoz)
    {
        this.infoz = infoz;
    }

    public List<KeepAliveRewardInfozData> GetKeepAliveReward()
    {
        List<KeepAliveRewardInfozData> list = new List<KeepAliveRewardInfozData>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            list.Add(this.infoz.dataArray[i]);
        }
        return list;
    }
}
