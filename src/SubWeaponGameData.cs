/// <summary>
/// 서브 웨폰 게임데이터
/// </summary>
public class SubWeaponGameData
{
    SubWeaponInfoz infoz;
    
    public SubWeaponGameData(SubWeaponInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// Scans rows in array order and returns the first whose nSubWeapon and nLevel both equal the
    /// arguments; null when none matches, so callers must check.
    /// </summary>
    public SubWeaponInfozData GetSubWeapon(int waeponIdx, int level)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nSubWeapon == waeponIdx && infoz.dataArray[i].nLevel == level)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }

}
