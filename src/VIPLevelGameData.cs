/// <summary>
/// VIP 레벨 게임데이터
/// </summary>
public class VIPLevelGameData
{
    private VIPLevelInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">VIP 레벨 인포즈</param>
    public VIPLevelGameData(VIPLevelInfoz infoz)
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
    /// VIP의 최종 레벨을 조회함
    /// </summary>
    public int MaxLevel {
        get {
            // Assumes the last row holds the highest level. An empty table throws.
            return infoz.dataArray[infoz.dataArray.Length - 1].nVIPLevel;
        }
    }

    /// <summary>
    /// VIP 레벨을 조회함
    /// </summary>
    public VIPLevelInfozData GetVIPLevel(int idx)
    {
        if (idx < 0 || idx >= infoz.dataArray.Length) {
            return null;
        }

        return infoz.dataArray[idx];
    }

    /// <summary>
    /// 해당 레벨달성에 필요한 VIP 포인트를 반환함
    /// </summary>
    public int GetVIPPointForLevel(int level)
    {
        // Row level-1 holds the accumulated points up to the previous level, and one more point
        // reaches this level. For example, nAccVIPPoint=99 gives 100.
        if (level > 0 && level <= MaxLevel)
        {
            return infoz.dataArray[level - 1].nAccVIPPoint + 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 해당 Level 에서 레벨업 필요 Ghem 양을 반환한다.
    /// </summary>
    public int GetUpgradeGhem(int level)
    {
        // Here level is used as the row position, unlike GetVIPPointForLevel, which reads row
        // level-1. A missing row gives 0.
        var info = GetVIPLevel(level);
        if (info != null)
        {
            return info.nUpgradeGhem;
        }
        return 0;
    }

    /// <summary>
    /// 해당 VIP Level 에서 최대 스테미너를 가져온다.
    /// </summary>
    public int GetMaxStamina(int level)
    {
        var info = GetVIPLevel(level);
        if (info != null)
        {
            return info.nMaxSTP;
        }
        return 0;
    }

    /// <summary>
    /// 해당 VIP Level 에서 Date Cool Time 백분율 값을 가져온다.
    /// </summary>
    public int GetGirlDateCoolTimeRate(int level)
    {
        var info = GetVIPLevel(level);
        if (info != null)
        {
            return info.nGirlCooltimeRate;
        }
        return 0;
    }

    /// <summary>
    /// 해당 VIP Level 에서 최대 친구 포인트를 가져온다.
    /// </summary>
    public int GetMaxFP(int level)
    {
        var info = GetVIPLevel(level);
        if (info != null)
        {
            return info.nMaxFP;
        }
        return 0;
    }

    /// <summary>
    /// 해당 VIP Level 에서 Cash Gift 가능 횟수를 가져온다.
    /// </summary>
    public int GetGirlCashGiftCnt(int level)
    {
        var info = GetVIPLevel(level);
        if (info != null)
        {
            return info.nGirlCashGiftCnt;
        }
        return 0;
    }

    /// <summary>
    /// 해당 VIP Level 에서 최대 소지 카드 수를 가져온다.
    /// </summary>
    public int GetMaxHaveCard(int level)
    {
        var info = GetVIPLevel(level);
        if (info != null)
        {
            return info.nMaxHaveCard;
        }
        return 0;
    }
}
