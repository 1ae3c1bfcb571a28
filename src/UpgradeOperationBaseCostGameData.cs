/// <summary>
/// 작전 본부 연구 비용 게임데이터
/// </summary>
public class UpgradeOperationBaseCostGameData
{
    UpgradeOperationBaseCostInfoz infoz;
    
    public UpgradeOperationBaseCostGameData(UpgradeOperationBaseCostInfoz infoz)
    {
        this.infoz = infoz;
    }
    
    /// <summary>
    /// Counts table rows; the lookups below match nLevel rather than row position.
    /// </summary>
    public int Size {
        get {
            return infoz.dataArray.Length;
        }
    }
    
    /// <summary>
    /// 해당 레벨 연구 비용
    /// </summary>
    public int GetUpgradeCost(int level)
    {
        // Returns nCash of the first row whose nLevel equals level; 0 when none matches.
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nLevel == level)
            {
                return infoz.dataArray[i].nCash;
            }
        }
        
        return 0;
    }
    
    /// <summary>
    /// 해당 레벨까지 이벤트 값의 합
    /// </summary>
    public int GetSumEventValue(int level)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nLevel == level)
            {
                // Adds the six event columns of that single matching row; for example, values 1,
                // 2, 0, 0, 3, 0 give 6.
                return infoz.dataArray[i].nEventValue0 +
                    infoz.dataArray[i].nEventValue1 + infoz.dataArray[i].nEventValue2 + infoz.dataArray[i].nEventValue3 + 
                        infoz.dataArray[i].nEventValue4 + infoz.dataArray[i].nEventValue5;
            }
        }
        
        // An absent level gives 0, the same as a row whose event values sum to zero.
        return 0;
    }
    
    /// <summary>
    /// 해당 레벨의 이벤트 값
    /// </summary>
    public int GetEventValue(int level, int idx)
    {
        // Stays 0 and is returned only when no row and column pair matches.
        int result = 0;
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nLevel == level)
            {
                // idx picks one of the six event columns; an idx outside 0 to 5 matches no case,
                // so the scan continues and 0 is returned.
                switch(idx)
                {
                case 0:
                    return infoz.dataArray[i].nEventValue0;
                case 1:
                    return infoz.dataArray[i].nEventValue1;
                case 2:
                    return infoz.dataArray[i].nEventValue2;
                case 3:
                    return infoz.dataArray[i].nEventValue3;
                case 4:
                    return infoz.dataArray[i].nEventValue4;
                case 5:
                    return infoz.dataArray[i].nEventValue5;
                }
            }
        }
        
        return result;
    }

}
