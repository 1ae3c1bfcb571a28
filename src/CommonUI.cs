/*
 * Holder for shared UI (loading screen, popup, spinner, achievement notice) that other classes
 * reach through CommonUI.Instance. The first access finds the scene object named "CommonUI", or
 * instantiates the prefab from Resources, and caches its component; the tutorial UI is created
 * only on demand.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour {
    private static readonly string objectName = "CommonUI";
    private static readonly string path = "Prefabs/GUI/CommonUI";

    public LoadingScreen LoadingScreen;
    public CommonPopup CommonPopup;
    public LoadingSpinner LoadingSpinner;

    /// <summary>
    /// Lazily instantiates the tutorial prefab under this object at unit scale; ExistTutorial
    /// checks without creating it, and DestroyTutorial clears the field so the next access builds a
    /// new one.
    /// </summary>
    public TutorialUI TutorialUI
    {
        get 
        {
            if (tutorialUI == null)
            {
                GameObject obj = Instantiate(Resources.Load("MainMenu/Tutorial")) as GameObject;
                obj.transform.parent = this.transform;
                obj.transform.localScale = Vector3.one;
                tutorialUI = obj.GetComponent<TutorialUI>();
            }
            return tutorialUI; 
        }
    }

    private TutorialUI tutorialUI;

    public bool ExistTutorial()
    {
        return tutorialUI != null;
    }

    public void DestroyTutorial()
    {
        if (tutorialUI != null)
        {
            Destroy(tutorialUI.gameObject);
            tutorialUI = null;
        }
    }

    public AchievementNoti AchievementNoti;

    public void Start()
    {
        // Fixes the panel height at 960 and scales the width by aspect ratio in integer math, e.g.
        // 1920×1080 gives 1920*960/1080 = 1706.
        this.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, Screen.width * 960 / Screen.height, 960);
    }

    private static CommonUI instance = null;
    public static CommonUI Instance
    {
        get
        {
            CheckExist();
            return instance;
        }
    }

    public static void CheckExist()
    {
        if (instance == null)
        {
            var commonUI = GameObject.Find(objectName);
            if (commonUI == null)
            {
                commonUI = Object.Instantiate(Resources.Load(path)) as GameObject;
                commonUI.name = objectName;
            }
            instance = commonUI.GetComponent<CommonUI>();
        }
    }
}
