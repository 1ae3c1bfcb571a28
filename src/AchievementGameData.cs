using UnityEngine;

/// <summary>
/// Achievements are looked up by array position, the index the server and the string tables use.
/// </summary>
public class AchievementGameData
{
    private AchievementInfoz infoz;

    public int Size { get { return infoz.dataArray.Length; } }

    public AchievementGameData(AchievementInfoz infoz)
    {
        this.infoz = infoz;
    }

    public AchievementInfozData GetAcheievement(int idx)
    {
        // Out-of-range positions give null rather than throwing.
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
