using UnityEngine;

/// <summary>
/// Active skills by array position, and the damage a skill does.
/// </summary>
public class ActiveSkillGameData
{
    private ActiveSkillInfoz infoz;

    public ActiveSkillGameData(ActiveSkillInfoz infoz)
    {
        this.infoz = infoz;
    }

    public ActiveSkillInfozData GetActiveSkill(int idx)
    {
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }

    /// <summary>
    /// The card's base damage curve at a quarter of the skill level, the value the upgrade panel
    /// shows; e.g. skill level 6 counts as 1.5. An unknown skill does no damage.
    /// </summary>
    public float GetDamage(int idx, int baseLevel, int level)
    {
        if (GetActiveSkill(idx) == null)
        {
            return 0f;
        }
        return LAUtils.BaseDamageValue(baseLevel, level / 4f);
    }
}
