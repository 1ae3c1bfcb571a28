using UnityEngine;

/// <summary>
/// Enemy bullet patterns are looked up by array position.
/// </summary>
public class BulletPatternGameData
{
    private BulletPatternInfoz infoz;

    public BulletPatternGameData(BulletPatternInfoz infoz)
    {
        this.infoz = infoz;
    }

    public BulletPatternInfozData GetBulletPattern(int idx)
    {
        // Out-of-range positions give null rather than throwing.
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
