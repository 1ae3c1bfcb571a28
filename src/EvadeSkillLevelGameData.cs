using UnityEngine;

/// <summary>
/// Evade shot levels, found by the nLevel column rather than by array position.
/// </summary>
public class EvadeSkillLevelGameData
{
    private EvadeSkillLevelInfoz infoz;

    public EvadeSkillLevelGameData(EvadeSkillLevelInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// Linear search for the first row of that level. Returns null when none matches.
    /// </summary>
    public EvadeSkillLevelInfozData GetEvadeSkillLevel(int level)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nLevel == level)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }
}
