// Stand-in for NGUI's NGUITools (object helpers) and NGUIText (text settings).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of prefab under parent at its origin, with the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>The children of t (active ones only when activeOnly), in name order when sorted.</summary>
    internal static List<Transform> ChildrenOf(Transform t, bool activeOnly, bool sorted)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (!activeOnly || c.gameObject.activeSelf) list.Add(c);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
        return list;
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}
