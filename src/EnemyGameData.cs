using UnityEngine;

/// <summary>
/// Enemies are found by name: the name of the enemy prefab a formation spawns, e.g. "Boss07".
/// </summary>
public class EnemyGameData
{
    private EnemyInfoz infoz;

    public EnemyGameData(EnemyInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// Ordinal comparison; the first row of that name wins. Returns null when none matches.
    /// </summary>
    public EnemyInfozData GetEnemy(string name)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].szName == name)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }
}
