/*
 * Converts accumulated experience to a level, and a level back to its accumulated experience, by
 * reading the rows of a LevelInfoz table in order of nAccEXP.
 */
using UnityEngine;

public class LevelGameData
{
    private LevelInfoz infoz;

    public LevelGameData(LevelInfoz infoz)
    {
        this.infoz = infoz;
    }

    public int LevelMax
    {
        get
        {
            return this.infoz.dataArray[this.infoz.dataArray.Length - 1].nLevel;
        }
    }

    /// <summary>
    /// Finds the first row whose nAccEXP exceeds exp and returns the level of the row before it.
    /// With rows of 0, 100 and 300 for levels 1 to 3, exp 150 gives level 2, and exp 300 or more
    /// gives LevelMax.
    /// </summary>
    public int GetLevel(int exp)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nAccEXP > exp)
            {
                return this.infoz.dataArray[i - 1].nLevel;
            }
        }
        return this.LevelMax;
    }

    public int GetLevel(int exp, int maxLevel)
    {
        return Mathf.Min(this.GetLevel(exp), maxLevel);
    }

    /// <summary>
    /// level is used as an array position here, not matched against nLevel.
    /// </summary>
    public int GetExp(int level)
    {
        return this.infoz.dataArray[level].nAccEXP;
    }
}
