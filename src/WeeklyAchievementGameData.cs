/// <summary>
/// 주간 달성도 게임데이터
/// </summary>
public class WeeklyAchievementGameData
{
    private WeeklyAchievementInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">주간 달성도 인포즈</param>
    public WeeklyAchievementGameData(WeeklyAchievementInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// 배열 크기를 조회함
    /// </summary>
    public int Size {
        get {
            return infoz.dataArray.Length;
        }
    }

    /// <summary>
    /// 주간 달성도 데이터를 조회함
    /// </summary>
    public WeeklyAchievementInfozData GetWeeklyAcheievement(int idx)
    {
        // Returns null outside 0 to Size-1.
        if ((idx >= 0) && (idx < this.Size)) {
            return infoz.dataArray[idx];
        }
        else {
            return null;
        }
    }
}
