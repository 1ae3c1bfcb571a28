using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared helpers: server time and epoch milliseconds, stage pages, damage scaling, pattern
/// coordinates and small utilities.
/// </summary>
public static class LAUtils
{
    private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Server clock minus device clock, from the last server timestamp; zero until one arrives.
    /// </summary>
    private static TimeSpan serverTimeGap = TimeSpan.Zero;

    /// <summary>
    /// Stages in one act of the quest map.
    /// </summary>
    public const int StagePerAct = 6;

    /// <summary>
    /// Pattern units (pixels of the 640 x 960 design screen) per world unit.
    /// </summary>
    public const float distUnit = 200f;

    private const float patternWidth = 640f;
    private const float patternHeight = 960f;

    /// <summary>
    /// Milliseconds since 1970-01-01 UTC; a time of unspecified kind counts as local time.
    /// </summary>
    public static long Epoch1000FromDateTime(DateTime dateTime)
    {
        return (long)(dateTime.ToUniversalTime() - epoch).TotalMilliseconds;
    }

    /// <summary>
    /// Local time of epoch milliseconds; the reverse of Epoch1000FromDateTime. Also called on the
    /// number itself (stamp.LocalTimeFromEpoch1000()).
    /// </summary>
    public static DateTime LocalTimeFromEpoch1000(this long epoch1000)
    {
        return epoch.AddMilliseconds(epoch1000).ToLocalTime();
    }

    /// <summary>
    /// Takes the timestamp of a server reply, so CurrentDateTime follows the server's clock.
    /// </summary>
    public static void SetServerTime(long serverEpoch1000)
    {
        serverTimeGap = LocalTimeFromEpoch1000(serverEpoch1000) - DateTime.Now;
    }

    /// <summary>
    /// Now on the server's clock, as local time.
    /// </summary>
    public static DateTime CurrentDateTime
    {
        get { return DateTime.Now + serverTimeGap; }
    }

    public static long CurrentEpoch1000
    {
        get { return Epoch1000FromDateTime(CurrentDateTime); }
    }

    /// <summary>
    /// Forgets that achievements were refreshed, so they are fetched again after login.
    /// </summary>
    public static void ClearRefreshedAchievement()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.RefreshAchievement, 0);
    }

    /// <summary>
    /// Page of the stage within its act, from 0: with 6 stages per act, stage 7 gives 0 and
    /// stage 12 gives 5.
    /// </summary>
    public static int ActForStage(int stageId)
    {
        return (stageId - 1) % StagePerAct;
    }

    /// <summary>
    /// Damage of a plane, skill or wingman of the given base level at the given level. It grows
    /// by 10% per level above the first of both together, from 10 at base level 1 and level 1.
    /// </summary>
    public static float BaseDamageValue(int baseLevel, float level)
    {
        return 10f * Mathf.Pow(1.1f, baseLevel + level - 2f);
    }

    /// <summary>
    /// World position of a point of the design screen: x to the right and y downward from its
    /// top-left corner; the screen centre is the world origin and up the screen is +z.
    /// </summary>
    public static Vector3 UnityCordFromPatternCord(Vector2 pattern)
    {
        return new Vector3((pattern.x - patternWidth / 2f) / distUnit, 0f, (patternHeight / 2f - pattern.y) / distUnit);
    }

    /// <summary>
    /// World offset of a design screen offset (y downward).
    /// </summary>
    public static Vector3 UnityVecFromPatternVec(Vector2 pattern)
    {
        return new Vector3(pattern.x / distUnit, 0f, -pattern.y / distUnit);
    }

    /// <summary>
    /// Colour of a VIP level number: white below 1, then brighter colours for higher levels.
    /// </summary>
    public static Color VIPLevelColor(int vipLevel)
    {
        if (vipLevel <= 0)
        {
            return Color.white;
        }
        else if (vipLevel <= 3)
        {
            return Color.green;
        }
        else if (vipLevel <= 6)
        {
            return new Color(0.3f, 0.7f, 1f);
        }
        else if (vipLevel <= 9)
        {
            return new Color(1f, 0.4f, 1f);
        }
        return Color.yellow;
    }

    public static void Vibrate()
    {
        Handheld.Vibrate();
    }

    /// <summary>
    /// The same number always gives the same value, which is never negative.
    /// </summary>
    public static int Hash(int value)
    {
        unchecked
        {
            uint h = (uint)value;
            h = (h ^ 61u) ^ (h >> 16);
            h = h + (h << 3);
            h = h ^ (h >> 4);
            h = h * 0x27d4eb2du;
            h = h ^ (h >> 15);
            return (int)(h & 0x7fffffffu);
        }
    }

    /// <summary>
    /// count different numbers from 0 to range - 1, in random order; count is capped at range.
    /// </summary>
    public static List<int> RandomCombination(int count, int range)
    {
        List<int> pool = new List<int>();
        for (int i = 0; i < range; i++)
        {
            pool.Add(i);
        }
        List<int> result = new List<int>();
        while (result.Count < count && pool.Count > 0)
        {
            int pick = UnityEngine.Random.Range(0, pool.Count);
            result.Add(pool[pick]);
            pool.RemoveAt(pick);
        }
        return result;
    }

    /// <summary>
    /// Name of the story mission being played (GlobalVariables stage and mission).
    /// </summary>
    public static string GetMissionName()
    {
        return LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y, GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId));
    }
}
