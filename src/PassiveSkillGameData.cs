/*
 * Exposes passive skill rows by array position along with their count; an index below zero or at
 * or beyond Size gives null.
 */
using UnityEngine;

public class PassiveSkillGameData
{
    private PassiveSkillInfoz infoz;

    public int Size { get { return infoz.dataArray.Length; } }

    public PassiveSkillGameData(PassiveSkillInfoz infoz)
    {
        this.infoz = infoz;
    }

    public PassiveSkillInfozData GetPassiveSkill(int idx)
    {
        if (idx < 0 || idx >= Size)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
