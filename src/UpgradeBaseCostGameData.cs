/// <summary>
/// 본체 강화 비용 게임데이터
/// </summary>
public class UpgradeBaseCostGameData
{
    UpgradeBaseCostInfoz infoz;
    
    public UpgradeBaseCostGameData(UpgradeBaseCostInfoz infoz)
    {
        this.infoz = infoz;
    }
    
    /// <summary>
    /// 해당 본체의 강화비용
    /// </summary>
    public int GetCost(int star)
    {
        // star is used directly as the row position, so row 0 answers star 0.
        if (star < 0 || star >= infoz.dataArray.Length)
        {
            return 0;
        }
        
        return infoz.dataArray[star].nCost_Ghem;
    }
}
