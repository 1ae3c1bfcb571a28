/*
 * Shows the chosen girl's profile beside a scrolling list of date locations, then plays a
 * car-driving overlay before handing control to the girl script panel. The girl comes from the
 * static selectedKey, which another panel writes through SetKey before it switches here, so
 * ShowPanel can read it. Start sets labels and hooks the list's drag event, and ShowPanel
 * refreshes the profile and list each time the panel opens. The start and department-store buttons
 * each launch a coroutine. Each coroutine animates the car across the screen, tells
 * GirlScriptPanel where the girl is going, changes panel and hides the overlay.
 */
using UnityEngine;
using System.Collections;

public class GirlEventLocationPanel : BasePanel
{
    /// <summary>
    /// Format strings for localisation keys: the profile's job and character indices and the list's
    /// location key are put in place of {0}.
    /// </summary>
    readonly string jobKeyFormat = "FavGirl_Job_{0}";
    readonly string characterKeyFormat = "FavGirl_Character_{0}";
    readonly string locationStringKeyFormat = "FavGirl_Location_{0}";
    /// <summary>
    /// Static so SetKey can store it before this panel is shown. ShowPanel, OnClickStartBtn and the
    /// department-store coroutine all read it.
    /// </summary>
    static int selectedKey = 0; // 선택된 소녀 번호

    public GirlEventLocationListUI locationListUI;
    public UITexture girlTexture;
    public UILabel dateStartBtnLabel;
    public UILabel departmentStoreBtnLabel;
    public UILabel profileNameLabel;
    public UILabel profileAgeLabel;
    public UILabel profileJobLabel;
    public UILabel profileCharacter;
    public GameObject CurrentPositionObjs;

    private UIScrollView scrollView;

    public UILabel labelMovingMessage; // 이동중..
    private string locationName = string.Empty;
    /// <summary>
    /// Page-indicator objects, one per list entry. ShowPanel and OnDragFinished index them up to
    /// locationListUI.TotalListCount, so each array needs at least that many elements.
    /// </summary>
    public GameObject[] CurrentPositionObj_Disable = new GameObject[5];
    public GameObject[] CurrentPositionObj_Able = new GameObject[5];

    public static GirlEventLocationPanel Instance { get; private set; }

    /// <summary>
    /// Per-run animation state, reset at the start of each MoveToLocation. dTime is the elapsed
    /// seconds and deltaDot drives the trailing dots.
    /// </summary>
    private float dTime = 0f;
    private float deltaDot = 0f;
    private Vector3 posCar = new Vector3(-320f, 93f, 0f);
    public UISprite spriteMovingMessage;
    public UIPanel blackPanel;
    public UISprite spriteCar;
    public TweenRotation tweenRotationFront;
    public TweenRotation tweenRotationRear;

    protected override void Awake()
    {
        // Other code can reach the live panel through this static property once Awake has run.
        Instance = this;
    }

