/*
 * Runs a visual-novel style scene with a girl character. A static setter (SetScenario, SetLocation
 * or SetShop) records the mode and indices, ShowPanel builds the scene from the game tables, and
 * ShowPanelPostProcess starts either the gift shop or the script player. Play steps through script
 * entries: it types each line, branches on choice buttons and adds up favor and satisfaction until
 * an end entry runs the travel animation and then the result popup. Clicking the popup applies the
 * gains to the girl's record and sends it to the server, and a saved copy is restored if the
 * player cancels after a failed save. Click handlers only set flags, which the coroutines poll
 * each frame, and several handlers ignore input unless state matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class GirlScriptPanel : BasePanel
{
#region Unity component setting
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no panel exists.
	/// </summary>
	public static GirlScriptPanel Instance { get; private set; }


    public GameObject TextBoxObj;
    public GameObject ResultPopupObj;

#region Common components
    public UITexture BGTexture;
    public UITexture GirlTexture;
    public UILabel NameLabel;
    public UILabel TextLabel;
    public GameObject NextMark;
    public Collider BoxBtn;
    public UILabel LocationLabel;
    public UILabel SatisfacationLabel;
#endregion // common components

#region Effect components
    /// <summary>
    /// SelectionBtns and SelectionBtnLabels are paired by index, and at most the smaller of their
    /// lengths in choices is shown. Buttons 0 to 3 report through OnClickSelection0 to
    /// OnClickSelection3.
    /// </summary>
    public UnityEngine.GameObject[] SelectionBtns;
    public UILabel[] SelectionBtnLabels;
    /// <summary>
    /// The nEffectIdx switch in Play uses indexes 0 to 3, so this array needs at least four
    /// entries.
    /// </summary>
    public Animation[] Effects;

    /// <summary>
    /// FavorIcons and FavorEffects are paired by index, and InitGirl lights the first entries up to
    /// the favor grade.
    /// </summary>
    public UISprite[] FavorIcons;
    public UnityEngine.GameObject[] FavorEffects;
    public UIProgressBar FavorExpBar;

    /// <summary>
    /// One icon per 20 points of satisfaction, filled in by InitEvent.
    /// </summary>
    public UISprite[] satisfactionList;
#endregion // effect components
    private readonly string satisfactionOnSpriteName = "ms_love_bt6on";
    private readonly string satisfactionOffSpriteName = "ms_love_bt6off";

#region Popup result components
    public GameObject[] ResultHearts;
    public GameObject ResultLeveltupHeart;
    public UIProgressBar ResultExpbar;
    public UILabel ResultExpValueLabel;
    public GameObject ResultNextObj;

    public FavHeartAni ResultFavHeartAni;
    /// <summary>
    /// Entry i shows grade i + 2 and is lit when the favor grade is at least i + 2. ResultLabelDesc
    /// holds the matching texts, and four of them are written.
    /// </summary>
    public FavHeartAni[] ResultFavHeartAniDesc;
    public UILabel[] ResultLabelDesc;
    public UISprite[] ResultSatisfaction;
#endregion // popup result components

#region gift components
    public GirlEventShopUI ShopUI;
    public UILabel GirlInfoFavorLabel;
    public UILabel GirlInfoSatisfactionLabel;
    public UILabel GiftNormalShopBtnLabel;
    public UILabel GiftPremiumShopBtnLabel;


    public UILabel ResultPopupTitleLabel;
    public UILabel ResultPopupExpLabel;
#endregion gift components

#region Others
    public UILabel labelMovingMessage;
    /// <summary>
    /// Timers for MoveToLocation: dTime drives the car position and deltaDot drives the cycling
    /// dots of the message.
    /// </summary>
    private float dTime;
    private float deltaDot;
    public UISprite spriteMovingMessage;
    public UIPanel blackPanel;
    public GameObject PanelMovingObj;

    public UISprite spriteCar;
    public TweenRotation tweenRotationFront;
    public TweenRotation tweenRotationRear;
    private string locationName = string.Empty;
    /// <summary>
    /// Overwritten with the start point at the beginning of MoveToLocation.
    /// </summary>
    private Vector3 posCar = new Vector3(-320, 93, 0);
#endregion Others
    public GameObject HeartObj;
    public Animation HeartAnimation;
    public UISprite BuffIcon;
    public UILabel BuffLabel;
#endregion

#region private members

    /// <summary>
    /// Script table for the current girl. infozIdx indexes its dataArray, and Play moves it through
    /// entries, jumps and choices.
    /// </summary>
    private GirlScriptInfoz scriptInfoz;
    private GirlEventInfoz eventInfoz;
    private _Girl girl;
    /// <summary>
    /// Copy of girl taken before the results are applied. It is written back if a failed save is
    /// cancelled.
    /// </summary>
    private _Girl savedGirl;
    private int infozIdx;

    /// <summary>
    /// Favor earned during this scene, scaled by the buff ratio. Init resets it, and it is added to
    /// girl.nFavor on submit.
    /// </summary>
    private int gainFavor;

    /// <summary>
    /// satisfaction starts from the value stored for the location and keeps the highest seen, so it
    /// never drops. currSatisfaction starts at 0 and keeps the highest of this run only. Example: a
    /// stored 60 and a run peaking at 40 leave 60 and 40.
    /// </summary>
    private int satisfaction;
    private int currSatisfaction;

    /// <summary>
    /// -1 means the shop was closed without buying; BuyGift sets it to the bought present index.
    /// </summary>
    private int giftIdx = -1;

    /// <summary>
    /// Ghem cost sent with the result. InitEvent sets it from the location data, and it is zeroed
    /// for scenarios, the shop, and gift or event results.
    /// </summary>
    private int needGhem;
    /// <summary>
    /// Blocks a second submit from repeated popup clicks; ShowResultPopup clears it.
    /// </summary>
    private bool resultSended;
    /// <summary>
    /// True while the background fade-out runs. Play waits on it before showing the next-mark.
    /// </summary>
    private bool isMoveBackground = false;

    /// <summary>
    /// Server code for the kind of result, set in OnClickedResultPopup from eventData.nType.
    /// </summary>
    private int eventType = 0;

    private List<GirlScriptInfozData> selections = new List<GirlScriptInfozData>();
    /// <summary>
    /// Index of the clicked choice button, which is also the index into selections.
    /// </summary>
    private int selectionIdx = -1;

    /// <summary>
    /// Result of the init chosen in ShowPanel. When it is false, ShowPanelPostProcess starts no
    /// scene.
    /// </summary>
    private bool success = false;

    /// <summary>
    /// Last favor grade drawn in the result popup.
    /// </summary>
    private int gradePrev;

    /// <summary>
    /// Static so the Set methods can fill them before the panel is shown. InitLocation and
    /// InitGiftEvent also replace eventData, and it is read again when the result is submitted.
    /// </summary>
    private static int girlIdx;
    private static int locationIdx;
    private static GirlEventInfozData eventData;

    /// <summary>
    /// Background index used for the shop in place of an event background.
    /// </summary>
    private static readonly int ShopBGIdx = 29;
    private static string InitAnimName = "Init_GirlScript";
    private static string ShowPanelAnimName = "Show_GirlScript";
    private static string ShowResultAnimName = "Show_GirlScriptResult";
    #endregion private members
	/// <summary>
	/// Publishes this panel as the single Instance.
	/// </summary>
	protected override void Awake() 
	{ 
		Instance = this; 
	}
	
	void OnDestroy()  
	{ 
		Instance = null; 
	}

	/// <summary>
	/// Fills the fixed labels from the language table and shows the left half of the background
	/// texture; background changes in Play swap in the right half.
	/// </summary>
	protected override void Start()  
	{

        GirlInfoFavorLabel.text = LanguageData.UIString(LanguageKey.FavorScript_Favor_Label);
        GirlInfoSatisfactionLabel.text = LanguageData.UIString(LanguageKey.FavorScript_Satisfaction_Label);
        GiftNormalShopBtnLabel.text = LanguageData.UIString(LanguageKey.FavorGift_NormalShop_Btn);
        GiftPremiumShopBtnLabel.text = LanguageData.UIString(LanguageKey.FavorGift_PremiumShop_Btn);
        ResultPopupTitleLabel.text = LanguageData.UIString(LanguageKey.FavorScript_ResultPopup_TitleLabel);
        ResultPopupExpLabel.text = LanguageData.UIString(LanguageKey.FavorScript_ResultPopup_ExpLabel);


        BGTexture.uvRect = new Rect(0,0,0.5f,1);
	}

    /// <summary>
    /// Sent with the result. Dates and gifts set it true, and events set it false.
    /// </summary>
    private bool needCooltime = true;
	/// <summary>
	/// Locks the main menu tabs and the back-panel switch for the scene, then runs the init for the
	/// static type set by a Set method. If no Set method ran, type stays None and success stays
	/// false.
	/// </summary>
	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.EnableTabBtns(false);
		MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
		UserInfoUI.Instance.SetEnable(false);
        success = false;
        if (type == Type.Scenario)
        {
            success = InitScenario();
        }
        else if (type == Type.Location)
        {
            success = InitLocation();
        }
        else if (type == Type.Shop)
        {
            success = InitShop();
        }

        state = State.None;
        BuffIcon.gameObject.SetActive(false);
        BuffLabel.gameObject.SetActive(false);
        // Shows the buff of a type-35 item in use; when several match, the last one in the list
        // wins. Example: an fValue of 1.25 shows +25%. This display checks only the type, while
        // the ratio in Play also checks the end date.
        for (int i = 0; i < UserData.Instance.UseItemList.Count; i++)
        {
            if (UserData.Instance.UseItemList[i] == null)
                continue;
            int itemType = GameData.items.GetType(UserData.Instance.UseItemList[i].Idx);
            if (itemType == 35)
            {
                ItemInfozData data = GameData.items.GetItem(UserData.Instance.UseItemList[i].Idx);
                BuffIcon.spriteName = GlobalVariables.GetItemIconSpriteName(data.nIdx);
                BuffLabel.text = "+" + ((int)(100 * (data.fValue - 1))).ToString() + "%";
                BuffIcon.gameObject.SetActive(true);
                BuffLabel.gameObject.SetActive(true);
            }
        }
    }
	/// <summary>
	/// Gives the tabs and user info back. EnableChangePrevPanel is left to the panel-change
	/// methods.
	/// </summary>
	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.EnableTabBtns(true);
        UserInfoUI.Instance.SetEnable(true);
        state = State.None;
	}

    #region Init panel
    /// <summary>
    /// Resets the shared view and the per-run fields. InitScenario, InitLocation and InitShop each
    /// call it first.
    /// </summary>
    private void Init()
    {
        ShopUI.gameObject.SetActive(false);
        TextBoxObj.SetActive(true);
        ResultPopupObj.SetActive(false);
        animation.Play(InitAnimName);
        BGTexture.uvRect = new Rect(0,0,0.5f,1);
        NextMark.SetActive(false);
        state = State.None;
        boxClicked = false;
        gainFavor = 0;

        resultSended = false;

        HeartObj.SetActive(false);

    }
    /// <summary>
    /// Loads the girl's record, or a fresh record holding only the index when the user has none,
    /// then draws her favor and picks the scene tables. Returns false when either table is missing.
    /// </summary>
    private bool InitGirl(int girlIdx)
    {
        if (UserData.Instance.Girls.ContainsKey(girlIdx))
            girl = UserData.Instance.Girls[girlIdx];
        else
        {
            girl = new _Girl();
            girl.nGirlIdx = girlIdx;
        }

        // The code treats GetGradeExp as grade plus progress: 2.4 lights two icons and fills the
        // bar to 0.4.
        float favorGradeValue = GameData.girlFavorabilties.GetGradeExp(girl.nFavor);
        int favorGrade = (int)favorGradeValue;
        float favorExpValue = favorGradeValue - favorGrade;

        for (int i = 0; i < FavorIcons.Length; i++)
        {
            if (i < favorGrade)
            {
                FavorIcons[i].spriteName = "ms_love_bt4on";
                FavorEffects[i].SetActive(true);
            }
            else
            {
                FavorIcons[i].spriteName = "ms_love_bt4off";
                FavorEffects[i].SetActive(false);
            }
        }
        FavorExpBar.value = favorExpValue;

        FavGirlListInfozData favGirl = GameData.GirlListInfoz.FindFavGirlFromGirlIdx(girlIdx);
        // The portrait needs a grade from 1 to 5, so grade 0 loads grade 1 and grade 7 loads grade
        // 5.
        favorGrade = Mathf.Clamp(favorGrade, 1, 5);
        GirlTexture.mainTexture = ResourceManager.Instance.LoadFavGirlTexture(girlIdx, favorGrade);

        eventInfoz = GameData.girlEvents.GetEventInfoz(girlIdx);
        scriptInfoz = GameData.girlEvents.GetScriptInfoz(girlIdx);

        if (eventInfoz == null || scriptInfoz == null)
        {
            DebugEx.LogError("null infoz");
            return false;
        }

        string girlName = LanguageData.GirlName(girlIdx);
        NameLabel.text = girlName;
        return true;
    }

    /// <summary>
    /// Points the script at the event's first entry and sets the background, location text and ghem
    /// price. It reads satisfaction, so callers must set that first. Example: satisfaction 65
    /// lights 3 icons (65 / 20) and turns the rest off.
    /// </summary>
    private bool InitEvent(GirlEventInfozData eventData)
    {
        if (eventData == null)
        {
            DebugEx.LogError("null eventData");
            return false;
        }

        infozIdx = eventData.nStartScriptIdx;

        TextLabel.text = string.Empty;

        Texture bgTexture = ResourceManager.Instance.LoadGirlEventBG(eventData.nBackground);
        BGTexture.mainTexture = bgTexture;
        BGTexture.transform.localPosition = new Vector3(0, 0, 0);

        FavGirlEventLocationInfozData locationData = GameData.GirlEventLocationInfoz.GetEventLocationData(eventData.nBackground);

        if (locationData != null)
        {
            LocationLabel.text = LanguageData.FavGirlLocationString(locationData.nLocationStringIdx);
            needGhem = locationData.nGhemPrice;
        }
        else
        {
            LocationLabel.text = string.Empty;
            needGhem = 0;
        }

        int index = 0;
        for (; index < satisfaction/20; index++)
        {
            satisfactionList[index].spriteName = satisfactionOnSpriteName;
        }
        for (; index < satisfactionList.Length; index++)
        {
            satisfactionList[index].spriteName = satisfactionOffSpriteName;
        }

        return true;
    }
    #endregion Init panel

	/// <summary>
	/// Stores a preset event for the next ShowPanel. A Set method must run before the panel is
	/// shown, because ShowPanel reads only these static fields.
	/// </summary>
	public static void SetScenario(int girlIdx, GirlEventInfozData eventData)
	{
		type = Type.Scenario;
		GirlScriptPanel.girlIdx = girlIdx;
		GirlScriptPanel.eventData = eventData;
	}

    /// <summary>
    /// InitLocation picks the event later from the location, the favor grade and the visit count.
    /// </summary>
    public static void SetLocation(int girlIdx, int locationIdx)
    {
        type = Type.Location;
        GirlScriptPanel.girlIdx = girlIdx;
        GirlScriptPanel.locationIdx = locationIdx;
    }

    /// <summary>
    /// The shop path picks its events only after a gift is bought.
    /// </summary>
    public static void SetShop(int girlIdx)
    {
        type = Type.Shop;
        GirlScriptPanel.girlIdx = girlIdx;
    }

    enum Type
    {
        None = -1,
        Scenario = 0,
        Location = 1,
        Shop = 2,
    }

	/// <summary>
	/// Persists across showings; each Set method overwrites it.
	/// </summary>
	private static Type type = Type.None;
    
	/// <summary>
	/// Loads the satisfaction stored under nIdx plus the background index, e.g. nIdx7, before
	/// InitEvent draws its icons. needGhem is zeroed after InitEvent, so a scenario costs nothing
	/// even at a priced location.
	/// </summary>
	private bool InitScenario()
	{
		Init();

		if (!InitGirl(girlIdx))
        {
            DebugEx.Log("Error: Init Girl");
			return false;
        }

        string locationKey = string.Format("nIdx{0}", eventData.nBackground);
        satisfaction = 0;
        currSatisfaction = 0;
        if (girl.GirlDate.ContainsKey(locationKey))
        {
            satisfaction = girl.GirlDate[locationKey].nValue;
        }
        SatisfacationLabel.text = string.Format("{0}%", satisfaction);

		if (!InitEvent(eventData))
        {
            DebugEx.Log("Error: Init Event");
			return false;
        }

        needGhem = 0;

        return true;
	}

    /// <summary>
    /// Reads the visit count and satisfaction stored for the location, then asks the event table
    /// for the event matching girl, favor grade, count and location. It stores the result in the
    /// static eventData used at submit time, and the location price from InitEvent stays in
    /// needGhem.
    /// </summary>
    private bool InitLocation()
    {
        Init();

        if (!InitGirl(girlIdx))
        {
            return false;
        }

        int favorGrade = GameData.girlFavorabilties.GetGrade(girl.nFavor);

        string locationKey = string.Format("nIdx{0}", locationIdx);

        int locationCount = 0;
        satisfaction = 0;
        currSatisfaction = 0;
        if (girl.GirlDate.ContainsKey(locationKey))
        {
            locationCount = girl.GirlDate[locationKey].nCount;
            satisfaction = girl.GirlDate[locationKey].nValue;

        }
        SatisfacationLabel.text = string.Format("{0}%", satisfaction);

        eventData = GameData.girlEvents.GetEventForLocation(girlIdx, favorGrade, locationCount, locationIdx);

        if (!InitEvent(eventData))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Picks the event for a bought gift from the favor grade and how often that gift was given
    /// before. It does not reset satisfaction, so InitEvent draws the 0 left by InitShop.
    /// </summary>
    private bool InitGiftEvent(int giftIdx)
    {
        int favorGrade = GameData.girlFavorabilties.GetGrade(girl.nFavor);

        string giftKey = string.Format("nIdx{0}", giftIdx);

        int giftCount = 0;
        if (girl.GirlGift.ContainsKey(giftKey))
        {
            giftCount = girl.GirlGift[giftKey].nCount;
        }

        eventData = GameData.girlEvents.GetEventForGift(girl.nGirlIdx, favorGrade, giftCount, giftIdx);

        if (!InitEvent(eventData))
        {
            return false;
        }

        return true;
    }



    /// <summary>
    /// Sets up the shop scene with the shop background and opens ShopUI. ShowPanelPostProcess takes
    /// an active ShopUI as the sign to run PlayGiftShop.
    /// </summary>
    private bool InitShop()
    {
        Init();

        if (!InitGirl(girlIdx))
        {
            return false;
        }

        TextLabel.text = string.Empty;

        Texture bgTexture = ResourceManager.Instance.LoadGirlEventBG(ShopBGIdx);
        BGTexture.mainTexture = bgTexture;
        BGTexture.transform.localPosition = new Vector3(0, 0, 0);

        FavGirlEventLocationInfozData locationData = GameData.GirlEventLocationInfoz.GetEventLocationData(ShopBGIdx);

        if (locationData != null)
        {
            LocationLabel.text = LanguageData.FavGirlLocationString(locationData.nLocationStringIdx);
        }
        else
        {
            LocationLabel.text = string.Empty;
        }

        needGhem = 0;


        satisfaction = 0;
        currSatisfaction = 0;

        ShopUI.gameObject.SetActive(true);
        ShopUI.Init(girlIdx);

        return true;
    }


	/// <summary>
	/// Waits for the show animation and a 0.2 s pause, then starts the shop or the script depending
	/// on which init ran.
	/// </summary>
	public override IEnumerator ShowPanelPostProcess()
	{
        animation.Play(ShowPanelAnimName);

        while (animation.isPlaying)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        // When init fails, no scene plays and the panel stays open, with the tabs and back
        // enabled again so the player can leave it.
        if (!success)
        {
            DebugEx.LogError("Event Init Error");
            MainMenuPanelManager.Instance.EnableTabBtns(true);
            MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        }
        else if (ShopUI.gameObject.activeSelf)
        {
            StartCoroutine(PlayGiftShop());
        }
        else
        {
            StartCoroutine(Play());    
        }

        yield return null;
	}
	
    #region Show pannel event
    /// <summary>
    /// Tells the click handlers which input counts: box clicks in PlayText and WaitText, shop close
    /// and item buys in WaitShop, and result submission in End.
    /// </summary>
    enum State
    {
        None,
        PlayText,
        WaitText,
        WaitSelect,
        WaitShop,
        End,
    }
    State state = State.None;

    /// <summary>
    /// Types textStr one character per 0.04 s, about 25 per second, and at most one character per
    /// frame. A box click while typing shows the whole line and clears the flag, so the same click
    /// does not also pass the WaitText pause that follows.
    /// </summary>
    private IEnumerator ShowText(string textStr)
    {
        TextLabel.text = string.Empty;

        NextMark.SetActive(false);
        int max = textStr.Length;
        int now = 0;

        float time = 0;
        float tick = 0.04f;
        state = State.PlayText;
        while (now < max)
        {
            time += Time.deltaTime;
            if (time > tick)
            {
                time -= tick;
                now++;
            }
            if (boxClicked)
            {
                now = max;
                boxClicked = false;
            }

            TextLabel.text = textStr.Substring(0, now);

            yield return null;
        }
    }
    
    /// <summary>
    /// Shows the greeting from the gift event looked up with count 0 and gift 0, then waits in
    /// WaitShop until BuyGift or the close button sets shopItemBuy. A close (giftIdx below 0) shows
    /// the line from gift -1, waits for one click and leaves. A purchase loads the gift event and
    /// hands over to Play.
    /// </summary>
    private IEnumerator PlayGiftShop()
    {
        int favorGrade = GameData.girlFavorabilties.GetGrade(girl.nFavor);
        GirlEventInfozData inEvent = GameData.girlEvents.GetEventForGift(girl.nGirlIdx, favorGrade, 0, 0);
        string inText = string.Empty;
        if (inEvent != null)
        {
            inText = LanguageData.GirlScriptString(girl.nGirlIdx, inEvent.nStartScriptIdx);
        }
        else
        {
            DebugEx.LogError("null event");
        }

        yield return StartCoroutine(ShowText(inText));

        state = State.WaitShop;
        shopItemBuy = false;
        while (!shopItemBuy)
        {
            yield return null;
        }

        if (giftIdx < 0)
        {
            ShopUI.gameObject.SetActive(false);

            GirlEventInfozData outEvent = GameData.girlEvents.GetEventForGift(girl.nGirlIdx, favorGrade, 0, -1);
            string outText = string.Empty;
            if (outEvent != null)
            {
                outText = LanguageData.GirlScriptString(girl.nGirlIdx, outEvent.nStartScriptIdx);
            }
            else
            {
                DebugEx.LogError("null event");
            }

            yield return StartCoroutine(ShowText(outText));
            state = State.End;
            NextMark.SetActive(true);
            state = State.WaitText;
            while (true)
            {
                if (boxClicked)
                {
                    boxClicked = false;
                    break;
                }
                yield return null;
            }

            ChangePanelToGirlEvent();
            yield break;
        }

        ShopUI.gameObject.SetActive(false);

        // If no event exists for the gift, an error popup leads back to the girl event panel.
        if (!InitGiftEvent(giftIdx))
        {
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.FavorScript_EventInfozError_Title),
                LanguageData.UIString(LanguageKey.FavorScript_EventInfozError_Desc),
                null,
                delegate
                { 
                    ChangePanelToGirlEvent();
                });

            yield break;
        }

        StartCoroutine(Play());
    }

    /// <summary>
    /// Runs the script from infozIdx until an entry with nType 1. Each pass handles one entry.
    /// Choices jump straight to their target without a click. Other lines type out, wait for the
    /// background fade and a click, then move on: nType 4 jumps to nJumpScriptIdx, and any other
    /// value goes to the next entry.
    /// </summary>
    private IEnumerator Play()
    {
        yield return new WaitForSeconds(0.2f);

        float favorRatio = 1.0f;

        // Buff ratios add up. Two active type-35 items worth 1.2 and 1.3 give 1 + 0.2 + 0.3 = 1.5.
        // Expired items, and items missing from the item table, are skipped.
        System.DateTime nowTime = LAUtils.CurrentDateTime;
        for (int i = 0; i < UserData.Instance.UseItemList.Count; i++)
        {
            ItemInfozData itemData = GameData.items.GetItem(UserData.Instance.UseItemList[i].Idx);
            System.DateTime endTime = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.UseItemList[i].EndDate);
            if (itemData != null && itemData.nItemType == 35 && endTime >= nowTime)
            {
                favorRatio += itemData.fValue - 1;
            }
        }

        while (true)
        {
            #region show text
            NextMark.SetActive(false);
            // infozIdx must stay within dataArray; it comes from the event's start index, from
            // jump targets and from stepping forward.
            GirlScriptInfozData infozData = scriptInfoz.dataArray[infozIdx];
        	string textStr = LanguageData.GirlScriptString(girl.nGirlIdx, infozIdx);

			// update background 
            if (infozData.nBgDirection != 0)
            {
                // Fades the background to 35% alpha over 0.25 s, then the callback switches to the
                // right half of the texture and fades back to full.
                TweenColor bgGhangeTeweenColor = TweenColor.Begin(BGTexture.gameObject, 0.25f, new Color(1, 1, 1, 0.35f));
                // Clearing first leaves exactly one callback on the shared tween.
                bgGhangeTeweenColor.onFinished.Clear();

                isMoveBackground = true;
                EventDelegate.Add(bgGhangeTeweenColor.onFinished, delegate()
                {
                    isMoveBackground = false;
                    BGTexture.uvRect = new Rect(0.5f, 0, 0.5f, 1);
                    TweenColor tmp = TweenColor.Begin(BGTexture.gameObject, 0.25f, new Color(1, 1, 1, 1));
                });
            }

			// npc or selection
            if (infozData.nSpeaker == 0)
            {
                // NPC
            }
            else if (infozData.nSpeaker == 1)
            {
                //PC
                textStr = string.Format("[{0}]", textStr);
            }
            else if (infozData.nSpeaker == 2)
            {
                // object
                textStr = string.Format("({0})", textStr);
            }
            else if (infozData.nSpeaker == 3)
            {
				// Gathers consecutive choice entries. infozIdx ends on the first entry after them,
				// but the chosen jump target replaces it.
				selections.Clear();
                // selectiopn
                while (infozData.nSpeaker == 3)
                {
                    selections.Add(infozData);
                    infozIdx++;
                    infozData = scriptInfoz.dataArray[infozIdx];
					if (infozData == null)
						break;
                }
				
                // Shows only as many choices as there are both buttons and labels.
                int count = Mathf.Min(new int[] { selections.Count, SelectionBtns.Length, SelectionBtnLabels.Length });
                float btnDist = 100;
                for (int i = 0; i < count; i++)
                {
					SelectionBtnLabels[i].text = LanguageData.GirlScriptString(girl.nGirlIdx, selections[i].nIdx);
					
                    SelectionBtns[i].SetActive(true);
					// Centers the buttons vertically, 100 apart: three choices sit at y = 100, 0
					// and -100.
					SelectionBtns[i].transform.localPosition = new Vector3(0, (count - 1) * btnDist / 2 - i * btnDist, 0);
                }

                selectionClicked = false;
                // Waits for OnClickSelection, which sets selectionIdx to the button's index.
                while (!selectionClicked)
                {
                    yield return null;
                }

                infozIdx = selections[selectionIdx].nJumpScriptIdx;
                // The cast truncates: 7 favor with a 1.5 ratio adds 10.
                gainFavor += (int)(selections[selectionIdx].nAddFavorability * favorRatio);
                if (satisfaction < selections[selectionIdx].nSatisfaction)
                {
                    satisfaction = selections[selectionIdx].nSatisfaction;
                }

                for (int i = 0; i < SelectionBtns.Length; i++)
                {
                    SelectionBtns[i].SetActive(false);
                }

                if (currSatisfaction < selections[selectionIdx].nSatisfaction)
                {
                    currSatisfaction = selections[selectionIdx].nSatisfaction;
                }
                // Restarts at the jump target at once, so choice entries are never typed as a
                // line.
                continue;
            }

            // show effect
            if (infozData.nEffectIdx == 1)
            {
                Effects[0].Play();
                Effects[1].Stop();
                Effects[2].Stop();
                Effects[3].Stop();
            }
            else if (infozData.nEffectIdx == 2)
            {
                Effects[0].Stop();
                Effects[1].Play();
                Effects[2].Stop();
                Effects[3].Stop();
            }
            else if (infozData.nEffectIdx == 3)
            {
                Effects[0].Stop();
                Effects[1].Stop();
                Effects[2].Play();
                Effects[3].Stop();
            }
            else if (infozData.nEffectIdx == 99)
            {
                Effects[0].Stop();
                Effects[1].Stop();
                Effects[2].Stop();
                Effects[3].Play();
            }
            else
            {
                Effects[0].Stop();
                Effects[1].Stop();
                Effects[2].Stop();
                Effects[3].Stop();
            }

            gainFavor += (int)(infozData.nAddFavorability * favorRatio);
            if (satisfaction < infozData.nSatisfaction)
            {
                satisfaction = infozData.nSatisfaction;
            }

            if (currSatisfaction < infozData.nSatisfaction)
            {
                currSatisfaction = infozData.nSatisfaction;
            }
            yield return StartCoroutine(ShowText(textStr));


            // Holds the next-mark until the fade-out has finished and the background has switched.
            while (isMoveBackground)
            {
                yield return null;
            }

            
            NextMark.SetActive(true);
            state = State.WaitText;
            while (true)
            {
                if (boxClicked)
                {
                    boxClicked = false;
                    break;
                }
                yield return null;
            }
            #endregion show text

            // nType 1 ends the scene. State End lets the result popup accept its click once it is
            // shown.
            if (infozData.nType == 1)
            {
                state = State.End;
                StartCoroutine(MoveToLocation());
                // show result popup
                yield break;
            }
            else if (infozData.nType == 4)
            {
                infozIdx = infozData.nJumpScriptIdx;
            }
            else
            {
                infozIdx++;
            }
        }
    }
    #endregion Show pannel event

    #region ResultPopup
    /// <summary>
    /// Counts favor up from girl.nFavor to nFavor + gainFavor over 0.75 s, lighting heart
    /// descriptions and the bar as it goes. The popup collider stays off until the count ends, so a
    /// click cannot submit early.
    /// </summary>
    private IEnumerator ShowResultPopup()
    {
        Color enabledColor = new Color(1, 1, 1);
        Color disabledColor = new Color(0.5f, 0.5f, 0.5f);

        GirlScriptInfozData infozData = scriptInfoz.dataArray[infozIdx];

        resultSended = false;

		int favorNow = girl.nFavor;
        ResultExpValueLabel.text = gainFavor.ToString();
        ResultNextObj.SetActive(false);
        ResultPopupObj.collider.enabled = false;
        float grade = GameData.girlFavorabilties.GetGradeExp(favorNow);

        InitResultPopupFavor(grade);

        animation.Play(ShowResultAnimName);

        while (animation.isPlaying)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);
        // The heart object is shown only if its animation is not already running.
        if (!HeartAnimation.isPlaying)
        {
            HeartObj.SetActive(true);    
        }


        float timeMax = 0.75f;
        float time = 0;
        while (time < timeMax)
        {
            time += Time.deltaTime;
            // Example: with gainFavor 30, the display shows 10 gained at 0.25 s.
            int gainNow = (int)(gainFavor * time / timeMax);

            grade = GameData.girlFavorabilties.GetGradeExp(favorNow + gainNow);

            for (int i = 0; i < ResultFavHeartAniDesc.Length; i++)
            {
                if (i < (int)grade - 1)
                {
                    ResultFavHeartAniDesc[i].Enable();
                    ResultLabelDesc[i].color = enabledColor;
                }
                else
                {
                    ResultFavHeartAniDesc[i].Disable();
                    ResultLabelDesc[i].color = disabledColor;
                }
            }

            UpdateResultPopupFavor(grade);
            yield return null;
        }

        // The last frame can land short of or past timeMax, so the exact total is drawn here.
        grade = GameData.girlFavorabilties.GetGradeExp(favorNow + gainFavor);
        UpdateResultPopupFavor(grade);

        ResultPopupObj.collider.enabled = true;
        ResultNextObj.SetActive(true);
	}

    /// <summary>
    /// Stops and hides the scene effects and draws the starting grade and bar. It lights one
    /// satisfaction icon per 20 points, capped at the icon count, so 100 gives 5. Descriptions for
    /// grades 2 to 5 are lit when the current grade reaches them; grade 3 lights the first two.
    /// </summary>
    void InitResultPopupFavor(float value)
    {
        Color originColor = new Color(1,1,1);
        Color disabledColor   = new Color(0.5f, 0.5f, 0.5f);
        int favorGrade = (int)value;
        for (int i = 0; i < Effects.Length; i++)
        {
            Effects[i].Stop();
            Effects[i].gameObject.SetActive(false);
        }
        gradePrev = favorGrade;
        float favorExp = value - favorGrade;
        ResultExpbar.value = favorExp;
        ResultLeveltupHeart.SetActive(false);

        int favorGrade2 = (int)GameData.girlFavorabilties.GetGradeExp(girl.nFavor);
        ResultFavHeartAni.SetLevel(favorGrade2);
        DebugEx.Var(favorGrade2);

        int personalGasugi = 0;
        string locationKey = string.Format("nIdx{0}", eventData.nBackground);
        personalGasugi = satisfaction;
        personalGasugi /= 20;
        DebugEx.Var(personalGasugi);

        int index = 0;
        for (; index < Mathf.Min(personalGasugi, ResultSatisfaction.Length); index++)
        {
            ResultSatisfaction[index].spriteName = satisfactionOnSpriteName;
        }
        for (; index < ResultSatisfaction.Length; index++)
        {
            ResultSatisfaction[index].spriteName = satisfactionOffSpriteName;
        }

        for (int i = 0; i < ResultFavHeartAniDesc.Length; i++)
        {
            ResultFavHeartAniDesc[i].SetLevel(i + 2);
            if (i < favorGrade2 - 1)
            {
                ResultFavHeartAniDesc[i].Enable();
                ResultLabelDesc[i].color = originColor;
            }
            else
            {
                ResultFavHeartAniDesc[i].Disable();
                ResultLabelDesc[i].color = disabledColor;
            }
        }
        ResultLabelDesc[0].text = LanguageData.UIString(LanguageKey.FavResult_Eff_Lvl2);
        ResultLabelDesc[1].text = LanguageData.UIString(LanguageKey.FavResult_Eff_Lvl3);
        ResultLabelDesc[2].text = LanguageData.UIString(LanguageKey.FavResult_Eff_Lvl4);
        ResultLabelDesc[3].text = LanguageData.UIString(LanguageKey.FavResult_Eff_Lvl5);
    }

    /// <summary>
    /// Moves the bar to the fraction part of value and records the new grade in gradePrev.
    /// </summary>
    void UpdateResultPopupFavor(float value)
    {
        int favorGrade = (int)value;
        float favorExp = value - favorGrade;
        ResultExpbar.value = favorExp;
        if (gradePrev < favorGrade)
        {
            for (int i = gradePrev; i < favorGrade; i++)
            {
                if (i >= ResultHearts.Length)
                    break;
            }
            gradePrev = favorGrade;
        }
        if (gradePrev > favorGrade)
        {
            for (int i = favorGrade; i < gradePrev; i++)
            {
                if (i >= ResultHearts.Length)
                    break;
            }
            gradePrev = favorGrade;
        }
    }
    #endregion ResultPopup

    #region OnClick functions
    /// <summary>
    /// Set only in PlayText or WaitText. The coroutine that consumes it clears it.
    /// </summary>
    private bool boxClicked;
    public void OnClickBox() 
    {
        if (state == State.PlayText)
        {
            boxClicked = true;
        }
        if (state == State.WaitText)
        {
            boxClicked = true;
        }
    }

    /// <summary>
    /// Polled by Play; OnClickSelection sets it together with selectionIdx.
    /// </summary>
    private bool selectionClicked;
    private static CommonPopup.OnCallBack ada;

    public void OnClickSelection0() { OnClickSelection(0); }
    public void OnClickSelection1() { OnClickSelection(1); }
    public void OnClickSelection2() { OnClickSelection(2); }
    public void OnClickSelection3() { OnClickSelection(3); }
    /// <summary>
    /// Not gated by state; Play resets selectionClicked before each wait.
    /// </summary>
    void OnClickSelection(int idx)
    {
        selectionIdx = idx;
        selectionClicked = true;
    }

    /// <summary>
    /// Applies the run to the girl's record and sends it, at most once per result and only in state
    /// End. eventData.nType picks what is recorded. 2 is a date (server type 1) that counts the
    /// visit and keeps the higher satisfaction. 0 is a gift (server type 2) that counts the
    /// present. 1 is an event (server type 0) that is counted without a cooldown.
    /// </summary>
    public void OnClickedResultPopup()
    {
        if (resultSended)
            return;

        resultSended = true;
        if (state == State.End)
        {
            // A copy of the record as it was, for a save that fails and is cancelled.
            savedGirl = new _Girl();
            savedGirl.DeserializeField(Json.Deserialize(girl.ToString()) as IDictionary);

            // result
            girl.nFavor += gainFavor;

            if (eventData.nType == 2)
            {
                eventType = 1;

                girl.nLastLocationIdx = eventData.nBackground;

                int locationIdx = eventData.nBackground;
                string locationKey = string.Format("nIdx{0}", locationIdx);
                if (girl.GirlDate.ContainsKey(locationKey))
                {
                    girl.GirlDate[locationKey].nCount++;
                    // Keeps the best satisfaction per location, so a lower run does not lower it.
                    if (girl.GirlDate[locationKey].nValue < satisfaction)
                    {
                        girl.GirlDate[locationKey].nValue = satisfaction;
                    }
                }
                else
                {
                    // A first visit creates the entry with count 1.
                    girl.GirlDate.Add(locationKey, new _GirlDate());
                    girl.GirlDate[locationKey].nLocationIdx = locationIdx;
                    girl.GirlDate[locationKey].nValue = satisfaction;
                    girl.GirlDate[locationKey].nCount = 1;
                }
				needCooltime = true;
            }
            else if (eventData.nType == 0)
            {
                eventType = 2;

                int giftIdx = eventData.nPresentIdx;
                girl.nLastGiftIdx = giftIdx;

                string giftKey = string.Format("nIdx{0}", giftIdx);
                if (girl.GirlGift.ContainsKey(giftKey))
                {
                    girl.GirlGift[giftKey].nCount++;
                }
                else
                {
                    girl.GirlGift.Add(giftKey, new _GirlGift());
                    girl.GirlGift[giftKey].nGiftIdx = giftIdx;
                    girl.GirlGift[giftKey].nCount = 1;
                }
				
                needGhem = 0;
                needCooltime = true;
            }
            else if (eventData.nType == 1)
            {
                eventType = 0;

                int eventIdx = eventData.nIdx;
                girl.nLastEventIdx = eventIdx;

                string eventKey = string.Format("nIdx{0}", eventIdx);
                if (girl.GirlEvent.ContainsKey(eventKey))
                {
                    girl.GirlEvent[eventKey].nCount++;
                }
                else
                {
                    girl.GirlEvent.Add(eventKey, new _GirlEvent());
                    girl.GirlEvent[eventKey].nEventIdx = eventIdx;
                    girl.GirlEvent[eventKey].nCount = 1;
                }
				
                needGhem = 0;
                needCooltime = false;
            }

            SendResult();
        }
    }

    /// <summary>
    /// Sends the updated record with the ghem cost and the cooldown flag, showing a spinner until
    /// the reply. On success, an event result (nType 1) returns to the main panel and other results
    /// go to the girl event panel.
    /// </summary>
    void SendResult()
    {
        LoadingSpinner.Instance.Show();
		NetworkManager.UpdateGirl(eventType, girl.nGirlIdx, needGhem, needCooltime, girl, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_Update_Girl resp = p as MSGSM_Update_Girl;

			if (resp == null || !resp.MSGHeader.bResult)
			{
				// On failure, retry calls SendResult again with the same state, and cancel puts the
				// girl's record back as it was and leaves for the girl event panel without saving.
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Favor_NetworkError_Title), LanguageData.UIString(LanguageKey.FavorScript_NetworkError_Desc), SendResult, delegate {
					if (UserData.Instance.Girls.ContainsKey(girl.nGirlIdx))
						UserData.Instance.Girls[girl.nGirlIdx] = savedGirl;
					ChangePanelToGirlEvent();
				}, false);
				return;
			}

			if (eventData.nType == 1)
			{
				ChangePanelToMain();
			}
			else
			{
				ChangePanelToGirlEvent();
			}
		});
    }

    /// <summary>
    /// Rebuilds the stack with only the main panel under it, so backing out of the girl event panel
    /// leads to main.
    /// </summary>
    void ChangePanelToGirlEvent()
    {
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.StackClear();
        MainMenuPanelManager.Instance.AddToStack(PanelNames.PANEL_MAIN);
        MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_GIRL_EVENT);
    }

    /// <summary>
    /// Clears the stack, shows the main panel and frees the back switch that ShowPanel locked.
    /// </summary>
    void ChangePanelToMain()
    {
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.StackClear();
        MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
    }

    /// <summary>
    /// Acts only in WaitShop: it wakes PlayGiftShop with giftIdx -1, so the closing line plays.
    /// </summary>
    public void OnClickedShopCloseBtn()
    {
        if (state == State.WaitShop)
        {
            shopItemBuy = true;
            giftIdx = -1;
        }
    }

    /// <summary>
    /// PlayGiftShop polls it; a successful BuyGift or closing the shop sets it.
    /// </summary>
    private bool shopItemBuy;
    /// <summary>
    /// Refuses cash items once the user's cash gift count reaches the limit for the VIP level.
    /// Otherwise a confirm popup checks cash for cash items and ghem (Money) for the rest before
    /// buying; cancel does nothing.
    /// </summary>
    public void ItemClicked(FavGirlDetailPresentInfozData detailData)
    {
        if (state != State.WaitShop)
        {
            return;
        }

        if (detailData.nSalesCash > 0 && UserData.Instance.GirlCashGiftCnt >= GameData.VIPLevels.GetGirlCashGiftCnt(UserData.Instance.VIPLevel))
        {
            CommonPopup.Instance.SetPopup(
				LanguageData.UIString(LanguageKey.FavorGift_Max_GiftCount_PopupTitle),
				LanguageData.UIString(LanguageKey.FavorGift_Max_GiftCount_PopupDesc),
				null,
				null);
			return;
        }

		FavGirlPresentInfozData presentData = GameData.GirlPresents.GetPresent(detailData.nPresentIdx);

		string popupTitle = LanguageData.UIString(LanguageKey.FavorGift_Common_PopupTitle);
		string popupDesc = string.Format(LanguageData.UIString(LanguageKey.FavorGift_BuyGift_PopupDesc), LanguageData.GirlPresentString(presentData.nPresentStringIdx));

		CommonPopup.Instance.SetPopup
		(
			popupTitle, 
			popupDesc, 
			delegate 
			{
				if (detailData.nSalesCash > 0)
				{
					if (detailData.nSalesCash > UserData.Instance.Cash)
					{
						CommonPopup.Instance.SetPopup(popupTitle, LanguageData.UIString(LanguageKey.FavorGift_InsufficientCash_PopupDesc), null, null);
					}
					else
					{
						BuyGift(detailData);
					}
				}
				else
				{
					if (detailData.nSalesGhem > UserData.Instance.Money)
					{
						CommonPopup.Instance.SetPopup(popupTitle, LanguageData.UIString(LanguageKey.FavorGift_InsufficientGhem_PopupDesc), null, null);
					}
					else
					{
						BuyGift(detailData);
					}
				}
			}, 
			delegate 
			{ 
				return;
			}
		);
    }

    /// <summary>
    /// Buys the present on the server. On success it hides the shop and sets giftIdx and
    /// shopItemBuy, so PlayGiftShop loads the gift event. Failure offers a retry with the same item
    /// or a return to the girl event panel.
    /// </summary>
    public void BuyGift(FavGirlDetailPresentInfozData detailData)
    {
        LoadingSpinner.Instance.Show();

		NetworkManager.PresentGirl(detailData.nIdx, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_Shop_Buy_Girl_Present resp = p as MSGSM_Shop_Buy_Girl_Present;

			if (resp == null || !resp.MSGHeader.bResult)
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Favor_NetworkError_Title), LanguageData.UIString(LanguageKey.FavorGift_NetworkError_Desc), delegate { BuyGift(detailData); }, ChangePanelToGirlEvent, false);
				return;
			}

			ShopUI.gameObject.SetActive(false);

			shopItemBuy = true;
			giftIdx = detailData.nPresentIdx;
		});
    }

    /// <summary>
    /// Routes back to the shop close, which acts only in WaitShop.
    /// </summary>
    public override bool TapBackButton()
    {
        OnClickedShopCloseBtn();
        return false;
    }

    /// <summary>
    /// Drives the car leftward from x = 350 on x = 350 - 35t², reaching -350 at t² = 20, about 4.5
    /// s, then hides the overlay and starts the result popup. The message shows 0 to 3 trailing
    /// dots, one full cycle per second, since deltaDot grows by 4 per second.
    /// </summary>
    IEnumerator MoveToLocation()
    {
        deltaDot = 0;
        dTime = 0;
        PanelMovingObj.SetActive(true);
        labelMovingMessage.gameObject.SetActive(true);
        spriteMovingMessage.gameObject.SetActive(true);
        blackPanel.gameObject.SetActive(true);
        spriteCar.gameObject.SetActive(true);
        posCar = new Vector3(350, 98, 0);
        while (posCar.x > -350)
        {
            dTime += Time.deltaTime;
            posCar.x = -35 * dTime * dTime + 350;
            deltaDot += 4.0f * Time.deltaTime;
            spriteCar.transform.localPosition = posCar;
            // The wheel tween gets shorter as time runs: duration 1 at the start, 0.5 at 1.4 s.
            tweenRotationRear.duration = tweenRotationFront.duration = 1 - dTime / 2.8f;

            labelMovingMessage.text = string.Format(LanguageData.UIString(LanguageKey.FavorScript_Moving_Message), LanguageData.UIString(LanguageKey.FavorGirlEvent_Home));
            for (int i = 0; i < ((int)(deltaDot) % 4); i++)
            {
                labelMovingMessage.text += ".";
            }
            yield return null;
        }

        labelMovingMessage.gameObject.SetActive(false);
        spriteMovingMessage.gameObject.SetActive(false);
        blackPanel.gameObject.SetActive(false);
        spriteCar.gameObject.SetActive(false);
        StartCoroutine(ShowResultPopup());
    }
    #endregion OnClick functions
}
