/*
 * Groups reward box rows by box index once, at construction, so Box can return all rows of one box
 * without scanning the table.
 */
using UnityEngine;

public class RewardBoxGameData
{

    System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RewardBoxInfozData>> boxes;

    public RewardBoxGameData(RewardBoxInfoz infoz)
    {
        boxes = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RewardBoxInfozData>>();

        for(int i = 0; i < infoz.dataArray.Length; i++)
		{
            RewardBoxInfozData aRewardBoxInfozData = infoz.dataArray[i];

            // Rows keep their array order within each box.
            if (boxes.ContainsKey(aRewardBoxInfozData.nRewardBoxIdx))
            {
                boxes[aRewardBoxInfozData.nRewardBoxIdx].Add(aRewardBoxInfozData);
            }
            else
            {
                boxes[aRewardBoxInfozData.nRewardBoxIdx] = new System.Collections.Generic.List<RewardBoxInfozData>();
                boxes[aRewardBoxInfozData.nRewardBoxIdx].Add(aRewardBoxInfozData);
            }
        }
    }

    /// <summary>
    /// Returns the stored list itself rather than a copy, or null for an unknown box index.
    /// </summary>
    public System.Collections.Generic.List<RewardBoxInfozData> Box(int idx)
    {
        if (boxes.ContainsKey(idx))
        {
            return boxes[idx];
        }

        return null;
    }
}
