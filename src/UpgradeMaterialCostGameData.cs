/// <summary>
/// 본체/윙맨 강화 재료 비용 게임데이터
/// </summary>
public class UpgradeMaterialCostGameData
{
    UpgradeMaterialCostInfoz infoz;
    
    public UpgradeMaterialCostGameData(UpgradeMaterialCostInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// 1~6성 별에서 타겟 레벨까지 강화 비용을 반환함
    /// </summary>
    public int GetCost(int star , int level)
    {
        // level is used as a direct array position, not matched against a field, and any value
        // outside the table returns 0.
        if (level < 0 || level >= infoz.dataArray.Length)
        {
            return 0;
        }

        // Each star from 1 to 6 reads its own column; for example, GetCost(3, 10) returns
        // dataArray[10].nStar3, and any other star gives 0.
        if(star == 1)
        {
            return infoz.dataArray[level].nStar1;
        }
        else if(star == 2)
        {
            return infoz.dataArray[level].nStar2;   
        }
        else if(star == 3)
        {
            return infoz.dataArray[level].nStar3;
        }
        else if(star == 4)
        {
            return infoz.dataArray[level].nStar4;
        }
        else if(star == 5)
        {
            return infoz.dataArray[level].nStar5;
        }
        else if(star == 6)
        {
            return infoz.dataArray[level].nStar6;
        }

        return 0;
    }
}
