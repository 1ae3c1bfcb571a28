using UnityEngine;

/// <summary>
/// Advertisement rewards are looked up by array position.
/// </summary>
public class AdRewardGameData
{
    private AdRewardInfoz infoz;

    public AdRewardGameData(AdRewardInfoz infoz)
    {
        this.infoz = infoz;
    }

    public AdRewardInfozData GetAdReward(int idx)
    {
        // Out-of-range positions give null rather than throwing.
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
