using UnityEngine;

/// <summary>
/// Where the asset bundles and their version file are.
/// </summary>
public static class AssetBundleLoadHelper
{
    /// <summary>
    /// The CDN folder of the bundles; AssetBundleUtil uses it on the phones only, and on a desktop
    /// reads the AssetBundles folder beside the game.
    /// </summary>
    public static readonly string AssetBundleURL = "http://assets.example/AssetBundles/";

    private static readonly string VersionFileName = "AssetBundleVersions";

    /// <summary>
    /// The version file sits with the bundles and is named like one, e.g.
    /// AssetBundles/AssetBundleVersions_Default.unity3d on a desktop.
    /// </summary>
    public static string GetVersionFilePath()
    {
        return AssetBundleUtil.GetFullPath(VersionFileName, AssetBundleURL);
    }
}
