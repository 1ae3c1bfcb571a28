/*
 * Scene-persistent holder for Tapjoy connection and view state, reached through a lazily created
 * singleton. Its handlers set IsConnected and IsShowing as connection succeeds and views open or
 * close. The readiness properties always return false, and showing a video only opens the loading
 * spinner.
 */
using UnityEngine;
using TapjoyUnity;


public class TapjoyManager : MonoBehaviour
{
    public bool IsConnected { get; private set; }
    private TapjoyPlacement _Placement;
    private bool bIsConnectedGame;

    public bool IsShowing { get; private set; }

    private static TapjoyManager instance = null;
    /// <summary>
    /// Returns the cached instance, otherwise one found in the scene, otherwise a new GameObject
    /// carrying the component.
    /// </summary>
    public static TapjoyManager Instance
    {
        get
        {
            if (instance == null)
            {
                TapjoyManager go = FindObjectOfType<TapjoyManager>();

                if (go == null)
                {
                    GameObject obj = new GameObject("TapjoyManager");
                    go = obj.AddComponent<TapjoyManager>();
                }
                instance = go;
            }

            return instance;
        }
    }

    //==================================================

    // Use this for initialization
    void Awake()
    {
        // Keeps the manager alive across scene loads so its state survives.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Both flags start false until a handler reports otherwise.
        IsConnected = false;
        IsShowing = false;
	}

    void OnDisable()
    {
    }

    //==================================================
    #region Public Method

    public bool IsVideoReady { get { return false; } }
    public bool IsOfferReady { get { return false; } }

    public bool IsGoogle { get { return false; } }

    public void OnClicked_ShowVideo()
    {
        LoadingSpinner.Instance.Show();
    }

    #endregion


    //==================================================
    #region Action Method

    private void HandleOnConnectSuccess()
    {
        IsConnected = true;
    }

    private void HandleOnConnectFailure()
    {
    }

    private void HandleOnViewWillOpen(int viewType)
    {
    }

    private void HandleOnViewDidOpen(int viewType)
    {
        IsShowing = true;
    }

    private void HandleOnViewWillClose(int viewType)
    {
    }

    private void HandleOnViewDidClose(int viewType)
    {
        IsShowing = false;
    }

    #endregion

}
