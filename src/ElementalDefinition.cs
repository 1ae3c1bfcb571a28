/*
 * Holds per-element data: a damage multiplier between attacking and defending elements, a settable
 * ratio per element, and lookups from an element to an inspector-assigned material, prefab or
 * GameObject. The multiplier reads the global stage, mission and mission type to choose its
 * values. Elements that are not handled give a ratio of 1.0, or the None entry in the lookup sets.
 */
using UnityEngine;

/// <summary>
/// Stores one float ratio per element, each defaulting to 1.0, which can be read and written by
/// element through SetRatio, GetRatio or the indexer.
/// </summary>
public class ElementalRatios
{
    /// <summary>
    /// Base multiplier for an attack with element advantage when the mission type is
    /// SpecialMission.
    /// </summary>
    private const float winElementalDamageDoubleFactor = 2.5f;
    /// <summary>
    /// Base multiplier for an attack with element advantage in every other mission type.
    /// </summary>
    private const float winElementalDamageFactor = 1.62f;
    /// <summary>
    /// Base multiplier for an attack against an element that beats it; there is no special-mission
    /// variant of this one.
    /// </summary>
    private const float loseElementalDamageFactor = 0.6f;

    public float Red = 1.0f;
    public float Blue = 1.0f;
    public float Green = 1.0f;
    public float Purple = 1.0f;
    public float Yellow = 1.0f;
    public float None = 1.0f;
    public float All = 1.0f;

    /// <summary>
    /// Returns a damage multiplier. Red beats Green, Green beats Blue and Blue beats Red, while
    /// Yellow and Purple each beat the other. An advantage gives 2.5 in special missions and 1.62
    /// otherwise, and a disadvantage gives 0.6. Every other pair, including None, All and
    /// same-element pairs, gives 1.0.
    /// </summary>
    public static float GetDamageFactor(Elemental atkElemental, Elemental defElemental)
    {

        // Extra amounts added to the base factors; they stay 0 outside stage 1, missions 1 to 5.
        float loseElementalDamageFactor2 = 0;
        float winElementalDamageFactor2 = 0;

        // In stage 1 the extras shrink as the mission number rises. In mission 1, Red against
        // Green becomes 1.62 + 0.5 = 2.12 and Red against Blue becomes 0.6 + 0.35 = 0.95. In
        // mission 5 these become 1.80 and 0.79.
        if (GlobalVariables.Instance.StageId == 1)
        {
            switch (GlobalVariables.Instance.MissionId)
            {
                case 1:
                    loseElementalDamageFactor2 = 0.35f;
                    winElementalDamageFactor2 = 0.5f;
                    break;

                case 2:
                    loseElementalDamageFactor2 = 0.31f;
                    winElementalDamageFactor2 = 0.42f;
                    break;

                case 3:
                    loseElementalDamageFactor2 = 0.27f;
                    winElementalDamageFactor2 = 0.34f;
                    break;

                case 4:
                    loseElementalDamageFactor2 = 0.23f;
                    winElementalDamageFactor2 = 0.26f;
                    break;

                case 5:
                    loseElementalDamageFactor2 = 0.19f;
                    winElementalDamageFactor2 = 0.18f;
                    break;
            }
        }



        // A pair that matches no advantage or disadvantage branch breaks out of the switch and
        // falls through to the neutral 1.0 at the end.
        switch (atkElemental)
        {
            case Elemental.Red:
                if (defElemental == Elemental.Green)
                {
                    if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
                    {
                        return winElementalDamageDoubleFactor + winElementalDamageFactor2;
                    }
                    else
                    {
                        return winElementalDamageFactor + winElementalDamageFactor2;
                    }
                }
                else if (defElemental == Elemental.Blue)
                {
                    return loseElementalDamageFactor + loseElementalDamageFactor2;
                }
                break;
            case Elemental.Blue:
                if (defElemental == Elemental.Red)
                {
                    if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
                    {
                        return winElementalDamageDoubleFactor + winElementalDamageFactor2;
                    }
                    else
                    {
                        return winElementalDamageFactor + winElementalDamageFactor2;
                    }
                }
                else if (defElemental == Elemental.Green)
                {
                    return loseElementalDamageFactor + loseElementalDamageFactor2;
                }
                break;
            case Elemental.Green:
                if (defElemental == Elemental.Blue)
                {
                    if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
                    {
                        return winElementalDamageDoubleFactor + winElementalDamageFactor2;
                    }
                    else
                    {
                        return winElementalDamageFactor + winElementalDamageFactor2;
                    }
                }
                else if (defElemental == Elemental.Red)
                {
                    return loseElementalDamageFactor + loseElementalDamageFactor2;
                }
                break;
            // Yellow and Purple have only an advantage branch, because each beats the other;
            // neither can get the disadvantage factor.
            case Elemental.Yellow:
                if (defElemental == Elemental.Purple)
                {
                    if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
                    {
                        return winElementalDamageDoubleFactor + winElementalDamageFactor2;
                    }
                    else
                    {
                        return winElementalDamageFactor + winElementalDamageFactor2;
                    }
                }
                break;
            case Elemental.Purple:
                if (defElemental == Elemental.Yellow)
                {
                    if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
                    {
                        return winElementalDamageDoubleFactor + winElementalDamageFactor2;
                    }
                    else
                    {
                        return winElementalDamageFactor + winElementalDamageFactor2;
                    }
                }
                break;
        }

        return 1.0f;
    }