    protected override void Start()
    {
        dateStartBtnLabel.text = LanguageData.UIString(LanguageKey.FavorGirlEvent_Start_Btn);
        departmentStoreBtnLabel.text = LanguageData.UIString(LanguageKey.FavorGirlEvent_DepartmentStore_Btn);

        // The drag handler is added once, in Start, and is never removed. OnDragFinished then runs
        // after every drag of the location list.
        scrollView = locationListUI.scrollView;
        scrollView.onDragFinished += OnDragFinished;

        // Turns on the first entry of both indicator rows, so the first page shows as current
        // before any drag.
        CurrentPositionObj_Disable[0].SetActive(true);
        CurrentPositionObj_Able[0].SetActive(true);

        // The travel overlay starts hidden. Only the MoveToLocation coroutines switch it on, and
        // each one switches it off again at its end.
        labelMovingMessage.gameObject.SetActive(false);
        spriteMovingMessage.gameObject.SetActive(false);
        blackPanel.gameObject.SetActive(false);
        spriteCar.gameObject.SetActive(false);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        // Init must run first. It fills in the profile for selectedKey, and then the list is built
        // for the same girl.
        Init();
        locationListUI.Init(selectedKey);
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.FavorGirlEvent_Location_Title), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // Shows one inactive-state indicator per list entry. The indicators for entries past
        // TotalListCount keep whatever state they already had.
        for (int i = 0; i < locationListUI.TotalListCount; i++)
        {
            CurrentPositionObj_Disable[i].SetActive(true);
        }
        if (locationListUI.TotalListCount < 6)
        {
            // Centres the indicator row when there are five or fewer entries by shifting it 10
            // units for each missing slot. For example, 3 entries gives 10 * (4 - 2) = 20, and 5
            // entries gives 0.
            CurrentPositionObjs.transform.localPosition = new Vector3(10f * (4 - (locationListUI.TotalListCount - 1)), 0f, 0f);
            DebugEx.Log(CurrentPositionObjs.transform.localPosition.x);
        }
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    private void Init()
    {
        FavGirlListInfozData infoData = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
        _Girl girl;
        // If the player has no record for this girl, a default _Girl is used, so the portrait and
        // grade come from that object's default favour.
        if (UserData.Instance.Girls.ContainsKey(infoData.nGirlIdx))
            girl = UserData.Instance.Girls[infoData.nGirlIdx];
        else
            girl = new _Girl();

        float favorPoint = GameData.girlFavorabilties.GetGradeExp(girl.nFavor);
        // The float from GetGradeExp is cut down to an int and used as the grade for picking the
        // portrait texture. For example, 2.7 becomes grade 2.
        int grade = (int)favorPoint;
        girlTexture.mainTexture = ResourceManager.Instance.LoadFavGirlTexture(infoData.nGirlIdx, grade);

        profileNameLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Name_Format), LanguageData.GirlName(infoData.nGirlIdx));
        profileAgeLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Age_Format), infoData.nAge);

        // Each key is built from the table's string index, for example "FavGirl_Job_3". The
        // localised text is then placed into the profile format.
        string jobKay = string.Format(jobKeyFormat, infoData.nJobStringIdx);
        string characterKay = string.Format(characterKeyFormat, infoData.nCharacterStringIdx);
        profileJobLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Job_Format), LanguageData.FavGirlJobString(jobKay));
        profileCharacter.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Character_Format), LanguageData.FavGirlCharacterString(characterKay));
    }

    public static void SetKey(int key)
    {
        selectedKey = key;
    }

    public void OnDragFinished()
    {
        // The list updates its globalIndex first. The loop below then clears every active
        // indicator and lights only the one at that index.
        locationListUI.OnDragFinished();
        for (int i = 0; i < locationListUI.TotalListCount; i++)
        {
            CurrentPositionObj_Able[i].SetActive(false);
        }
        CurrentPositionObj_Able[locationListUI.globalIndex].SetActive(true);
    }

    public void OnClickStartBtn()
    {
        // The order of the checks matters. First the location key must lie between 1 and Size - 1.
        // Keys from 13 up show a "prepare" popup. Then come the price check, the girl lookup and
        // the cooldown. Each failure shows its own popup and returns before the coroutine starts.
        if (locationListUI.LocationKey <= 0 || locationListUI.LocationKey >= GameData.GirlEventLocationInfoz.Size)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Location_Title),
                LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_SelectDate), null);
            return;
        }

        if (locationListUI.LocationKey >= 13)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_Prepare_Title),
                LanguageData.UIString(LanguageKey.Common_Prepare_Desc), null);
            return;
        }

        FavGirlEventLocationInfozData eventInfo = GameData.GirlEventLocationInfoz.GetEventLocationData(locationListUI.LocationKey);
        // The price is only compared with the player's Money here. This method takes nothing off
        // the balance.
        if (UserData.Instance.Money < eventInfo.nGhemPrice)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Location_Title),
                LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_GhemDesc), null);
            return;
        }

        FavGirlListInfozData infoData = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
        if (infoData == null)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Location_Title),
                LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_GirlDesc), null);
            return;
        }

        // A remaining date time above zero means the girl is still busy, so the trip is blocked.
        if (UserData.Instance.GirlRemainTime(infoData.nGirlIdx) > 0f)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Location_Title),
                LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_RemainDateTime), null);
            return;
        }

        StartCoroutine(MoveToLocation(infoData));
    }

    IEnumerator MoveToLocation(FavGirlListInfozData girlInfoz)
    {
        // The counters are reset so that every trip starts the car from the left edge with no
        // dots.
        deltaDot = 0f;
        dTime = 0f;

        labelMovingMessage.gameObject.SetActive(true);
        spriteMovingMessage.gameObject.SetActive(true);
        blackPanel.gameObject.SetActive(true);
        spriteCar.gameObject.SetActive(true);
        posCar = new Vector3(-350f, 98f, 0f);
        while (posCar.x < 350f)
        {
            dTime += Time.deltaTime;
            // Position follows x = 35 * t² - 350, so the car speeds up from -350. The loop ends
            // once 35 * t² >= 700, which is after about 4.47 seconds (t² = 20).
            posCar.x = 35f * dTime * dTime - 350f;
            deltaDot += 4f * Time.deltaTime;
            spriteCar.transform.localPosition = posCar;
            // The wheel-spin duration starts at 1 second and gets shorter as dTime grows, reaching
            // 0 at 2.8 seconds. Both wheels are set to the same value.
            tweenRotationRear.duration = tweenRotationFront.duration = 1 - dTime / 2.8f;

            // Set Text
            string locationStringKey = string.Format(locationStringKeyFormat, locationListUI.LocationKey);
            locationName = LanguageData.FavGirlLocationString(locationStringKey);
            labelMovingMessage.text = string.Format(LanguageData.UIString(LanguageKey.FavorScript_Moving_Message), locationName);
            // deltaDot grows by 4 each second, so (int)deltaDot % 4 adds 0 to 3 dots and repeats
            // the cycle once a second. For example, deltaDot = 5.3 gives 5 % 4 = 1 dot.
            for (int i = 0; i < (int)deltaDot % 4; i++)
                labelMovingMessage.text += ".";

            yield return null;
        }

        // The destination is handed to GirlScriptPanel before the panel change, so the script
        // panel has it when it opens.
        GirlScriptPanel.SetLocation(girlInfoz.nGirlIdx, locationListUI.LocationKey);
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_SCRIPT);

        // The overlay is switched off only after ChangePanel, so it stays over the screen while
        // the panels swap.
        labelMovingMessage.gameObject.SetActive(false);
        spriteMovingMessage.gameObject.SetActive(false);
        blackPanel.gameObject.SetActive(false);
        spriteCar.gameObject.SetActive(false);
    }

    /// <summary>
    /// This overload uses the same car animation but drives to the shop. It needs no checks and
    /// gets the girl from selectedKey after the animation.
    /// </summary>
    IEnumerator MoveToLocation()
    {
        deltaDot = 0f;
        dTime = 0f;

        labelMovingMessage.gameObject.SetActive(true);
        spriteMovingMessage.gameObject.SetActive(true);
        blackPanel.gameObject.SetActive(true);
        spriteCar.gameObject.SetActive(true);
        posCar = new Vector3(-350f, 98f, 0f);
        while (posCar.x < 350f)
        {
            dTime += Time.deltaTime;
            posCar.x = 35f * dTime * dTime - 350f;
            deltaDot += 4f * Time.deltaTime;
            spriteCar.transform.localPosition = posCar;
            tweenRotationRear.duration = tweenRotationFront.duration = 1 - dTime / 2.8f;

            // Set Text
            string locationStringKey = string.Format(locationStringKeyFormat, locationListUI.LocationKey);
            locationName = LanguageData.FavGirlLocationString(locationStringKey);
            // The moving message names the department store using the button's localised text.
            labelMovingMessage.text = string.Format(LanguageData.UIString(LanguageKey.FavorScript_Moving_Message), LanguageData.UIString(LanguageKey.FavorGirlEvent_DepartmentStore_Btn));
            for (int i = 0; i < (int)deltaDot % 4; i++)
                labelMovingMessage.text += ".";

            yield return null;
        }
        FavGirlListInfozData girlInfoz = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
        // Looked up from the static selectedKey when the animation ends, then passed to SetShop
        // ahead of the panel change.
        GirlScriptPanel.SetShop(girlInfoz.nGirlIdx);
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_SCRIPT);

        labelMovingMessage.gameObject.SetActive(false);
        spriteMovingMessage.gameObject.SetActive(false);
        blackPanel.gameObject.SetActive(false);
        spriteCar.gameObject.SetActive(false);
    }

    public void OnClickDepartmentStoreBtn()
    {
        StartCoroutine(MoveToLocation()); 
    }

}
