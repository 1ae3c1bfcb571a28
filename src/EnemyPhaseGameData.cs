using UnityEngine;

/// <summary>
/// Enemy moving phases are looked up by array position; a phase names its successors by the same index.
/// </summary>
public class EnemyPhaseGameData
{
    private EnemyPhaseInfoz infoz;

    public EnemyPhaseGameData(EnemyPhaseInfoz infoz)
    {
        this.infoz = infoz;
    }

    public EnemyPhaseInfozData GetEnemyPhase(int idx)
    {
        // Out-of-range positions give null rather than throwing.
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
