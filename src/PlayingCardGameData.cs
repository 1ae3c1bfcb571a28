/*
 * Answers playing card queries from the card table: rows by array position, card index lists
 * filtered by star rating, a first match by type and star, and per-card values for damage, defense
 * ignore, luck, experience and evolution cost. The per-card getters go through GetPlayingCard, so
 * an out-of-range index yields a neutral value of 0, 0.0 or -1 instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayingCardGameData
{
    private PlayingCardInfoz infoz;

    public int Size { get { return infoz.dataArray.Length; } }

    public PlayingCardGameData(PlayingCardInfoz infoz)
    {
        this.infoz = infoz;
    }

    public int GetGirlIdx(int idx)
    {
        PlayingCardInfozData data = GetPlayingCard(idx);

        // -1 marks an index outside the table, because valid girl indices are read straight from
        // the row.
        if (data == null)
        {
            return -1;
        }

        return data.nGirlIdx;
    }

    public List<int> GetCardIdxzFromStar(int star)
    {
        // Collects each matching row's nIdx field rather than its array position, in array order,
        // into a new list on every call.
        List<int> indexz = new List<int>();
        for (int i = 0; i < Size; ++i)
        {
            if (infoz.dataArray[i].nStar == star)
            {
                indexz.Add(infoz.dataArray[i].nIdx);
            }
        }
        return indexz;
    }

    /// <summary>
    /// Same as GetCardIdxzFromStar, but keeps only rows whose nTag is 0.
    /// </summary>
    public List<int> GetCardIdxzFromStarNormalCard(int star)
    {
        List<int> indexz = new List<int>();
        for (int i = 0; i < Size; ++i)
        {
            if (infoz.dataArray[i].nStar == star && infoz.dataArray[i].nTag == 0)
            {
                indexz.Add(infoz.dataArray[i].nIdx);
            }
        }
        return indexz;
    }

    public PlayingCardInfozData GetPlayingCard(int idx)
    {
        if (idx < 0 || idx >= Size)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
    
    /// <summary>
    /// Returns the first row in array order with both the given type and star, or null.
    /// </summary>
    public PlayingCardInfozData GetPlaingCardFromTypeNStar(int type, int star)
    {
        for (int i = 0; i < Size; ++i)
        {
            if (infoz.dataArray[i].nType == type && infoz.dataArray[i].nStar == star)
            {
                return infoz.dataArray[i];
            }
        }
        return null;
    }

    public int GetDamage(int idx, int level)
    {
        PlayingCardInfozData data = GetPlayingCard(idx);

        if (data == null)
            return 0;

        // The int cast drops any fractional part of the computed damage.
        return (int)LAUtils.BaseDamageValue(data.nBaseLevel, level);
    }

    public float GetIgnoreDefense(int idx)
    {
        PlayingCardInfozData data = GetPlayingCard(idx);

        if (data == null)
            return 0.0f;

        return data.fIgnoreDefense;
    }

    public int GetInitLucky(int idx)
    {
        PlayingCardInfozData data = GetPlayingCard(idx);

        if (data == null)
            return 0;

        return data.nInitLuck;
    }

    public int GetExpIncrease(int baseIdx, int materialIdx, int materialExp)
    {
        PlayingCardInfozData data = GetPlayingCard(materialIdx);

        if (data == null)
            return 0;

        // The result is the material card's nExp, or 0 when materialIdx is out of range.
        return data.nExp;
    }

    public int GetUpgradeNeedMoney(int level)
    {
        // Cost grows linearly with level: level 7 costs 700.
        return level * 100;
    }

    public int GetEvolveNeedMoney(int baseIdx)
    {
        PlayingCardInfozData data = GetPlayingCard(baseIdx);

        if (data == null)
            return 0;

        return data.nEvolutionCost;
    }

    /// <summary>
    /// Maps each plane type to a single letter; any other value gives an empty string.
    /// </summary>
    public static string TypeChar(PlaneType type)
    {
        switch (type)
        {
            case PlaneType.SF: return "S";
            case PlaneType.NF: return "F";
            case PlaneType.PF: return "P";
            case PlaneType.AC: return "A";
            case PlaneType.SC: return "C";
            case PlaneType.MB: return "M";
            case PlaneType.DB: return "D";
        }
        return string.Empty;
    }
}