    /// <summary>
    /// Copies the Red, Blue, Green, Purple, Yellow and None ratios from other, which must be
    /// non-null or a NullReferenceException is thrown.
    /// </summary>
    public void SetAll(ElementalRatios other)
    {
        Red = other.Red;
        Blue = other.Blue;
        Green = other.Green;
        Purple = other.Purple;
        Yellow = other.Yellow;
        None = other.None;
    }

    /// <summary>
    /// Writes the ratio into the field for that element; an element value outside the seven handled
    /// cases only logs an error and changes nothing.
    /// </summary>
    public void SetRatio(Elemental elemental, float ratio)
    {
        if (elemental == Elemental.Red)
        {
            Red = ratio;
        }
        else if (elemental == Elemental.Blue)
        {
            Blue = ratio;
        }
        else if (elemental == Elemental.Green)
        {
            Green = ratio;
        }
        else if (elemental == Elemental.Purple)
        {
            Purple = ratio;
        }
        else if (elemental == Elemental.Yellow)
        {
            Yellow = ratio;
        }
        else if (elemental == Elemental.None)
        {
            None = ratio;
        }
        else if (elemental == Elemental.All)
        {
            All = ratio;
        }
        else
        {
            DebugEx.LogError("invalid elemental");
        }
    }

    /// <summary>
    /// Reads the field for that element; an unhandled value logs an error and returns the neutral
    /// 1.0.
    /// </summary>
    public float GetRatio(Elemental elemental)
    {
        if (elemental == Elemental.Red)
        {
            return Red;
        }
        else if (elemental == Elemental.Blue)
        {
            return Blue;
        }
        else if (elemental == Elemental.Green)
        {
            return Green;
        }
        else if (elemental == Elemental.Purple)
        {
            return Purple;
        }
        else if (elemental == Elemental.Yellow)
        {
            return Yellow;
        }
        else if (elemental == Elemental.None)
        {
            return None;
        }
        else if (elemental == Elemental.All)
        {
            return All;
        }
        else
        {
            DebugEx.LogError("invalid elemental");
        }

        return 1.0f;
    }

    /// <summary>
    /// Shorthand over GetRatio and SetRatio, so ratios[Elemental.Red] = 2f behaves exactly like
    /// SetRatio(Elemental.Red, 2f).
    /// </summary>
    public float this[Elemental elemental]
    {
        get
        {
            return GetRatio(elemental);
        }
        set
        {
            SetRatio(elemental, value);
        }
    }
}

