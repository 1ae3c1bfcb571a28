/// <summary>
/// 스테이지 게임 데이터
/// </summary>
public class StageGameData
{
    /// <summary>
    /// Stored only. This class exposes no lookups.
    /// </summary>
    private StageInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="aInfoz">스테이지 인포즈</param>
    public StageGameData(StageInfoz aInfoz)
    {
        infoz = aInfoz;
    }
}
