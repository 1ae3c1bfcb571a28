/*
 * Runs the main-menu scene's panel navigation. One panel is shown at a time under PanelRootObj,
 * and every switch goes through the ChangePanelWithAnim coroutine. That coroutine loads the prefab
 * from Resources or reuses one parked in keepPanels, fades and hides the old panel, picks music,
 * shows the new one, and only then updates history. lockChangePanel keeps switches from
 * overlapping, and the isPrev and withoutStack flags, set just before a switch, decide whether
 * history is popped, left alone or pushed. Start chooses the first panel from GlobalVariables and
 * often seeds history by hand, while Update maps Escape to popups and back navigation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuPanelManager : MonoBehaviour
{
    /// <summary>
    /// Number of tab buttons that SelectTab walks. TabBtns must hold at least this many entries, or
    /// the loop throws IndexOutOfRangeException.
    /// </summary>
    private static readonly int TabBtnCount = 6;

    /// <summary>
    /// Clip names played on the Fade object's legacy Animation component when a panel switch begins
    /// and ends.
    /// </summary>
    private static string FadeOutAnimName = "FadeOut";
    private static string FadeInAnimName = "FadeIn";

    /// <summary>
    /// Panels parked by ChangePanelWithoutDestroy, keyed by panel name. ChangePanelWithAnim removes
    /// an entry when it reuses it, so a parked panel comes back with its state instead of being
    /// reloaded from Resources.
    /// </summary>
    private Dictionary<string, BasePanel> keepPanels = new Dictionary<string, BasePanel>();
    /// <summary>
    /// Back-navigation history of panel keys, where the top is the panel ChangePrevPanel returns
    /// to. It changes only through the bookkeeping at the end of ChangePanelWithAnim, StackClear,
    /// AddToStack, and the clears in Update and ChangePrevPanel.
    /// </summary>
    private Stack<string> prevPanelStack = new Stack<string>();
    /// <summary>
    /// Set in Awake, so it is available to every Start. This class's own network callbacks also go
    /// through it.
    /// </summary>
    public static MainMenuPanelManager Instance { get; private set; }

    public GameObject PanelRootObj;

    public UICamera panelCamera;

    public MainMenuTabBtn[] TabBtns;
    public CommonTitleUI CommonTitle;
    public HangarFullPopup HangarFullPopup;
    public TitlePopup TitlePopup;
    public TriggerPopup TriggerPopup;
    public ReqFriendPopup reqFriendPopup;
    public VIPPopup vipPopup;
    public ChatBoxUI chatBoxUI;
    public VIPBtnUI VIPBtn;
    public ChallengeRankingPopup challengeRankingPopup;

    /// <summary>
    /// Created on first use by ShowOperationBase and ShowMyInfo and null until then, which is why
    /// Update tests for null before checking visibility.
    /// </summary>
    [HideInInspector]
    public OperationBase operationBasePopup;

    [HideInInspector]
    public MyInfoPopup myInfoPopup;

    /// <summary>
    /// Key of the panel currently shown. It changes only at the end of a completed switch, so
    /// during a transition it still names the outgoing panel.
    /// </summary>
    public string CurrentPanel
    {
        get
        {
            return currentPanelKey;
        }
    }

    /// <summary>
    /// Target of the latest ChangePanel, ChangePanelWithoutDestroy or ChangePanelWithoutStack
    /// request. It is set before the switch starts and is not cleared afterwards, and
    /// ChangePanelWithoutFade does not update it.
    /// </summary>
    public string NextPanel
    {
        get
        {
            return nextPanelKey;
        }
    }

    string currentPanelKey = string.Empty;
    string nextPanelKey = string.Empty;

    /// <summary>
    /// Tab bar root that EnableTabBtns shows or hides.
    /// </summary>
    public GameObject Tabs;

    /// <summary>
    /// Fade holds the legacy Animation whose FadeOut and FadeIn clips cover a switch;
    /// ChangePanelWithAnim polls its isPlaying to wait for them.
    /// </summary>
    public GameObject Fade;
    public GameObject Common;
    public GameObject BG;

    public AudioClip cautionClip;

    public PlayingCardListUI cardList;
    public FormationListUI formationList;
    public SimpleCardInfoUI simpleCardInfo;
    public FriendMenuUI friendMenu;

    /// <summary>
    /// When false, ChangePrevPanel ignores every back request. Awake and OnClickEtcTab set it to
    /// true.
    /// </summary>
    public bool EnableChangePrevPanel { get; set; }
    /// <summary>
    /// Set before a back navigation. When the return switch runs with isPrev set, FromChatUI
    /// reopens the chat box and FromReqFriend reopens the friend request popup, and the flag is
    /// then cleared.
    /// </summary>
    public bool FromChatUI { get; set; }
    public bool FromReqFriend { get; set; }

    private List<IAPInfozData> MonthlyFixedPackage;
    private List<IAPInfozData> MonthPackageInfoz;
    private List<IAPInfozData> TheFirstTimePackages;
    private List<IAPInfozData> StartPackageInfoz;

    IAPInfozData iapInfozData;

    private CardInfoPanel cardInfoPanel;

    /// <summary>
    /// The package popup arrays are parallel and indexed 0 to 5 by the number in the popup object's
    /// name, Popup00 through Popup05.
    /// </summary>
    public GameObject[] PackagePopupObjs = new GameObject[6];
    public UILabel[] PackagePopupCloseLabel = new UILabel[6];
    public UITexture[] PackagePopupTexture = new UITexture[6];
    [HideInInspector]
    public int[] PackagePopupIdx = new int[6] { -1, -1, -1, -1, -1, -1 };
    public UIToggle[] PackagePopupToggles = new UIToggle[6];
    public UILabel[] NotAgainLabel = new UILabel[6];
    public UILabel[] NoticeLabel = new UILabel[6];

    /// <summary>
    /// IAP data indexes for package popup slots 0 to 3. OnClickedPackagePopup ignores slots 4 and 5
    /// because they fall outside this array.
    /// </summary>
    public int[] iapIdx = new int[4] { 27, 7, 28, 29 };

    public UILabel MainTabBtnLabel;
    public UILabel HangarTabBtnLabel;
    public UILabel ShopTabBtnLabel;
    public UILabel GachaTabBtnLabel;
    public UILabel FriendTabBtnLabel;
    public UILabel EtcTabBtnLabel;

    // 알림 관련 오브젝트
    public GameObject noticeHangarObj;
    public NoticeNumUI noticeFriendObj;
    public NoticeNumUI noticeGachaObj;

    /// <summary>
    /// isPrev marks the running switch as a return to the top of history, so the coroutine pops it.
    /// withoutStack makes the coroutine leave history as it is. The coroutine resets whichever flag
    /// it used when the switch completes.
    /// </summary>
    private bool isPrev;
    private bool withoutStack;

    /// <summary>
    /// True from the start of ChangePanelWithAnim until its final step. While it is set, further
    /// switch requests and ChangePrevPanel return without effect.
    /// </summary>
    private bool lockChangePanel;

    private BasePanel currentPanel;

    /// <summary>
    /// Registers the singleton before any Start runs, makes sure the global helpers exist, and
    /// restores volumes. CurrentAllVolume defaults to 1 (sound on), which applies the saved BGM and
    /// effect volumes with defaults 0.5 and 0.4. Any other value mutes both.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        GlobalVariables.CheckExist();
        CommonUI.CheckExist();

        StartCoroutine(CheckPurchases());
        Resources.UnloadUnusedAssets();

        EnableChangePrevPanel = true;
        FromChatUI = false;
        FromReqFriend = false;

        if (PlayerPrefs.GetInt("CurrentAllVolume", 1) == 1)
        {
            AudioManager.Instance.BackGroundMusicVolume = PlayerPrefs.GetFloat("CurrentBGMVolume", 0.5f);
            AudioManager.Instance.SoundEffectVolume = PlayerPrefs.GetFloat("CurrentEffectVolume", 0.4f);
        }
        else
        {
            AudioManager.Instance.BackGroundMusicVolume = 0;
            AudioManager.Instance.SoundEffectVolume = 0;
        }
    }

    /// <summary>
    /// Only logs and waits one frame.
    /// </summary>
    IEnumerator CheckPurchases()
    {
        DebugEx.Log("CheckPurchases");
        yield return null;
    }


    /// <summary>
    /// Loads the IAP package lists, localizes labels, then routes to the entry panel named by
    /// GlobalVariables.Instance.MainMenuPanelName. An empty name goes to the title panel. Most
    /// named entries clear history, push the screens Back should reach, and switch with
    /// ChangePanelWithoutStack. currentPanelKey is still empty here, so no outgoing key would be
    /// pushed anyway.
    /// </summary>
    void Start()
    {
        MonthlyFixedPackage = GameData.iaps.MonthlyFixedPackageInfoz();
        MonthPackageInfoz = GameData.iaps.MonthPackageInfoz();
        TheFirstTimePackages = GameData.iaps.TheFirstTimePackageInfoz();
        StartPackageInfoz = GameData.iaps.StartPackageInfoz();

        // Label
        for (int i = 0; i < NotAgainLabel.Length; ++i)
        {
            // The loop runs to NotAgainLabel.Length but also indexes PackagePopupTexture and
            // NoticeLabel, so those arrays must be at least as long. Textures are requested with
            // 1-based numbers, so slot 0 gets texture 1.
            PackagePopupTexture[i].mainTexture = ResourceManager.Instance.PackagePopupTexture(i + 1);
            NotAgainLabel[i].text = LanguageData.UIString(LanguageKey.Shop_BuyPackagePopup_NotAgain);
            NoticeLabel[i].text = LanguageData.UIString(LanguageKey.Shop_BuyPackagePopup_Notice);

        }

        MainTabBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Tab_Btn);
        HangarTabBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Tab_Btn);
        ShopTabBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_Tab_Btn);
        GachaTabBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Tab_Btn);
        FriendTabBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_Tab_Btn);
        EtcTabBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Tab_Btn);


        // Close labels may be left unassigned, so null slots are skipped.
        for (int i = 0; i < PackagePopupCloseLabel.Length; ++i)
        {
            if (PackagePopupCloseLabel[i] != null)
            {
                PackagePopupCloseLabel[i].text = LanguageData.UIString(LanguageKey.Common_Close_Btn);

            }
        }


        // 바로 메인 진입 시 타이틀로 이동
        if (string.IsNullOrEmpty(GlobalVariables.Instance.MainMenuPanelName))
        {
            ChangePanel(PanelNames.PANEL_TITLE);
        }
        else if(GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_RAID_ROOM)
        {
            // History is cleared before the request, so stale entries are gone whichever way the
            // reply goes. On failure the player lands on main. On success the room info is set
            // first and history becomes MAIN then RAID, so Back leads from the raid room to the
            // raid list and then to main.
            Instance.StackClear();
            LoadingSpinner.Instance.Show();
            int raidRoomIdx = GlobalVariables.Instance.RaidRoomIdx;
            NetworkManager.RaidReqStatus(raidRoomIdx, delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_Raid_REQ_Status mSGSM_Raid_REQ_Status = p as MSGSM_Raid_REQ_Status;
                if (mSGSM_Raid_REQ_Status == null || !mSGSM_Raid_REQ_Status.MSGHeader.bResult)
                {
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
                }
                else
                {
                    RaidRoomPanel.SetInfo(mSGSM_Raid_REQ_Status.m_Data.RaidRoom);
                    Instance.AddToStack(PanelNames.PANEL_MAIN);
                    Instance.AddToStack(PanelNames.PANEL_RAID);
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID_ROOM);
                }
            });
        }
        else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_PVP)
        {
            // The PVP, challenge, raid and quest entries share one pattern: only MAIN sits in
            // history below the target panel.
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_PVP);
        }
        else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_CHALLENGE)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE);
        }
        else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_CARD_UPGRADE_SELECT)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            
            // After a result screen, Back from upgrade select returns to the quest or challenge
            // panel when the result flags say the run came from there. Otherwise only MAIN sits
            // below it.
            if(GameResultUI.questCheck)
                Instance.AddToStack(PanelNames.PANEL_QUEST);
            else if (GameResultUI.challengeCheck)
                Instance.AddToStack(PanelNames.PANEL_CHALLENGE);

            Instance.ChangePanelWithoutStack(PanelNames.PANEL_CARD_UPGRADE_SELECT);
        }
        else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_GAME_RESULT)
        {
            // A game result with none of the restart, next-stage or raid-restart flags set
            // switches to no panel here.
            if (GameResultUI.reStartCheck)
            {
                Instance.ChangePanelToRestartMission();
            }
            else if (GameResultUI.nextStageCheck)
            {
                Instance.ChangePanelToNextMission();
            }
            else if (GameResultUI.reStartCheck_Raid)
            {
                Instance.StackClear();
                LoadingSpinner.Instance.Show();
                int raidRoomIdx = GlobalVariables.Instance.RaidRoomIdx;
                NetworkManager.RaidReqStatus(raidRoomIdx, delegate (Protocol p)
                {
                    LoadingSpinner.Instance.Hide();
                    MSGSM_Raid_REQ_Status mSGSM_Raid_REQ_Status = p as MSGSM_Raid_REQ_Status;
                    if (mSGSM_Raid_REQ_Status == null || !mSGSM_Raid_REQ_Status.MSGHeader.bResult)
                    {
                        Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
                    }
                    else
                    {
                        RaidRoomPanel.SetInfo(mSGSM_Raid_REQ_Status.m_Data.RaidRoom);
                        // History is cleared again inside the callback before MAIN and RAID are
                        // seeded.
                        Instance.StackClear();
                        Instance.AddToStack(PanelNames.PANEL_MAIN);
                        Instance.AddToStack(PanelNames.PANEL_RAID);
                        Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID_ROOM);
                    }
                });
            }
    	}
        else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_RAID)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID);
        }
        else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_QUEST)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_QUEST);

            // 도움카드 우정도 있을 때
            // 아직 친구가 아니고 요청도 안 보낸 캐릭터, 이미 100명이라면 요청에 실패 
            // 실제 유저가 맞다면 요청 팝업 띄우기
            if (GlobalVariables.Instance.FriendHelper != null &&
                !UserData.Instance.IsFriend(GlobalVariables.Instance.FriendHelper.idx) &&
                !UserData.Instance.IsFriendRequestSend(GlobalVariables.Instance.FriendHelper.idx) &&
                UserData.Instance.Friends.Count < UserData.Instance.FriendMax && GlobalVariables.Instance.FriendHelper.isReal)
            {
                // The friend request is offered only when the helper is a real user who is not yet
                // a friend and has not already been sent a request, and only while the friend list
                // is below FriendMax. The quest panel switch started above is already running when
                // this popup opens.
                reqFriendPopup.ShowPopup(GlobalVariables.Instance.FriendHelper);
            }
        }
        else
        {
            ChangePanel(GlobalVariables.Instance.MainMenuPanelName);
        }

        // Draws the badges once now. The registration below keeps them current whenever UserData
        // reports a change, and OnDestroy removes it so a destroyed manager is not called back.
        UpdateInfo();

        UserData.Instance.OnChangeDelegate.Add(UpdateInfo);
    }

    void OnDestroy()
    {
        UserData.Instance.OnChangeDelegate.Remove(UpdateInfo);
    }

    /// <summary>
    /// Clears every tab's selection, then selects the tab at the enum's integer value, so
    /// MainMenuTab values must follow the order of TabBtns.
    /// </summary>
    public void SelectTab(MainMenuTab tab)
    {
        for (int i = 0; i < TabBtnCount; i++)
        {
            TabBtns[i].SetSelect(false);
        }

        TabBtns[(int)tab].SetSelect(true);
    }

    public void EnableTabBtns(bool enable)
    {
        Tabs.SetActive(enable);
    }

    /// <summary>
    /// Escape handling. While GlobalVariables.Instance.NowUIEventReceiver is false, Escape can only
    /// close the common popup, and only when the loading spinner is hidden. Every other back action
    /// runs only while the receiver flag is true.
    /// </summary>
    void Update()
    {
        if (!GlobalVariables.Instance.NowUIEventReceiver)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (TutorialUI.TutorialNow())
                {
                    // without key input
                    return;
                }

                if (!LoadingSpinner.Instance.obj.activeSelf)
                {
                    // 공용 팝업이 존재하면 닫힘
                    if (CommonPopup.Instance.Show)
                    {
                        CommonPopup.Instance.ClosePopup();
                    }
                }
                return;
            }
        }

        // Quit Popup
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // During a tutorial, Escape is swallowed entirely, which also skips the receiver
            // update at the end.
            if (TutorialUI.TutorialNow())
            {
                // without key input
                return;
            }

            // 공용 팝업이 존재하면 닫힘
            if (CommonPopup.Instance.Show)
            {
                // Each press closes exactly one thing, and the first match wins. The order is the
                // common popup, then the fixed popups in the order below, then the nullable
                // ranking, operation base and my-info popups, and only then the current panel.
                CommonPopup.Instance.ClosePopup();
            }
            else if (this.HangarFullPopup.isShow)
            {
                this.HangarFullPopup.Hide();
            }
            else if (this.TitlePopup.isShow)
            {
                this.TitlePopup.Hide();
            }
            else if (this.TriggerPopup.isShow)
            {
                this.TriggerPopup.ClosePopup();
            }
            else if (reqFriendPopup.isShow)
            {
                reqFriendPopup.HidePopup();
            }
            else if (vipPopup.isShow)
            {
                vipPopup.Hide();
            }
            else if (chatBoxUI.IsShow)
            {
                chatBoxUI.Hide();
            }
            else if (challengeRankingPopup != null && challengeRankingPopup.IsShow)
            {
                challengeRankingPopup.OnClickedCloseBtn();
            }
            else if (operationBasePopup != null && operationBasePopup.IsShow)
            {
                operationBasePopup.OnClickedCloseBtn();
            }
            else if (myInfoPopup != null && myInfoPopup.IsShow)
            {
                myInfoPopup.OnClickedCloseBtn();
            }
            else if (currentPanel != null)
            {
                // TapBackButton gives the panel the first chance to consume the press. Only when
                // it returns false does the manager apply the per-panel fallbacks below.
                if (!currentPanel.TapBackButton())
                {
                    if (currentPanelKey == PanelNames.PANEL_MAIN)
                    {
                        // On the main panel, Escape first closes one open package popup through
                        // OnClickedPackagePopupClose, which also records the close time. Only when
                        // no package popup is open does it wipe history and ask to quit.
                        for (int i = 0; i < PackagePopupObjs.Length; ++i)
                        {
                            if (PackagePopupObjs[i] != null && PackagePopupObjs[i].activeSelf == true)
                            {
                                OnClickedPackagePopupClose(PackagePopupObjs[i]);
                                return;
                            }
                        }

                        prevPanelStack.Clear();
                        ShowQuitPopup();
                        return;
                    }
                    else if (currentPanelKey == PanelNames.PANEL_CHALLENGE)
                    {
                        // The challenge panel's own popup is closed before Back is allowed to
                        // leave the panel.
                        var challengePanel = currentPanel.GetComponent<ChallengePanel>();
                        if (challengePanel != null && challengePanel.challengePopup.IsShow)
                        {
                            challengePanel.challengePopup.Hide();
                            return;
                        }

                        ChangePrevPanel();
                    }
                    else if (currentPanelKey == PanelNames.PANEL_WORLD)
                    {
                        // The world panel's ad popup and volume popup are closed one per press
                        // before Back leaves the panel.
                        WorldPanel worldPanel = currentPanel.GetComponent<WorldPanel>();

                        if (worldPanel != null)
                        {
                            if (worldPanel.adOtherGamePopup != null && worldPanel.adOtherGamePopup.IsShow)
                            {
                                worldPanel.adOtherGamePopup.HidePopup();
                                return;
                            }

                            if (worldPanel.volumeSettingPopup != null && worldPanel.volumeSettingPopup.IsShow)
                            {
                                worldPanel.volumeSettingPopup.HidePopup();
                                return;
                            }
                        }
                        ChangePrevPanel();
                    }
                    else
                    {
                        ChangePrevPanel();
                    }
                }
            }
            else
            {
                // With no panel shown yet, ChangePrevPanel does nothing while the first switch
                // still holds the lock.
                ChangePrevPanel();
            }
            // Reached after every dispatched press except the early returns above.
            GlobalVariables.Instance.SetUIEventReceiver(true);
        }
    }

    /// <summary>
    /// Requests a switch with fade that destroys the outgoing panel and pushes its key onto
    /// history. A request for the panel already shown is dropped. A request made while another
    /// switch runs still updates NextPanel, but the coroutine exits at once.
    /// </summary>
    public void ChangePanel(string _panelName)
    {
        if (currentPanelKey == _panelName)
        {
            return;
        }

        nextPanelKey = _panelName;
        StartCoroutine(ChangePanelWithAnim(_panelName, true, true));
    }

    /// <summary>
    /// Works like ChangePanel but parks the outgoing panel in keepPanels, so a later switch back
    /// reuses it instead of loading it again.
    /// </summary>
    public void ChangePanelWithoutDestroy(string _panelName)
    {
        if (currentPanelKey == _panelName)
        {
            return;
        }

        nextPanelKey = _panelName;
        StartCoroutine(ChangePanelWithAnim(_panelName, true, false));
    }

    /// <summary>
    /// Switch that leaves history untouched. The lock is checked here, before withoutStack is set,
    /// so a rejected request cannot leave the flag behind to affect the next switch.
    /// </summary>
    public void ChangePanelWithoutStack(string _panelName)
    {
        if (currentPanelKey == _panelName)
        {
            return;
        }

        if (lockChangePanel)
		{
            return;
		}

        withoutStack = true;
        nextPanelKey = _panelName;
        StartCoroutine(ChangePanelWithAnim(_panelName, true, true));
    }

    /// <summary>
    /// Switch without fade that still destroys the old panel and records history. It does not set
    /// nextPanelKey. It reloads the panel already shown whenever FriendMenuUI.selectedSortType is
    /// not INIT, so that panel can be rebuilt in place.
    /// </summary>
    public void ChangePanelWithoutFade(string _panelName)
    {
        if (currentPanelKey == _panelName && FriendMenuUI.selectedSortType == SORT_TYPE.INIT)
        {
            return;
        }

        StartCoroutine(ChangePanelWithAnim(_panelName, false, true));
    }

    /// <summary>
    /// Reloads the current panel. withoutStack leaves history untouched instead of pushing the
    /// same key again.
    /// </summary>
    public void ChangePanelToThis()
    {
        // The lock is checked before withoutStack is set, for the same reason as in
        // ChangePanelWithoutStack.
        if (lockChangePanel)
        {
            return;
        }

        withoutStack = true;
        StartCoroutine(ChangePanelWithAnim(currentPanelKey, true, true));
    }

    /// <summary>
    /// Lets callers see whether a panel switch is running.
    /// </summary>
    public bool IsLock
    {
        get
        {
            return lockChangePanel;
        }
    }

    /// <summary>
    /// Core of every switch, and the order matters. It fades out and hides the old panel while the
    /// new prefab loads, waits for both, instantiates under PanelRootObj, destroys or parks the old
    /// panel, starts music, shows the new panel and fades in. History and the current key are
    /// updated last, so CurrentPanel and the stack reflect only completed switches.
    /// </summary>
    IEnumerator ChangePanelWithAnim(string _panelName, bool fade, bool destroyPrev)
    {
        if (lockChangePanel)
		{
            yield break;
		}

        lockChangePanel = true;
        bool destroy = false;

        BasePanel prevPanel = null;
        BasePanel panel = null;

        if (currentPanel != null)
        {
            prevPanel = currentPanel;

            ResourceRequest request = null;
            // A parked panel is taken out of keepPanels, so each key is kept at most once.
            // Otherwise the prefab at the Resources path MainMenu/<name> starts loading in the
            // background while the old panel animates out.
            if (keepPanels.ContainsKey(_panelName))
            {
                panel = keepPanels[_panelName];
                keepPanels.Remove(_panelName);
            }
            else
            {
                request = Resources.LoadAsync("MainMenu/" + _panelName);
            }

            // When not destroying, the outgoing panel is parked under its key. Dictionary.Add
            // would throw if that key were already present.
            if (destroyPrev)
            {
                destroy = true;
            }
            else
            {
                keepPanels.Add(currentPanelKey, prevPanel);
            }

            if (fade)
            {
                Fade.animation.Play(FadeOutAnimName);
            }

            // The hide is awaited first, then the load, then the end of the fade-out, so the new
            // panel is not instantiated until the old one has finished hiding.
            yield return StartCoroutine(prevPanel.HidePanelWithAnim());

            if (request != null)
            {
                yield return request;
            }

            while (Fade.animation.isPlaying) yield return null;

            if (request != null)
            {
                // GetComponent looks only at the prefab's root object. localScale is reset because
                // assigning transform.parent keeps the world scale.
                panel = (Instantiate(request.asset) as GameObject).GetComponent<BasePanel>();
                panel.transform.parent = PanelRootObj.transform;
                panel.transform.localScale = Vector3.one;
                yield return null;
            }

            if (destroy)
            {
                // The old panel is destroyed only after the new one exists. A frame is yielded
                // because Unity completes Destroy at the end of the frame.
                Destroy(prevPanel.gameObject);
                yield return null;
            }
        }
        else
        {
            // First panel of the scene: there is nothing to hide or fade out, so the prefab is
            // loaded and placed directly.
            ResourceRequest request = Resources.LoadAsync("MainMenu/" + _panelName);
            yield return request;

            panel = (Instantiate(request.asset) as GameObject).GetComponent<BasePanel>();
            panel.transform.parent = PanelRootObj.transform;
            panel.transform.localScale = Vector3.one;
            yield return null;
        }

        if (panel == null)
        {
            DebugEx.LogError("null panel");
            yield break;
        }

        // BGM_Title and BGM_Main count as one group. If the new panel wants either and one of them
        // already plays, the music continues. Otherwise one of the two is picked at random, since
        // Random.Range with int bounds 0 and 2 returns 0 or 1. Any other clip plays as requested,
        // and a panel without BGM stops the music.
        if (panel.BGM != null)
        {
            AudioSource TempAS = AudioManager.Instance.GetAudioSource();
            if (panel.BGM.clipName == "BGM_Title" || panel.BGM.clipName == "BGM_Main")
            {
                if (TempAS.clip == null || (TempAS.clip.name != "BGM_Title" && TempAS.clip.name != "BGM_Main"))
                {
                    int nTempRand = UnityEngine.Random.Range(0, 2);
                    AudioClipName TempACName = new AudioClipName();
                    if (nTempRand == 0)
                    {
                        TempACName.clipName = "BGM_Main";
                    }
                    else
                    {
                        TempACName.clipName = "BGM_Title";
                    }
                    AudioManager.Instance.playBGM(TempACName);
                    TempACName = null;
                }
            }
            else
            {
                AudioManager.Instance.playBGM(panel.BGM);
            }
        }
        else
        {
            AudioManager.Instance.stopBGM();
        }

        panel.DoNotInitPanel = false;
        // currentPanelKey still names the outgoing panel here, so the new panel skips its
        // initialization only when the switch comes from the card info panel.
        if (currentPanelKey == PanelNames.PANEL_CARD_INFO)
        {
            panel.DoNotInitPanel = true;
        }
        panel.ShowPanel();

        yield return null;

        if (fade)
        {
            Fade.animation.Play(FadeInAnimName);
        }

        // Popups that were closed when the player left for another panel are reopened only on a
        // back navigation, and each request flag is consumed once.
        if (isPrev)
        {
            if (FromChatUI)
            {
                FromChatUI = false;
                ChatBoxUI.Instance.Show();
            }
            else if (FromReqFriend)
            {
                FromReqFriend = false;
                reqFriendPopup.ShowAgain();
            }
        }

        yield return StartCoroutine(panel.ShowPanelAnim());

        while (Fade.animation.isPlaying) yield return null;

        // History bookkeeping runs before currentPanelKey is overwritten, because the push needs
        // the outgoing key. For example, with history [MAIN] and QUEST current,
        // ChangePanel(FORMATION_SELECT) pushes QUEST to give [MAIN, QUEST]. A later back switch to
        // QUEST pops it, leaving [MAIN]. An empty outgoing key, as on the first load, is not
        // pushed.
        if (withoutStack)
        {
            withoutStack = false;
        }
        else if (isPrev)
        {
            isPrev = false;
            // Pop assumes an entry exists. isPrev is set only by ChangePrevPanel after a non-empty
            // check.
            prevPanelStack.Pop();
        }
        else if (!string.IsNullOrEmpty(currentPanelKey))
        {
            prevPanelStack.Push(currentPanelKey);
        }

        currentPanelKey = _panelName;
        currentPanel = panel;
        
        // Frees assets that are no longer referenced, such as those of a destroyed panel, before
        // the lock is released for the next switch.
        Resources.UnloadUnusedAssets();
        lockChangePanel = false;
    }

    /// <summary>
    /// Back navigation. Some panels have fixed parents instead of using history: the dungeon lists
    /// go to the world panel, the special quest goes back by mission type, title and game result
    /// ignore Back, and the top-level tab panels wipe history and go to main. Every other panel
    /// returns to the top of history.
    /// </summary>
    public void ChangePrevPanel()
    {
        if (lockChangePanel)
        {
            return;
        }

        if (!EnableChangePrevPanel)
        {
            return;
        }

        // These go through ChangePanel, so the key being left is pushed onto history rather than
        // popped.
        if (currentPanelKey == PanelNames.PANEL_WEEKDAYDUNGEON_LIST || currentPanelKey == PanelNames.PANEL_HARDDUNGEON_LIST)
        {
            ChangePanel(PanelNames.PANEL_WORLD);
        }
        else if (currentPanelKey == PanelNames.PANEL_SPECIAL_QUEST)
        {
            // Arbeit missions return to the world panel, hard missions to the hard dungeon list,
            // and any other mission type to the weekday dungeon list.
            if(GlobalVariables.Instance.MissionType == MissionType.Arbeit)
            {
                ChangePanel(PanelNames.PANEL_WORLD);
            }
            else if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
            {
                ChangePanel(PanelNames.PANEL_HARDDUNGEON_LIST);
            }
            else
            {
                ChangePanel(PanelNames.PANEL_WEEKDAYDUNGEON_LIST);
            }
        }
        else if (currentPanelKey == PanelNames.PANEL_TITLE)
        {
            return;
        }
        //게임 결과 창에서 홈 버튼을 클릭 했을 경우에는 previPanel로 가지 않도록 분기처리 한다.
        else if (currentPanelKey == PanelNames.PANEL_GAME_RESULT)
        {
            return;
        }
        else if (currentPanelKey == PanelNames.PANEL_HANGAR ||
            currentPanelKey == PanelNames.PANEL_SHOP ||
            currentPanelKey == PanelNames.PANEL_GACHA ||
            currentPanelKey == PanelNames.PANEL_FRIEND_LIST ||
            currentPanelKey == PanelNames.PANEL_ETC ||
            currentPanelKey == PanelNames.PANEL_WORLD)
        {
            // Tab panels sit directly under main, so any history collected below them is dropped.
            prevPanelStack.Clear();
            ChangePanel(PanelNames.PANEL_MAIN);
        }
        else
        {
            if (prevPanelStack.Count > 0)
            {
                // Peek rather than Pop: ChangePanelWithAnim removes the entry only after the
                // switch completes, and isPrev tells it to do so.
                string prevPanel = prevPanelStack.Peek();
                // A card evolve result is never returned to. History is dropped, and the player
                // goes to main during tutorial step 7, otherwise to the hangar.
                if (prevPanel == PanelNames.PANEL_CARD_EVLOVE_RESULT)
                {
                    prevPanelStack.Clear();
                    if (TutorialUI.TutorialStep == 7)
					{
                        ChangePanel(PanelNames.PANEL_MAIN);
					}
                    else
					{
                        ChangePanel(PanelNames.PANEL_HANGAR);
					}
                }
                else
                {
                    isPrev = true;
                    ChangePanel(prevPanel);
                }
            }
            else
            {
                // Nothing is left to go back to, so Back asks whether to quit.
                ShowQuitPopup();
            }
        }
    }

    /// <summary>
    /// Used with AddToStack to build history by hand before a ChangePanelWithoutStack switch.
    /// AddToStack pushes, so the last key added is where the first Back goes.
    /// </summary>
    public void StackClear()
    {
        prevPanelStack.Clear();
    }

    public void AddToStack(string panelName)
    {
        prevPanelStack.Push(panelName);
    }

    /// <summary>
    /// Plays the caution sound and shows the exit popup. If login event info has not been fetched
    /// yet (the list is empty), it first asks the server, stores the events in
    /// UserData.Instance.GotLoginEvent sorted by ascending nIdx, and opens the popup in the
    /// callback whether or not the request succeeded.
    /// </summary>
    public void ShowQuitPopup()
    {
        AudioManager.Instance.playSoundEffect(cautionClip, 1f);

		if (UserData.Instance.GotLoginEvent.Count == 0)
		{
            LoadingSpinner.Instance.Show();
            NetworkManager.GMGetLoginEventInfo(new NetworkManager.EventHandler(delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_GM_GetLoginEventInfo msgRecv = p as MSGSM_GM_GetLoginEventInfo;
                if (msgRecv != null && msgRecv.MSGHeader.bResult)
                {
                    List<_LoginEventInfo> TempLoginEventInfoList = new List<_LoginEventInfo>();

                    foreach (var each in msgRecv.m_Data.LoginEventInfo.Values)
                    {
                        TempLoginEventInfoList.Add(each);
                    }

                    System.Comparison<_LoginEventInfo> COMParisionSort = delegate (_LoginEventInfo m1, _LoginEventInfo m2)
                    {
                        return m1.nIdx.CompareTo(m2.nIdx);
                    };

                    TempLoginEventInfoList.Sort(COMParisionSort);

                    UserData.Instance.GotLoginEvent = TempLoginEventInfoList;
                }
                CommonPopup.Instance.SetPopupExit(LanguageData.UIString(LanguageKey.Quit_Popup_Title));
            }));
        }
		else
		{
            CommonPopup.Instance.SetPopupExit(LanguageData.UIString(LanguageKey.Quit_Popup_Title));
        }
    }

    public void OnClickMainTab()
    {
        ChangePanel(PanelNames.PANEL_MAIN);
    }

    /// <summary>
    /// Entering the hangar from its tab resets the mission type to Story.
    /// </summary>
    public void OnClickHangarTab()
    {
        GlobalVariables.Instance.MissionType = MissionType.Story;
        ChangePanel(PanelNames.PANEL_HANGAR);
    }

    public void OnClickGachaTab()
    {
        ChangePanel(PanelNames.PANEL_GACHA);        
    }

    public void OnClickShopTab()
    {
        // The IAP manager object is activated before the shop panel loads.
        IAPManager.Instance.gameObject.SetActive(true);
        ChangePanel(PanelNames.PANEL_SHOP);
    }

    public void OnClickedFriendTab()
    {
        // Pending received friend requests send the player to the accept screen instead of the
        // list.
        if (UserData.Instance.FriendReceive.Count > 0)
        {
            ChangePanel(PanelNames.PANEL_FRIEND_REQUESTACCEPT);
        }
        else
        {
            ChangePanel(PanelNames.PANEL_FRIEND_LIST);
        }
    }

    public void OnClickEtcTab()
    {
        // Turns back navigation on again in case EnableChangePrevPanel was cleared, then opens the
        // world panel.
        EnableChangePrevPanel = true;
        ChangePanel(PanelNames.PANEL_WORLD);
    }

    public void OnClickRaidBtn()
    {
        ChangePanel(PanelNames.PANEL_RAID);
    }

    // PVP 씬으로 이동해야하는지 친구 추천을 통해 확인해서 PVP로 이동한다.
    public void CheckFriendRecommendAndChangePanelToFriendWingman()
    {
        // The wingman list opens only after a successful recommendation reply. On failure the
        // spinner is hidden and the current panel stays.
        LoadingSpinner.Instance.Show();
        NetworkManager.BuddyRecommend(delegate (Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Buddyz_Recommend mSGSM_Buddyz_Recommend = p as MSGSM_Buddyz_Recommend;
            if (mSGSM_Buddyz_Recommend == null || !mSGSM_Buddyz_Recommend.MSGHeader.bResult)
            {
            }
            else
            {
                ChangePanel(PanelNames.PANEL_FRIENDS_WINGMAN_LIST);
            }
        });
    }

    /// <summary>
    /// Rebuilds navigation for replaying the mission just played. For Story, if the mission data
    /// exists, history becomes MAIN, QUEST and formation select opens; if not, an error popup shows
    /// and nothing else changes. For Challenge, history becomes MAIN, CHALLENGE and the challenge
    /// deck opens without touching history. Special, raid and RVR missions do nothing here.
    /// </summary>
    public void ChangePanelToRestartMission()
    {
        if (GlobalVariables.Instance.MissionType == MissionType.Story)
        {
            MissionInfozData mission = GameData.missions.GetMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
            if (mission == null)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), (CommonPopup.OnCallBack)null, (CommonPopup.OnCallBack)null, false);
                return;
            }
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_QUEST);
            Instance.SelectTab(MainMenuTab.Main);
            // This ChangePanel also pushes the current panel's key above MAIN and QUEST, unless
            // that key is empty.
            Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
        }
        else if(GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
        {

        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
        {

        }
        else if(GlobalVariables.Instance.MissionType == MissionType.RVR)
        {

        }
        else if(GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_CHALLENGE);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE_DECK);
        }
    }

    /// <summary>
    /// Advances GlobalVariables to the next story mission and opens formation select for it. For
    /// example, at stage 3 where mission 5 is the last, it moves to stage 4, mission 1; at mission
    /// 2 of 5 it moves to mission 3. The new ids are kept even when the data lookup then fails and
    /// only the error popup shows.
    /// </summary>
    public void ChangePanelToNextMission()
    {
        if (GlobalVariables.Instance.MissionType == MissionType.Story)
        {
            int stageId = GlobalVariables.Instance.StageId;
            int missionId = GlobalVariables.Instance.MissionId;

            if (!GameData.missions.IsLastMissionInStage(stageId, missionId))
            {
                GlobalVariables.Instance.MissionId = missionId + 1;
            }
            else
            {
                GlobalVariables.Instance.StageId = stageId + 1;
                GlobalVariables.Instance.MissionId = 1;
            }

            MissionInfozData mission = GameData.missions.GetMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
            if (mission == null)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), (CommonPopup.OnCallBack)null, (CommonPopup.OnCallBack)null, false);
                return;
            }
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_QUEST);
            Instance.SelectTab(MainMenuTab.Main);

            // In tutorial step 2, the helper is replaced with a new FriendData built from fixed
            // values, and the stage data is loaded first. The panel opens only in the success
            // callback. On failure the error is logged and the player stays on the current panel.
            if (TutorialUI.TutorialStep == 2)
            {
                GlobalVariables.Instance.FriendHelper = new FriendData(-1, string.Empty, 0, string.Empty, 0, -1, 0);


                ResourceManager.Instance.LoadStage(GlobalVariables.Instance.StageId, delegate (List<MissionData> asset)
                {
                    LoadingSpinner.Instance.Hide();
                    Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
                }, delegate ()
                {
                    DebugEx.LogError("load stage error");
                    LoadingSpinner.Instance.Hide();
                });
            }
            else
            {
                Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
            }
            
        }
        else if(GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
        {

        }
        else if(GlobalVariables.Instance.MissionType == MissionType.Raid)
        {

        }
        else if(GlobalVariables.Instance.MissionType == MissionType.RVR)
        {

        }
        else if(GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_CHALLENGE);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE_DECK);
        }
    }

    /// <summary>
    /// Returns from a mission to the screen it was entered from, chosen by mission type and by the
    /// clear flag of the last result.
    /// </summary>
    public void ChangePanelToLastMissionEnter()
    {
        bool isClear = GlobalVariables.Instance.GameResultData.clear;

        if (GlobalVariables.Instance.MissionType == MissionType.Story)
        {
            // Story selection, for example at stage 2 mission 4. Not cleared stays at 2-4. Cleared
            // and not last goes to 2-5. Cleared and last goes to 3-1, unless stage 2 is StageMax,
            // in which case it stays at 2-4. The quest panel then opens over a history of just
            // MAIN.
            if (!isClear)
            {
                QuestPanel.SetStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
            }
            else
            {
                // 클리어이고 LastMission이면 다음 Stage로 넘어가야함.
                // UserData에 해당하는 스테이지가 Open되어있지 않을수있기 때문에 애초에 StageId의 미션수와 비교해서 같으면 넘어가면안됌. StageMax와 비교해야함.
                if (GameData.missions.IsLastMissionInStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId))
                {
                    if (GlobalVariables.Instance.StageId == GameData.missions.StageMax)
                    {
                        // 클리어했고 마지막 스테이지이면 해당 페이지로감.
                        QuestPanel.SetStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
                    }
                    else
                    {
                        QuestPanel.SetStage(GlobalVariables.Instance.StageId + 1, 1);
                    }
                   
                }
                // 클리어했고 LastMission이 아니면, 다음 미션으로 감.
                else
                {
                    QuestPanel.SetStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId + 1);
                }
            }


            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_QUEST);
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
        {
            // Special mission and raid both clear history, ask the server, and fall back to main
            // on failure. On success they seed MAIN (plus RAID for raids) below the target panel.
            Instance.StackClear();
            LoadingSpinner.Instance.Show();
            NetworkManager.GMGetSpecialMissionInfo(delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_GM_GetSpecialMissionInfo mSGSM_GM_GetSpecialMissionInfo = p as MSGSM_GM_GetSpecialMissionInfo;
                if (mSGSM_GM_GetSpecialMissionInfo == null || !mSGSM_GM_GetSpecialMissionInfo.MSGHeader.bResult)
                {
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
                }
                else
                {
                    Instance.AddToStack(PanelNames.PANEL_MAIN);
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_SPECIAL_MISSION);
                }
            });
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
        {
            Instance.StackClear();
            LoadingSpinner.Instance.Show();
            int raidRoomIdx = GlobalVariables.Instance.RaidRoomIdx;
            NetworkManager.RaidReqStatus(raidRoomIdx, delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_Raid_REQ_Status mSGSM_Raid_REQ_Status = p as MSGSM_Raid_REQ_Status;
                if (mSGSM_Raid_REQ_Status == null || !mSGSM_Raid_REQ_Status.MSGHeader.bResult)
                {
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
                }
                else
                {
                    RaidRoomPanel.SetInfo(mSGSM_Raid_REQ_Status.m_Data.RaidRoom);
                    Instance.AddToStack(PanelNames.PANEL_MAIN);
                    Instance.AddToStack(PanelNames.PANEL_RAID);
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID_ROOM);
                }
            });
        }
        else if(GlobalVariables.Instance.MissionType == MissionType.RVR)
        {

        }
        else if(GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            // Challenge returns straight to the challenge panel with only MAIN below it.
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE);
        }
    }

    /// <summary>
    /// Refreshes the tab badges from UserData. The hangar badge shows when the card count has
    /// reached CardMax, or when TotalUpgrade is at most 1 and MissionId is at least 2.
    /// </summary>
    void UpdateInfo()
    {
		// 알림 띄우기
		if (UserData.Instance.Cards.Count >= UserData.Instance.CardMax ||
            (UserData.Instance.TotalUpgrade <= 1 && UserData.Instance.MissionId >= 2))
        {
            noticeHangarObj.SetActive(true);
        }
        else
        {
            noticeHangarObj.SetActive(false);
        }

        if (UserData.Instance.FriendReceive.Count > 0)
        {
            noticeFriendObj.gameObject.SetActive(true);

            // The friend badge shows the number of pending received requests.
            int receiveFriendNum = UserData.Instance.FriendReceive.Count;
            noticeFriendObj.numLabel.text = receiveFriendNum.ToString();
        }
        else
        {
            noticeFriendObj.gameObject.SetActive(false);
        }
		// The gacha badge counts whole multiples of 200 friend points by integer division: 450
		// points shows 2, and 199 hides the badge.
		if (UserData.Instance.FriendPointNow >= 200)
        {
            noticeGachaObj.gameObject.SetActive(true);
            noticeGachaObj.numLabel.text = (UserData.Instance.FriendPointNow / 200).ToString();
        }
        else
        {
            noticeGachaObj.gameObject.SetActive(false);
        }
    }

    // 패키지 구매 팝업 구매
    public void OnClickedPackagePopup(GameObject popup)
    {
        // The slot comes from the popup object's name: Popup00 to Popup05 give 0 to 5, and any
        // other name gives -1. Only slots 0 to 3 have an iapIdx entry, and for those the purchase
        // goes through CashShopHelper with the mapped IAP data.
        int nIdx = -1;

        switch (popup.name)
        {
            case "Popup00":
                nIdx = 0;
                break;
            case "Popup01":
                nIdx = 1;
                break;
            case "Popup02":
                nIdx = 2;
                break;
            case "Popup03":
                nIdx = 3;
                break;
            case "Popup04":
                nIdx = 4;
                break;
            case "Popup05":
                nIdx = 5;
                break;
            default:
                nIdx = -1;
                break;
        }
		DebugEx.Log(string.Format("OnClickedPackagePopup - nIdx : {0}", nIdx));

        if ((nIdx >= 0) && (nIdx < iapIdx.Length))
        {
            CashShopHelper.Instance.BuyIAP(GameData.iaps.GetIAPInfozData(iapIdx[nIdx]));
        }
    }

    // 패키지 구매 팝업 닫기
    public void OnClickedPackagePopupClose(GameObject popup)
    {
        // Close handler. The slot is resolved from the object name the same way as in
        // OnClickedPackagePopup.
        int nIdx = -1;
        string popupKeyString = string.Empty;

        switch (popup.name)
        {
            case "Popup00":
                nIdx = 0;
                break;
            case "Popup01":
                nIdx = 1;
                break;
            case "Popup02":
                nIdx = 2;
                break;
            case "Popup03":
                nIdx = 3;
                break;
            case "Popup04":
                nIdx = 4;
                break;
            case "Popup05":
                nIdx = 5;
                break;
            default:
                nIdx = -1;
                break;
        }
		DebugEx.Log(string.Format("OnClickedPackagePopupClose - nIdx : {0}", nIdx));

        // The slot's PackagePopupIdx value selects the PopupInfozData whose nIdx matches, and the
        // key DelayPopup_<nIdx> is built only when such data exists. The bound compares the slot
        // with the list size, so if the list has no more entries than the slot number, nothing is
        // saved.
        if (nIdx > -1 && nIdx < GameData.popups.popupInfozDataList.Count)
        {
            PopupInfozData packagePopup = GameData.popups.popupInfozDataList.Find(x => x.nIdx == PackagePopupIdx[nIdx]);
            if (packagePopup != null)
            {
                popupKeyString = "DelayPopup_" + packagePopup.nIdx;
            }
            else
            {
                popupKeyString = string.Empty;
            }
        }
        else
        {
            popupKeyString = string.Empty;
        }

        // For any slot 0 to 5 the popup is hidden. The close time is saved as minutes since
        // midnight, so 14:30 gives 870.
        if (nIdx >= 0 && nIdx < 6)
        {
            int timeNow = (int)System.DateTime.Now.TimeOfDay.TotalMinutes;

            PackagePopupObjs[nIdx].SetActive(false);
            if(popupKeyString != null && popupKeyString != string.Empty)
            {
                PlayerPrefs.SetInt(popupKeyString, timeNow);
            }
        }
    }

    /// <summary>
    /// Flips the don't-show-again check for a package popup slot, tracking the state in the
    /// toggle's startsActive. Checking saves today's day of the month (1 to 31) under
    /// NotPopup_&lt;nIdx&gt;, and unchecking saves 0. As in the close handler, the key is written
    /// only when the slot's PopupInfozData is found.
    /// </summary>
    public void OnClickedPackagePopupCheck(GameObject popup)
    {
        int nIdx = -1;
        string popupKeyString = string.Empty;

        switch (popup.name)
        {
            case "Popup00":
                nIdx = 0;
                break;
            case "Popup01":
                nIdx = 1;
                break;
            case "Popup02":
                nIdx = 2;
                break;
            case "Popup03":
                nIdx = 3;
                break;
            case "Popup04":
                nIdx = 4;
                break;
            case "Popup05":
                nIdx = 5;
                break;
            default:
                nIdx = -1;
                break;
        }

        if(nIdx > -1 && nIdx < GameData.popups.popupInfozDataList.Count)
        {
            PopupInfozData packagePopup = GameData.popups.popupInfozDataList.Find(x => x.nIdx == PackagePopupIdx[nIdx]);
            if (packagePopup != null)
            {
                popupKeyString = "NotPopup_" + packagePopup.nIdx;
            }
            else
            {
                popupKeyString = string.Empty;
            }
        }
        else
        {
            popupKeyString = string.Empty;
        }


        DebugEx.Log(string.Format("OnClickedPackagePopupCheck - nIdx : {0}", nIdx));

        // Only the lower bound is tested here, because the name switch already limits nIdx to at
        // most 5.
        if (nIdx >= 0)
        {
            if (PackagePopupToggles[nIdx].startsActive == false)
            {
                int dayNow = System.DateTime.Now.Day;
                PackagePopupToggles[nIdx].startsActive = true;
                if (popupKeyString != null && popupKeyString != string.Empty)
                {
                    PlayerPrefs.SetInt(popupKeyString, dayNow);
                }
            }
            else
            {
                PackagePopupToggles[nIdx].startsActive = false;
                if (popupKeyString != null && popupKeyString != string.Empty)
                {
                    PlayerPrefs.SetInt(popupKeyString, 0);
                }
            }
        }
    }

    public void OnClickedRank()
    {
        Instance.ShowMyInfo();
    }

    /// <summary>
    /// Creates the popup from Resources/MainMenu/OperationBase on first use and keeps it under
    /// PanelRootObj for later calls. It then requests fresh data and shows the popup at once
    /// without waiting. A successful reply updates UserData.Instance afterwards, and a failed one
    /// only hides the spinner.
    /// </summary>
    public void ShowOperationBase()
    {
        if (operationBasePopup == null)
        {
            GameObject instanceObj = Instantiate(Resources.Load("MainMenu/OperationBase")) as GameObject;
            if (instanceObj != null)
            {
                operationBasePopup = instanceObj.GetComponent<OperationBase>();
                instanceObj.transform.parent = PanelRootObj.transform;
                instanceObj.transform.localScale = Vector3.one;
                instanceObj.transform.localPosition = Vector3.zero;
            }
        }

        if (operationBasePopup != null)
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.GetOperationBase(delegate(Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_GetOperationBase mSGSM_GetOperationBase = p as MSGSM_GetOperationBase;
                if (mSGSM_GetOperationBase != null && mSGSM_GetOperationBase.MSGHeader.bResult)
                {
                    UserData.Instance.UpdateOperationBase(mSGSM_GetOperationBase.m_Data.m_OperationBaseInfo);
                }
                else
                {

                }
            });
            operationBasePopup.ShowPopup();
        }
    }

    /// <summary>
    /// Creates the my-info popup from Resources/MainMenu/MyInfo on first use, reuses it afterwards,
    /// and shows it right away.
    /// </summary>
    public void ShowMyInfo()
    {
        if (myInfoPopup == null)
        {
            GameObject instanceObj = Instantiate(Resources.Load("MainMenu/MyInfo")) as GameObject;
            if (instanceObj != null)
            {
                myInfoPopup = instanceObj.GetComponent<MyInfoPopup>();
                instanceObj.transform.parent = PanelRootObj.transform;
                instanceObj.transform.localScale = Vector3.one;
                instanceObj.transform.localPosition = Vector3.zero;
            }
        }

        myInfoPopup.ShowPopup();
    }

    /// <summary>
    /// Passed to the buy popup as its callback by the deck-slot handlers below.
    /// </summary>
    public void RefreshSlot()
    {

    }

    public void OnClickOpenDeck2()
    {
    }

    /// <summary>
    /// Deck slot purchase, with one handler per slot and its own shop item. The slot is offered
    /// only once CardInDeck has reached one less than the slot number, here 2. Below that, the buy
    /// popup opens with an error text and no callback. Otherwise GameData.shops.CanBuyItem must
    /// approve the item before the buy popup opens with RefreshSlot as its callback.
    /// </summary>
    public void OnClickOpenDeck3()
	{
        DebugEx.Log("OnClickOpenDeck3()");
        int cardInDeck = UserData.Instance.CardInDeck;
        ShopInfozData item = GameData.shops.GetShopItem(96);
        if (cardInDeck < 2)
        {
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), item, null, LanguageData.UIString(LanguageKey.Error_Cannot_Buy_Deck3));
        }
        else
        {
            if (!GameData.shops.CanBuyItem(item))
            {
                return;
            }
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), item, new CommonPopup.OnCallBack(RefreshSlot));
        }
    }

    /// <summary>
    /// Same rule as slot 3, with its own shop item, requiring CardInDeck of at least 3.
    /// </summary>
    public void OnClickOpenDeck4()
    {
        DebugEx.Log("OnClickOpenDeck4()");
        int cardInDeck = UserData.Instance.CardInDeck;
        ShopInfozData item = GameData.shops.GetShopItem(62);
        if (cardInDeck < 3)
        {
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), item, null, LanguageData.UIString(LanguageKey.Error_Cannot_Buy_Deck4));
        }
        else
        {
            if (!GameData.shops.CanBuyItem(item))
            {
                return;
            }
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), item, new CommonPopup.OnCallBack(RefreshSlot));
        }
    }

    /// <summary>
    /// Same rule again, with its own shop item, requiring CardInDeck of at least 4.
    /// </summary>
    public void OnClickOpenDeck5()
    {
        DebugEx.Log("OnClickOpenDeck5()");
        int cardInDeck = UserData.Instance.CardInDeck;
        ShopInfozData item = GameData.shops.GetShopItem(63);
        if (cardInDeck < 4)
        {
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), item, null, LanguageData.UIString(LanguageKey.Error_Cannot_Buy_Deck5));
        }
        else
        {
            if (!GameData.shops.CanBuyItem(item))
            {
                return;
            }
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), item, new CommonPopup.OnCallBack(RefreshSlot));
        }
    }
}