/// <summary>
/// Materials assigned in the inspector for each colour in up to three slots, plus one material for
/// None.
/// </summary>
[System.Serializable]
public class ElementalMaterialSet
{
    public Material Red;
    public Material Blue;
    public Material Green;
    public Material Purple;
    public Material Yellow;
    // ELEMENT SLOT_0 Elemental MATERIAL

    public Material Red1;
    public Material Blue1;
    public Material Green1;
    public Material Purple1;
    public Material Yellow1;
    // ELEMENT SLOT_1 Elemental MATERIAL

    public Material Red2;
    public Material Blue2;
    public Material Green2;
    public Material Purple2;
    public Material Yellow2;
    // ELEMENT SLOT_2 Elemental MATERIAL

    public Material None;

    /// <summary>
    /// Returns the highest slot up to idx that has a material assigned. For example, idx 2 with
    /// only Red and Red1 assigned returns Red1. An idx of 0 or below always returns the base
    /// material, and any idx above 2 acts like 2.
    /// </summary>
    public Material GetMaterial(Elemental elemental, int idx = 0)
    {
        switch (elemental)
        {
            case Elemental.None:
                return None;
            case Elemental.Red:
                // The bare material test uses Unity's object-to-bool conversion, which is false
                // when the slot is unassigned or the material has been destroyed.
                if (idx >= 2 && Red2)
                {
                    return Red2;
                }
                if (idx >= 1 && Red1)
                {
                    return Red1;
                }
                return Red;
            case Elemental.Blue:
                if (idx >= 2 && Blue2)
                {
                    return Blue2;
                }
                if (idx >= 1 && Blue1)
                {
                    return Blue1;
                }
                return Blue;
            case Elemental.Green:
                if (idx >= 2 && Green2)
                {
                    return Green2;
                }
                if (idx >= 1 && Green1)
                {
                    return Green1;
                }
                return Green;
            case Elemental.Purple:
                if (idx >= 2 && Purple2)
                {
                    return Purple2;
                }
                if (idx >= 1 && Purple1)
                {
                    return Purple1;
                }
                return Purple;
            case Elemental.Yellow:
                if (idx >= 2 && Yellow2)
                {
                    return Yellow2;
                }
                if (idx >= 1 && Yellow1)
                {
                    return Yellow1;
                }
                return Yellow;
        }

        // Reached for values not listed above, such as All, which therefore get the None material
        // whatever idx is.
        return None;
    }
}

/// <summary>
/// Maps each colour and None to a prefab transform, assigned in the inspector.
/// </summary>
[System.Serializable]
public class ElementalPrefabSet
{
    public Transform Red;
    public Transform Blue;
    public Transform Green;
    public Transform Purple;
    public Transform Yellow;
    public Transform None;

    /// <summary>
    /// Returns the field as it stands, so an empty slot yields null; any element not listed, such
    /// as All, gets the None entry.
    /// </summary>
    public Transform GetPrefab(Elemental elemental)
    {
        switch (elemental)
        {
            case Elemental.None:
                return None;
            case Elemental.Red:
                return Red;
            case Elemental.Blue:
                return Blue;
            case Elemental.Green:
                return Green;
            case Elemental.Purple:
                return Purple;
            case Elemental.Yellow:
                return Yellow;
        }

        return None;
    }
}

/// <summary>
/// The same element-to-object mapping as ElementalPrefabSet, but holding GameObject references.
/// </summary>
[System.Serializable]
public class ElementaGameObjectSet
{
    public GameObject Red;
    public GameObject Blue;
    public GameObject Green;
    public GameObject Purple;
    public GameObject Yellow;
    public GameObject None;

    /// <summary>
    /// Any element not listed, such as All, gets the None entry; an empty slot yields null.
    /// </summary>
    public GameObject Get(Elemental elemental)
    {
        switch (elemental)
        {
            case Elemental.None:
                return None;
            case Elemental.Red:
                return Red;
            case Elemental.Blue:
                return Blue;
            case Elemental.Green:
                return Green;
            case Elemental.Purple:
                return Purple;
            case Elemental.Yellow:
                return Yellow;
        }

        return None;
    }
}
