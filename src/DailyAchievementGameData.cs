using UnityEngine;

/// <summary>
/// Daily achievements are looked up by array position, the index the server schedule names.
/// </summary>
public class DailyAchievementGameData
{
    private DailyAchievementInfoz infoz;

    public DailyAchievementGameData(DailyAchievementInfoz infoz)
    {
        this.infoz = infoz;
    }

    public DailyAchievementInfozData GetDailyAcheievement(int idx)
    {
        // Out-of-range positions give null rather than throwing.
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
