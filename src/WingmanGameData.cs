using UnityEngine;

/// <summary>
/// 윙맨 게임데이터
/// </summary>
public class WingmanGameData
{
    private WingmanInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">윙맨 인포즈</param>
    public WingmanGameData(WingmanInfoz infoz)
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
    /// 윙맨 정보를 조회함
    /// </summary>
    /// <param name="idx">윙맨 인덱스</param>
    /// <returns>윙맨 인포즈</returns>
    public WingmanInfozData GetWingman(int idx)
    {
        // Returns null outside 0 to Size-1.
        if ((idx < 0) || (idx >= this.Size)) {
            return null;
        }

        return infoz.dataArray[idx];
    }

    /// <summary>
    /// 윙맨의 데미지를 조회함
    /// </summary>
    /// <param name="idx">윙맨 인덱스</param>
    /// <param name="baseLevel">본체 레벨</param>
    /// <param name="level">윙맨 레벨</param>
    /// <returns>윙맨 데미지</returns>
    public float GetDamage(int idx, int baseLevel, int level)
    {
        WingmanInfozData wingman = GetWingman(idx);
        if (wingman == null) {
            return 0.0f;
        }

        var damageFactor = wingman.fDamageFactor;

        // A player plane whose Idx is 703 or higher doubles the wingman's factor. When no player
        // plane is loaded, the base factor is used.
        if (Player.Instance != null && Player.Instance.playerPlane != null && Player.Instance.playerPlane.PlaneData != null) {
            if (Player.Instance.playerPlane.PlaneData.Idx >= 703) {
                damageFactor = damageFactor * 2;
            }
        }

        // level/4.0f is a float division, so level 10 passes 2.5.
        return damageFactor * LAUtils.BaseDamageValue(baseLevel, level / 4.0f);
    }
}
