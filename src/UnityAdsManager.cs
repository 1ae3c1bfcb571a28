/*
 * Lazily created singleton that wraps the static Advertisement API of Unity Ads. Its properties
 * forward the SDK's state, and showing a video plays the default placement with one shared
 * ShowOptions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour 
{
    private static UnityAdsManager instance = null;
    /// <summary>
    /// Reuses an instance from the scene or creates a GameObject to hold one.
    /// </summary>
    public static UnityAdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                UnityAdsManager go = FindObjectOfType<UnityAdsManager>();

                if (go == null)
                {
                    GameObject obj = new GameObject("UnityAdsManager");
                    go = obj.AddComponent<UnityAdsManager>();
                }
                instance = go;
            }

            return instance;
        }
    }

    public static string GameID = "YOUR_UNITY_ADS_GAME_ID";

    private static ShowOptions _ShowOpt = new ShowOptions();

    //==================================================

    // Use this for initialization
    void Awake() 
    {
    }

    /// <summary>
    /// Coroutine that polls every 0.1 seconds until Unity Ads initializes, then logs the wait;
    /// twelve polls log about 1.2 seconds.
    /// </summary>
    IEnumerator LogWhenUnityAdsIsInitialized()
    {
        float initStartTime = Time.time;
        do
        {
            yield return new WaitForSeconds(0.1f);
        }
        while (!Advertisement.isInitialized);

        DebugEx.Log(string.Format("UnityAdsManager - Initialize finished in {0:F1} seconds.", Time.time - initStartTime));
    }

    //==================================================

    public bool isShowing { get { return Advertisement.isShowing; } }
    public bool isSupported { get { return Advertisement.isSupported; } }
    public bool isInitialized { get { return Advertisement.isInitialized; } }
    public bool isReady
    {
        get
        {
            // An empty GameID is set to null before the readiness check.
            if (string.IsNullOrEmpty(GameID))
            {
                GameID = null;
            }
            // A null placement ID asks about the default placement.
            return Advertisement.isReady(null);
        }
    }

    public void OnClicked_ShowVideo()
    {
        Advertisement.Show(null, _ShowOpt);
    }

}
