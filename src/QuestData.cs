/*
 * Stores, per stage, a list of Elemental values; GetElemental returns the zero-based entry's list,
 * or a new empty list when out of range.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ElementalList 
{
    public List<Elemental> list;
}

public class StageElementals : ScriptableObject
{
    public List<ElementalList> elementals;

    public List<Elemental> GetElemental(int idx)
    {
        if (idx >= 0 && idx < elementals.Count) {
            return elementals[idx].list;
        }

        return new List<Elemental>();
    }
}
