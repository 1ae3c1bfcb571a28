/*
 * Returns reward table rows by array position, giving null for any index below 0 or at or past
 * Size.
 */
using UnityEngine;

public class RewardGameData
{
    private RewardInfoz infoz;
    
    public int Size { get { return infoz.dataArray.Length; } }

    public RewardGameData(RewardInfoz infoz)
    {
        this.infoz = infoz;
    }

    public RewardInfozData GetReward(int idx)
    {
        if (idx < 0 || idx >= Size)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
