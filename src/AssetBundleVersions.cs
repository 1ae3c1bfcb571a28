using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The version of each asset bundle as the server's version reply lists them, by bundle name.
/// </summary>
public static class AssetBundleVersions
{
    private static Dictionary<string, int> versions = new Dictionary<string, int>();

    public static void Clear()
    {
        versions.Clear();
    }

    /// <summary>
    /// A bundle listed twice keeps the later version.
    /// </summary>
    public static void Add(MSGSM_Version._AssetBundleData info)
    {
        versions[info.szName] = info.nVersion;
    }
}
