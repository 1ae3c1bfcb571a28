/// <summary>
/// 윙맨 강화 비용 게임데이터
/// </summary>
public class UpgradeWingmanCostGameData
{
    UpgradeWingManCostInfoz infoz;
    
    public UpgradeWingmanCostGameData(UpgradeWingManCostInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// 최대 레벨
    /// </summary>
    public int MaxLevel(int star)
    {
        // Maximum level grows 40 per star, from 80 at one star to 240 at five; star 2, for
        // example, gives 120.
        if(star == 1)
        {
            return 80;
        }
        else if(star == 2)
        {
            return 120;
        }
        else if(star == 3)
        {
            return 160;
        }
        else if(star == 4)
        {
            return 200;
        }
        else if(star == 5)
        {
            return 240;
        }

        // Any other star is logged and returns 0, which callers must read as an invalid star.
        DebugEx.LogError("star num error");

        return 0;
    }
    
    /// <summary>
    /// 1~5성 별에서 타겟 레벨까지 강화 비용을 반환함
    /// </summary>
    public int GetCostCash(int star , int targetLevel)
    {
        // Stars below 1 or above GlobalVariables.MaxStar return 0 before any row is read.
        if (star<1 || star> GlobalVariables.MaxStar)
        {
            return 0;
        }
        
        // Only the first row whose nLevel equals targetLevel is consulted; for example, star 5
        // with targetLevel 100 returns that row's nStarCash5.
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nLevel == targetLevel)
            {
                // A star admitted by the guard but greater than 5 matches no case, so scanning
                // continues and may end at 0.
                switch (star)
                {
                    case 1:
                        return infoz.dataArray[i].nStarCash1;
                    case 2:
                        return infoz.dataArray[i].nStarCash2;
                    case 3:
                        return infoz.dataArray[i].nStarCash3;
                    case 4:
                        return infoz.dataArray[i].nStarCash4;
                    case 5:
                        return infoz.dataArray[i].nStarCash5;
                }
            }
        }
        // Also the result when no row carries targetLevel, so 0 cannot be told apart from a zero
        // cost.
        return 0;
    }
    
    /// <summary>
    /// 1~5성 별에서 타겟 레벨까지 강화 비용을 반환함
    /// </summary>
    public int GetCostGhem(int star , int targetLevel)
    {
        if (star<1 || star> GlobalVariables.MaxStar)
        {
            return 0;
        }
        
        // Same search as GetCostCash, returning the star's nStarGhem column; for example, star 2
        // reads nStarGhem2.
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nLevel == targetLevel)
            {
                switch (star)
                {
                    case 1:
                        return infoz.dataArray[i].nStarGhem1;
                    case 2:
                        return infoz.dataArray[i].nStarGhem2;
                    case 3:
                        return infoz.dataArray[i].nStarGhem3;
                    case 4:
                        return infoz.dataArray[i].nStarGhem4;
                    case 5:
                        return infoz.dataArray[i].nStarGhem5;
                }
            }
        }
        return 0;
    }
}
