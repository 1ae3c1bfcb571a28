using UnityEngine;

/// <summary>
/// Enemy firing phases are looked up by array position; a phase names the next by the same index.
/// </summary>
public class BulletPhaseGameData
{
    private BulletPhaseInfoz infoz;

    public BulletPhaseGameData(BulletPhaseInfoz infoz)
    {
        this.infoz = infoz;
    }

    public BulletPhaseInfozData GetBulletPhase(int idx)
    {
        // Out-of-range positions give null rather than throwing.
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
