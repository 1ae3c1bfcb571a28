/*
 * Static helpers keyed on an element: set matching where All is a wildcard, critical-hit chance by
 * element pairing, a display colour, and an ability sprite name.
 */
using UnityEngine;

public class ElementalHelper
{

    /// <summary>
    /// All matches every element; any other set value matches only the identical element, so a
    /// colour never matches None.
    /// </summary>
    public static bool ContainsElemental(Elemental elemental, Elemental set)
    {
        if (set == Elemental.All)
        {
            return true;
        }
        else
        {
            return elemental == set;
        }
    }

    /// <summary>
    /// Returns 0.7 when the attacker has the advantage (the same pairs GetDamageFactor boosts) and
    /// 0 when it is at a disadvantage. Every other pair gets 0.2, including None, All and
    /// same-element pairs.
    /// </summary>
    public static float CriticalProbability(Elemental attack, Elemental defence)
    {
        if (attack == Elemental.Red && defence == Elemental.Green)
        {
            return 0.7f;
        }
        else if (attack == Elemental.Red && defence == Elemental.Blue)
        {
            return 0f;
        }
        else if (attack == Elemental.Green && defence == Elemental.Red)
        {
            return 0f;
        }
        else if (attack == Elemental.Green && defence == Elemental.Blue)
        {
            return 0.7f;
        }
        else if (attack == Elemental.Blue && defence == Elemental.Red)
        {
            return 0.7f;
        }
        else if (attack == Elemental.Blue && defence == Elemental.Green)
        {
            return 0f;
        }
        else if (attack == Elemental.Yellow && defence == Elemental.Purple)
        {
            return 0.7f;
        }
        else if (attack == Elemental.Purple && defence == Elemental.Yellow)
        {
            return 0.7f;
        }
        else
        {
            return 0.2f;
        }
    }

    /// <summary>
    /// White covers None and any value not listed, such as All; Purple has no built-in Color
    /// constant, so it is built from RGB components.
    /// </summary>
    public static Color color(Elemental elemental)
    {
        if (elemental == Elemental.None)
        {
            return Color.white;
        }
        else if (elemental == Elemental.Red)
        {
            return Color.red;
        }
        else if (elemental == Elemental.Green)
        {
            return Color.green;
        }
        else if (elemental == Elemental.Blue)
        {
            return Color.blue;
        }
        else if (elemental == Elemental.Yellow)
        {
            return Color.yellow;
        }
        else if (elemental == Elemental.Purple)
        {
            return new Color(0.74f, 0.2f, 1f);
        }

        return Color.white;
    }

    /// <summary>
    /// Colours map to ability01 through ability05 and None maps to ability06; any other value, such
    /// as All, logs an error and returns an empty string.
    /// </summary>
    public static string ElementalBallSpriteName(Elemental elemental)
    {
        if (elemental == Elemental.Red)
        {
            return "ability01";
        }
        else if (elemental == Elemental.Blue)
        {
            return "ability02";
        }
        else if (elemental == Elemental.Green)
        {
            return "ability03";
        }
        else if (elemental == Elemental.Purple)
        {
            return "ability04";
        }
        else if (elemental == Elemental.Yellow)
        {
            return "ability05";
        }
        else if (elemental == Elemental.None)
        {
            return "ability06";
        }

        DebugEx.LogError("unknown elemental");
        return string.Empty;
    }
}
