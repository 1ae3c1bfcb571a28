using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where each model is: the bundle and asset name ModelBundleInfoz gives a plane's model.
/// </summary>
public static class ModelBundles
{
    /// <summary>
    /// nModelType of a player plane's row.
    /// </summary>
    public const int PlayerModelType = 0;

    private static Dictionary<int, ModelBundleInfozData> playerModels = new Dictionary<int, ModelBundleInfozData>();

    /// <summary>
    /// Replaces what an earlier call read. A missing table leaves no models; of two rows for the
    /// same plane the first wins.
    /// </summary>
    public static void Init(ModelBundleInfoz infoz)
    {
        playerModels.Clear();
        if (infoz == null)
        {
            DebugEx.LogError("ModelBundles: no ModelBundleInfoz");
            return;
        }
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            ModelBundleInfozData data = infoz.dataArray[i];
            if (data.nModelType == PlayerModelType && !playerModels.ContainsKey(data.nModelIdx))
            {
                playerModels.Add(data.nModelIdx, data);
            }
        }
    }

    /// <summary>
    /// Null for a plane with no row.
    /// </summary>
    public static string PlayerModelBundleName(int planeIdx)
    {
        ModelBundleInfozData data;
        return playerModels.TryGetValue(planeIdx, out data) ? data.szBundleName : null;
    }

    public static string PlayerModelAssetName(int planeIdx)
    {
        ModelBundleInfozData data;
        return playerModels.TryGetValue(planeIdx, out data) ? data.szAssetName : null;
    }
}
