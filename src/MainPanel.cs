/*
 * Drives the main menu screen: Start localizes its labels and styles the raid, challenge and PVP
 * buttons as unlocked or locked by the user's rank, and ShowPanel recounts every notice badge from
 * UserData and game data each time the panel is shown. ShowPanelPostProcess then either queues the
 * step for the current TutorialUI.TutorialStep or, when CheckTutorial queues nothing, runs the
 * login event, server status and package popup coroutines one after another before handing off to
 * TriggerPopupManager. Click handlers mostly switch panels through MainMenuPanelManager; the raid,
 * challenge and PVP handlers check rank again, and a few calls go to the server behind a loading
 * spinner. CheckGirlScenarioData fills eventGirl and eventData, which ShowPanel uses for a badge
 * and OnClickGirlsEventBtn uses to choose its target panel. ShowEventPopup fills up to six package
 * popup slots owned by MainMenuPanelManager, using PlayerPrefs to filter them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


public class MainPanel : BasePanel, ITabPanel
{
    /// <summary>
    /// Set once when the instance is created and never reassigned here, so the daily and weekly
    /// achievement checks in ShowPanel compare against that moment rather than the current time.
    /// </summary>
    DateTime NowDate = DateTime.Now;

    public MainMenuFormationUI formationUI;

    public GameObject StoryBtnObj;

    public GameObject PVPBtnObj;

    public LoginEventPopup loginEventPopup;
    public GameObject noticeRaid;
    public GameObject noticeStory;
    public GameObject noticeChallenge;
    public NoticeNumUI noticeGift;
    public NoticeNumUI noticePVP;
    public NoticeNumUI noticeAchievement4DropDownButton;
    public GameObject AchievementObj;
    public GameObject noticeGirlEvent;
    /// <summary>
    /// Girl chosen by CheckGirlScenarioData; -1 when no girl has a pending scenario. Always set
    /// together with eventData.
    /// </summary>
    int eventGirl = -1;
    public NoticeNumUI noticeExplore;
    public UILabel NoticeLabel;
    public UILabel GiftLabel;
    public UILabel ExploreLabel;
    public UILabel RankingLabel;
    public UISprite PVPBtnSprite;
    public UILabel PVPLabel;
    public UILabel StoryBtnLabel;
    public UISprite ChallengeBtnSprite;
    public UILabel ChallengeBtnLabel;
    public UISprite RaidBtnSprite;
    public UILabel RaidBtnLabel;
    public UILabel GirlEventBtnLabel;

    public UILabel menuNoticeLabel;
    public UILabel menuAchievementLabel;
    public UILabel menuAttendanceLabel;
    public UILabel menuCouponLabel;
    public UISprite menuArrowSprite;
    public Animation menuAnim;

    public UISprite ItemSprite;
	public UILabel HourTimeUILabel;
	public UILabel MinTimeUILabel;
	public GameObject ColonObj;

	public UIButton ShowVideoBtn;

	public UILabel KeepAliveRewardUILabel;
	public UILabel PackagePopupBtnUILabel;
	public UILabel ShowVideoBtnUILabel;
	public GameObject KeepAlivePopupObj;
	public UISprite KeepAliveRewardForPopupUISprite;
	public UILabel KeepAlivePopupTitleLabel;
	public UILabel KeepAlivePopupDescLabel;
	public UILabel Close_BtnLabel;


	/// <summary>
	/// Passed to Init by Update every 60 seconds.
	/// </summary>
	List<KeepAliveRewardInfozData> keepAliveRewardData;
	public ChallengeRankingPopup rankingPopup;

    /// <summary>
    /// Cached result of ChallengeInfoData.TodayInfo, filled by OnClickedRankingBtn; TodayInfo
    /// exposes it read-only.
    /// </summary>
    _ChallengeInfo todayInfo;
    public _ChallengeInfo TodayInfo
    {
        get { return todayInfo; }
    }

    /// <summary>
    /// Seconds left before Update next calls Init; reset to 60 after each call.
    /// </summary>
    float updateTime = 60f;

    /// <summary>
    /// Holds whatever list was last handed to Init.
    /// </summary>
    List<KeepAliveRewardInfozData> Infoz;

    /// <summary>
    /// Reads both ad managers' Instance properties and discards the results, so any work their
    /// getters do happens when this panel awakes.
    /// </summary>
    protected override void Awake()
    {
        TapjoyManager inst = TapjoyManager.Instance;
        UnityAdsManager inst2 = UnityAdsManager.Instance;
    }

    /// <summary>
    /// Sets every label from LanguageData, then applies the same rule to the raid, challenge and
    /// PVP buttons: at or above the rank threshold the button gets its normal sprite, SelectColor
    /// for default, hover and pressed, and a visible label; below it, a question sprite,
    /// DisableColor and a hidden label. Only the look changes, and the click handlers check rank
    /// again. Rank is read only here.
    /// </summary>
    protected override void Start()
    {
        Close_BtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);

        KeepAliveRewardUILabel.text = LanguageData.UIString(LanguageKey.Main_Menu_KeepAliveReward);
        PackagePopupBtnUILabel.text = LanguageData.UIString(LanguageKey.Main_Menu_PackageBtn);
        ShowVideoBtnUILabel.text = LanguageData.UIString(LanguageKey.FreeCharge_Title);

        RankingLabel.text = LanguageData.UIString(LanguageKey.Challenge_Ranking_Btn);

        NoticeLabel.text = LanguageData.UIString(LanguageKey.Main_Notice_Btn);
        PVPLabel.text = LanguageData.UIString(LanguageKey.PVP_Title_Label);
        GiftLabel.text = LanguageData.UIString(LanguageKey.Main_Gift_Btn);
        StoryBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Story_Btn);
        ChallengeBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Challenge_Btn);
        RaidBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Raid_Btn);
        GirlEventBtnLabel.text = LanguageData.UIString(LanguageKey.Main_FavorGirlEvent_Btn);
        ExploreLabel.text = LanguageData.UIString(LanguageKey.Main_Explore_Btn);

        menuNoticeLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_NoticeBtn_Label);
        menuAchievementLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_AchievementBtn_Label);
        menuAttendanceLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_AttendanceBtn_Label);
        menuCouponLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_CouponBtn_Label);

        // The test is >=, so a user whose Rank equals RankEnableRaid already sees the unlocked
        // button.
        if (UserData.Instance.Rank >= GlobalVariables.RankEnableRaid)
        {
            // Each of these GetComponent calls needs the UISprite and UIButton to sit on the same
            // GameObject as RaidBtnSprite; otherwise it returns null and the assignment throws.
            RaidBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt3";

            RaidBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.SelectColor;
            RaidBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.SelectColor;
            RaidBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.SelectColor;

            RaidBtnLabel.gameObject.SetActive(true);
        }
        else
        {
            RaidBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt_question";
            RaidBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.DisableColor;
            RaidBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.DisableColor;
            RaidBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.DisableColor;

            RaidBtnLabel.gameObject.SetActive(false);
        }

        if (UserData.Instance.Rank >= GlobalVariables.RankEnableChallenge)
        {
            ChallengeBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt4";

            ChallengeBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.SelectColor;
            ChallengeBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.SelectColor;
            ChallengeBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.SelectColor;

            ChallengeBtnLabel.gameObject.SetActive(true);
        }
        else
        {
            ChallengeBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt_question";

            ChallengeBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.DisableColor;
            ChallengeBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.DisableColor;
            ChallengeBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.DisableColor;

            ChallengeBtnLabel.gameObject.SetActive(false);
        }

        if (UserData.Instance.Rank >= GlobalVariables.RankEnablePvP)
        {
            PVPBtnSprite.GetComponent<UISprite>().spriteName = "main2_mainbt_S3";

            PVPBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.SelectColor;
            PVPBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.SelectColor;
            PVPBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.SelectColor;

            PVPLabel.gameObject.SetActive(true);
        }
        else
        {
            PVPBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt_Squestion";

            PVPBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.DisableColor;
            PVPBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.DisableColor;
            PVPBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.DisableColor;

            PVPLabel.gameObject.SetActive(false);
        }


		// The reward item, the hour:minute timer and the video button start hidden whatever the
		// rank.
		ItemSprite.gameObject.SetActive(false);

		HourTimeUILabel.gameObject.SetActive(false);
		ColonObj.SetActive(false);
		MinTimeUILabel.gameObject.SetActive(false);

		ShowVideoBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Mirrors ShowPanel by hiding the formation UI and the VIP button after the base hide.
    /// </summary>
    public override void HidePanel()
    {
        base.HidePanel();
        formationUI.Hide();

		MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
	}

    /// <summary>
    /// Shows the shared tabs and common UI, selects the Main tab, then recomputes every badge from
    /// current data, so a badge is only as fresh as the last call.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.Tabs.SetActive(true);
        MainMenuPanelManager.Instance.Common.SetActive(true);
        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Main);

		MainMenuPanelManager.Instance.VIPBtn.ShowVIPBtn();
        formationUI.Show();

        int i;

        // Counts gifts whose read flag is false; for example, 5 gifts with 2 read show a badge of
        // 3, and 0 hides the badge.
        int count = 0;
        for (i = 0; i < UserData.Instance.Gifts.Count; i++)
        {
            GiftData tmpGift = UserData.Instance.Gifts[i];
            if (tmpGift.read == true)
            {
                continue;
            }
            count++;
        }
        if (count > 0)
        {
            noticeGift.Show(count);
        }
        else
        {
            noticeGift.Hide();
        }

        // Raid and challenge badges are forced off here whatever the data.
        noticeRaid.SetActive(false);

        // The story badge shows only while PlayedMission(0) returns null.
        if (UserData.Instance.PlayedMission(0) == null)
        {
			noticeStory.SetActive(true);
        }
        else
        {
			noticeStory.SetActive(false);
        }
        noticeChallenge.SetActive(false);

        // Counts explore slots whose mission has finished. Slots 0 to ExploreSlot-1 are checked,
        // and a slot with no entry or with cardInvenIdx below 0 is skipped.
        int exploreSlotCount = UserData.Instance.ExploreSlot;
        int doneCount = 0;

        for (i = 0; i < exploreSlotCount; i++)
        {
            if (UserData.Instance.ExploreMissions.ContainsKey(i))
            {
                ExploreData tmpExploreData = UserData.Instance.ExploreMissions[i];
                if (tmpExploreData.cardInvenIdx >= 0)
                {
                    // startTime goes through the epoch converter, and exploreTime is read as
                    // milliseconds by TimeSpan.FromMilliseconds.
                    DateTime startDate = LAUtils.LocalTimeFromEpoch1000(tmpExploreData.startTime);
                    DateTime doneDate = startDate + TimeSpan.FromMilliseconds((double)tmpExploreData.exploreTime);

                    // Local now plus ServerTimeOffset is compared with the end time. For example,
                    // a 10:00 start with exploreTime 3,600,000 ends at 11:00, and the slot counts
                    // once the adjusted clock reads 11:00 or later.
                    DateTime stopDate = System.DateTime.Now + NetworkManager.ServerTimeOffset;

                    // Ticks are compared directly, so an adjusted time exactly equal to doneDate
                    // already counts as done.
                    if (stopDate.Ticks >= doneDate.Ticks)
                        doneCount++;
                }
            }
        }
        if (doneCount > 0)
        {
            noticeExplore.Show(doneCount);
        }
        else
        {
            noticeExplore.Hide();
        }

        // Regular achievements satisfied but not yet cleared; for example, 7 satisfied and 4
        // cleared give 3.
        int newCount = UserData.Instance.SatisfiedAchievementNum - UserData.Instance.ClearAchievementNum;

        int Daily_achievementCount = 0;
        List<_DailyAchievement> list = AchievementHelper.GetDailyAchievementInfoz();
        for (i = 0; i < list.Count; i++)
        {
            int idx = list[i].nIdx;

            // A daily entry counts only when it is in DailyAchievements with value false, its
            // nStart_Day equals NowDate's day of month, and its condition data exists and is
            // satisfied. Only the day number is compared, so nStart_Day 15 matches the 15th of any
            // month.
            if (UserData.Instance.DailyAchievements.ContainsKey(idx) &&
                UserData.Instance.DailyAchievements[idx] == false && NowDate.Day == list[i].nStart_Day)
            {
                DailyAchievementInfozData tmpData = GameData.dailyAchievements.GetDailyAcheievement(list[i].nDailyAchievementInfozIdx);
                if (tmpData != null && AchievementHelper.DailyAchievementConditionSatisfied(tmpData))
                {
                    Daily_achievementCount++;
                }
            }
        }

        int Weekly_achievementCount = 0;
        List<_WeeklyAchievement> list2 = AchievementHelper.GetWeeklyAchievementInfoz();
        for (i = 0; i < list2.Count; i++)
        {
            int idx = list2[i].nIdx;

            if (UserData.Instance.WeeklyAchievements.ContainsKey(idx) &&
                UserData.Instance.WeeklyAchievements[idx] == false)
            {
                // These constructors throw ArgumentOutOfRangeException for impossible components
                // such as month 0. Both dates fall at midnight, so the start day counts from 00:00
                // on, but on the end day NowDate is already past endDate and the entry stops
                // counting.
                DateTime startDate = new DateTime(list2[i].nStart_Year, list2[i].nStart_Month, list2[i].nStart_Day);
                DateTime endDate = new DateTime(list2[i].nEnd_Year, list2[i].nEnd_Month, list2[i].nEnd_Day);

                if (NowDate.Ticks >= startDate.Ticks && NowDate.Ticks <= endDate.Ticks)  //시작날짜와 종료날짜 사이에 오늘날짜가 존재해야함
                {
                    WeeklyAchievementInfozData tmpData = GameData.weeklyAchievements.GetWeeklyAcheievement(list2[i].nWeeklyAchievementInfozIdx);
                    if (tmpData != null && AchievementHelper.WeeklyAchievementConditionSatisfied(tmpData))
                    {
                        Weekly_achievementCount++;
                    }
                }
            }
        }

        // Regular, daily and weekly counts share one badge on the dropdown button.
        int tmpCount = newCount + Daily_achievementCount + Weekly_achievementCount;
        if (tmpCount > 0)
        {
            noticeAchievement4DropDownButton.Show(tmpCount);
        }
        else
        {
            noticeAchievement4DropDownButton.Hide();
        }

        // Below the PVP rank the badge stays hidden even if missions exist; otherwise it shows
        // accepted plus result missions, e.g. 2 + 1 gives 3.
        if (UserData.Instance.Rank >= GlobalVariables.RankEnablePvP)
        {
            int pvpCount = UserData.Instance.AcceptPVPMissions.Count + UserData.Instance.ResultPVPMissions.Count;
            if (pvpCount > 0)
            {
                noticePVP.Show(pvpCount);
            }
            else
            {
                noticePVP.Hide();
            }
        }
        else
        {
            noticePVP.Hide();
        }

        // Must run before the badge check because it refreshes eventData, which
        // OnClickGirlsEventBtn also reads later.
        CheckGirlScenarioData();
        if (eventData != null)
        {
            noticeGirlEvent.SetActive(true);
        }
        else
        {
            noticeGirlEvent.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down with Time.deltaTime, so the interval is 60 seconds of game time at any frame
    /// rate. Because the timer is reset to 60 right before Init, the guard stays true and the
    /// refresh repeats for as long as the panel updates.
    /// </summary>
    protected override void Update()
    {
        if (updateTime > 0f)
        {
            updateTime -= Time.deltaTime;
            if (updateTime <= 0f)
            {
                this.updateTime = 60f;
                this.Init(keepAliveRewardData);
            }
        }
    }
    GirlEventInfozData eventData = null;
    /// <summary>
    /// Takes the first girl in AvailableGirls order whose GirlScenarioData is non-null and stops
    /// there. Both fields are cleared first, so if no girl has one, no earlier result remains.
    /// </summary>
    public void CheckGirlScenarioData()
    {
        eventGirl = -1;
        eventData = null;

        for (int i = 0; i < GameData.girlEvents.AvailableGirls.Count; i++)
        {
            int girl = GameData.girlEvents.AvailableGirls[i];

            GirlEventInfozData geid = UserData.Instance.GirlScenarioData(girl);
            if (geid != null)
            {
                eventGirl = girl;
                eventData = geid;
                break;
            }
        }
        return;
    }

    /// <summary>
    /// When CheckTutorial queues a tutorial step, the login event, status check and package popups
    /// are all skipped for this showing. Otherwise each yield return StartCoroutine waits for the
    /// nested coroutine to finish, so the login popup request, the FP reward popup and the package
    /// popups come in that order before TriggerPopupManager.Init and ProcTemporaryUserData run.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess()
    {
        bool tutorial = CheckTutorial();
        if (tutorial == false)
        {
            yield return StartCoroutine(CheckLoginEvent());

			yield return StartCoroutine(CheckStatusFromServer());

            yield return StartCoroutine(CheckPackagePopup());

            TriggerPopupManager.Init();
            UserData.Instance.ProcTemporaryUserData();
        }

        yield return null;
    }

    /// <summary>
    /// The card index is ignored; any card opens the explore panel.
    /// </summary>
    public void OnClickCard(int i)
    {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_EXPLORE);
    }

    public void OnClickStoryBtn()
    {
        GlobalVariables.Instance.MissionType = MissionType.Story;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_QUEST);
    }

    /// <summary>
    /// Rank is checked again because Start only restyles the button; a locked button still calls
    /// this and gets the notice popup.
    /// </summary>
    public void OnClickRaidBtn()
    {
        if (UserData.Instance.Rank >= GlobalVariables.RankEnableRaid)
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_RAID);
        }
        else
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Notice_0), LanguageData.UIString(LanguageKey.Notice_Raid),
                null, null, false);
        }
    }

    /// <summary>
    /// Shows a fixed popup whose text is written directly here rather than taken from LanguageData.
    /// </summary>
    public void OnClickRVRBtn()
    {
        CommonPopup.Instance.SetPopup("準備中", "準備中です", null, null, false);
    }

    public void OnClickChallengeBtn()
    {
        if (UserData.Instance.Rank >= GlobalVariables.RankEnableChallenge)
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CHALLENGE);
        }
        else
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Notice_0), LanguageData.UIString(LanguageKey.Notice_Challenge),
                                          null, null, false);
        }
    }
    public void OnClickNoticeBtn()
    {
        WebView.Instance.Show(WebView.WebViewKind.Notice);
    }
    public void OnClickGiftBtn()
    {
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIFT);
	}
    public void OnClickPVPBtn()
    {
        if (UserData.Instance.Rank >= GlobalVariables.RankEnablePvP)
        {
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_PVP);
        }
        else
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Notice_0), LanguageData.UIString(LanguageKey.Notice_PVP),
                                          null, null, false);
        }
    }

    public void OnClickAchievementBtn()
    {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_ACHIEVEMENT);
    }

	public void OnClickSurveyBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SERIAL_NUMBER);
	}

	public void OnClickExploreBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_EXPLORE);
	}

	/// <summary>
	/// With no pending scenario from the last CheckGirlScenarioData it opens the event panel.
	/// Otherwise the girl and her scenario are passed to GirlScriptPanel.SetScenario before the
	/// switch, so the script panel has them when it opens.
	/// </summary>
	public void OnClickGirlsEventBtn()
	{
		if (eventData == null)
		{
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_EVENT);
		}
		else
		{
			GirlScriptPanel.SetScenario(eventGirl, eventData);
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_SCRIPT);
		}
	}

	/// <summary>
	/// The spinner is hidden as soon as any reply arrives, and a null or failed packet shows
	/// nothing. Unlike CheckLoginEvent, this path neither stores GotLoginEvent nor uses the
	/// stamping popup.
	/// </summary>
	public void OnClickLoginEventBtn()
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.GMGetLoginEventInfo(delegate (Protocol packet)
        {
            LoadingSpinner.Instance.Hide();

            MSGSM_GM_GetLoginEventInfo pPacket = packet as MSGSM_GM_GetLoginEventInfo;
            if (pPacket == null)
            {
                return;
            }

            if (pPacket.MSGHeader.bResult == true)
            {
                List<_LoginEventInfo> loginEvent = new List<_LoginEventInfo>();
                // Dictionary values come out in no defined order, so they are copied out and
                // sorted by nIdx ascending before the popup lists them.
                foreach (_LoginEventInfo item in pPacket.m_Data.LoginEventInfo.Values)
                {
                    loginEvent.Add(item);
                }
                loginEvent.Sort((_LoginEventInfo c1, _LoginEventInfo c2) => { return c1.nIdx.CompareTo(c2.nIdx); });

                loginEventPopup.UpdateInfo(loginEvent);
                loginEventPopup.ShowPopup();
            }
        }
        );        
    }

    public void OnClickFacebookBtn()
    {
        WebView.Instance.Show(WebView.WebViewKind.Facebook);
    }


    /// <summary>
    /// Queues a click on the title label, waits until TutorialUI reports no tutorial running, turns
    /// both UI event receivers off, and pauses 0.3 seconds. It then queues a text step and clicks
    /// on the title popup's tutorial item and OK button, waits again, and moves to step 12, where
    /// CheckTutorial queues the gacha tab step.
    /// </summary>
    IEnumerator TitleTutorial()
    {
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_29_0),
                UserInfoUI.Instance.TitleLabel.gameObject, new Vector3(30, -70, 0), UserInfoUI.Instance.OnTitleBtnClicked, null, true));

        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }
        GlobalVariables.Instance.SetUIEventReceiver(false);
        GlobalVariables.Instance.SetUI2EventReceiver(false);

        yield return new WaitForSeconds(0.3f);

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, false,
            LanguageData.TutorialString(LanguageKey.Tutor_30_0), null, Vector3.zero, null));

        // The Tutor_30_1 text has a {0} placeholder that receives achievement title 1.
        string text = string.Format(LanguageData.TutorialString(LanguageKey.Tutor_30_1), LanguageData.AchievementTitle(1));

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, text,
                MainMenuPanelManager.Instance.TitlePopup.tutoItem.gameObject, new Vector3(0, 100, 0), MainMenuPanelManager.Instance.TitlePopup.tutoItem.OnClicked));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, text,
            MainMenuPanelManager.Instance.TitlePopup.OKBtnLabel.transform.parent.gameObject, new Vector3(0, 100, 0)));

        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }
        TutorialUI.TutorialStep = 12;
        CheckTutorial();
    }

    /// <summary>
    /// Returns true when the current TutorialUI.TutorialStep queued or started something, which
    /// makes ShowPanelPostProcess skip its usual popups. Steps 2 to 12 and 30 are handled, and any
    /// other value returns false.
    /// </summary>
    bool CheckTutorial()
    {
        bool retv = false;

        if (TutorialUI.TutorialStep == 30)
        {
            // Step 30 skips the menu and loads the first tutorial mission with a fixed formation
            // written into GlobalVariables. The six arrays are index-aligned, one entry per slot,
            // so all must keep length 6. missionz[0] throws if LoadTutorialDirect returns an empty
            // list.
            GlobalVariables.Instance.MissionType = MissionType.Tutorial;
            List<MissionData> missionz = ResourceManager.Instance.LoadTutorialDirect(1);
            int nCurrentMission = 1;

            int[] baseIdx;
            int[] idx;
            int[] lv;
            int[] luck;
            _CardWingman[] wingman;
            UserCardData[] userCardData;
            baseIdx = new int[6];
            idx = new int[6];
            lv = new int[6];
            luck = new int[6];
            wingman = new _CardWingman[6];
            userCardData = new UserCardData[6];
            baseIdx[0] = 63;
            idx[0] = 63;
            lv[0] = 1;
            luck[0] = 0;
            wingman[0] = new _CardWingman();
            wingman[0].nIdx = 1;
            wingman[0].nLevel = 1;
            wingman[0].nElementalType = 1;
            userCardData[0] = null;
            baseIdx[1] = 91;
            idx[1] = 91;
            lv[1] = 1;
            luck[1] = 0;
            wingman[1] = new _CardWingman();
            wingman[1].nIdx = 2;
            wingman[1].nLevel = 1;
            wingman[1].nElementalType = 1;
            userCardData[1] = null;
            // Slots 2 to 4 share the same pattern: index -2, level 0 and no wingman.
            baseIdx[2] = -2;
            idx[2] = -2;
            lv[2] = 0;
            luck[2] = 0;
            wingman[2] = null;
            userCardData[2] = null;
            baseIdx[3] = -2;
            idx[3] = -2;
            lv[3] = 0;
            luck[3] = 0;
            wingman[3] = null;
            userCardData[3] = null;
            baseIdx[4] = -2;
            idx[4] = -2;
            lv[4] = 0;
            luck[4] = 0;
            wingman[4] = null;
            userCardData[4] = null;
            baseIdx[5] = 75;
            idx[5] = 75;
            lv[5] = 60;
            luck[5] = 0;
            wingman[5] = null;
            userCardData[5] = null;
            GlobalVariables.Instance.BaseCardIdxz = baseIdx;
            GlobalVariables.Instance.CardIdxz = idx;
            GlobalVariables.Instance.CardLevelz = lv;
            GlobalVariables.Instance.CardLuckz = luck;
            GlobalVariables.Instance.CardWingmanz = wingman;
            GlobalVariables.Instance.UserCards = userCardData;
            ResourceManager.Instance.LoadForTutorial(missionz[0], nCurrentMission);

            retv = true;
        }
        else if (TutorialUI.TutorialStep == 2)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
            LanguageData.TutorialString(LanguageKey.Tutor_2_0), StoryBtnObj, new Vector3(0, 130, 0)));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 3)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
            LanguageData.UIString(LanguageKey.Tutorial_New_6), HangarBtnObj(), new Vector3(0, 100, 0)));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 4)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
            LanguageData.TutorialString(LanguageKey.Tutor_17_0), HangarBtnObj(), new Vector3(0, 100, 0)));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 5)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
            LanguageData.TutorialString(LanguageKey.Tutor_17_0), HangarBtnObj(), new Vector3(0, 100, 0)));
            // Steps 4 and 5 queue the same text on the same hangar tab.
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 6)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
            LanguageData.TutorialString(LanguageKey.Tutor_20_0), StoryBtnObj, new Vector3(0, 130, 0)));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 7)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_27_0), null, Vector3.zero));

            // Clears the sprite's anchor before scaling. Each time step 7 runs, the scale grows by
            // another 0.15 on x and y.
            AchievementObj.GetComponent<UISprite>().SetAnchor((Transform)null);
            AchievementObj.transform.localScale += new Vector3(0.15f, 0.15f, 0);
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, false, LanguageData.UIString(LanguageKey.Tutorial_New_10),
                AchievementObj, new Vector3(0, 100, 0)));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 8)
        {
            // The coroutine runs on its own, and this returns true at once, before the title
            // tutorial has finished.
            StartCoroutine(TitleTutorial());
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 9)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true,
                LanguageData.UIString(LanguageKey.Tutorial_New_11), null, Vector3.zero, () => { TutorialUI.TutorialStep = -1; }));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 10)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
            LanguageData.TutorialString(LanguageKey.Tutor_33_0), HangarBtnObj(), new Vector3(0, 100, 0)));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 11)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, false,
                LanguageData.TutorialString(LanguageKey.Tutor_35_1), null, Vector3.zero, null));
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, false,
                LanguageData.TutorialString(LanguageKey.Tutor_35_2), null, Vector3.zero, () => { TutorialUI.TutorialStep = GameData.tutorialInfoz.NextTutorial(11); }));
            retv = true;
        }
        else if (TutorialUI.TutorialStep == 12)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true,
            LanguageData.UIString(LanguageKey.Tutorial_3_1), GachaBtnObj(), new Vector3(0, 100, 0)));
            retv = true;
        }

        return retv;
    }

    /// <summary>
    /// Finds the tab button by casting the MainMenuTab value to an index, so TabBtns must hold an
    /// entry at that position; GachaBtnObj works the same way.
    /// </summary>
    GameObject HangarBtnObj()
    {
        return MainMenuPanelManager.Instance.TabBtns[(int)MainMenuTab.Hangar].mainMenuTabBtn.gameObject;
    }

    GameObject GachaBtnObj()
    {
        return MainMenuPanelManager.Instance.TabBtns[(int)MainMenuTab.Gacha].mainMenuTabBtn.gameObject;
    }

    /// <summary>
    /// Applies the today and delay filters by passing true, then yields one frame.
    /// </summary>
    IEnumerator CheckPackagePopup()
    {
        ShowEventPopup(true);
        yield return null;
    }

    /// <summary>
    /// Runs only while NowLoginGift is set. The flag is cleared right after the request is sent, so
    /// a later call does not request again. end is set first in the callback, so the wait ends even
    /// for a null or failed packet. The stamping popup coroutine is started but not awaited.
    /// </summary>
    IEnumerator CheckLoginEvent()
    {
        if (GlobalVariables.Instance.NowLoginGift == true)
        {
            LoadingSpinner.Instance.Show();
            bool end = false;
            bool show = false;
            NetworkManager.GMGetLoginEventInfo(delegate (Protocol packet)
            {
                end = true;
                LoadingSpinner.Instance.Hide();

                MSGSM_GM_GetLoginEventInfo pPacket = packet as MSGSM_GM_GetLoginEventInfo;
                if (pPacket == null)
                {
                    return;
                }

                if (pPacket.MSGHeader.bResult == true)
                {
                    show = true;
                    List<_LoginEventInfo> loginEvent = new List<_LoginEventInfo>();
                    foreach (_LoginEventInfo item in pPacket.m_Data.LoginEventInfo.Values)
                    {
                        loginEvent.Add(item);
                    }
                    loginEvent.Sort((_LoginEventInfo c1, _LoginEventInfo c2) => { return c1.nIdx.CompareTo(c2.nIdx); });
                    loginEventPopup.UpdateInfo(loginEvent);

                    // The sorted list is stored in UserData as well as passed to the popup.
                    UserData.Instance.GotLoginEvent = loginEvent;
                    StartCoroutine(loginEventPopup.ShowPopupAndStamp());
                }
            });
            GlobalVariables.Instance.NowLoginGift = false;
            while (end == false)
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

	/// <summary>
	/// isMenuOpen starts true, so the first click flips it to false and plays the menu animation in
	/// reverse.
	/// </summary>
	public void OnClickMenuBtn()
	{
		if (isMenuOpen == true)
		{
			isMenuOpen = false;
		}
		else
		{
			isMenuOpen = true;
		}
		StartCoroutine(OpenMenuAnimator(isMenuOpen));
	}

	private bool isMenuOpen = true;

	/// <summary>
	/// Forward play pairs with a -180 degree arrow turn on z, and reverse play pairs with zero
	/// rotation. The arrow turns only after the animation stops playing, and if Play returns null
	/// the arrow is left as it was.
	/// </summary>
	private IEnumerator OpenMenuAnimator(bool isShow)
	{
		ActiveAnimation anim = null;
		Vector3 rotArrow = new Vector3(0, 0, 0);

		if (isShow == true)
		{
			anim = ActiveAnimation.Play(menuAnim, AnimationOrTween.Direction.Forward);
			rotArrow.z = -180;
		}
		else
		{
			anim = ActiveAnimation.Play(menuAnim, AnimationOrTween.Direction.Reverse);
		}

		if (anim == null)
		{
			yield break;
		}

		while (anim.isPlaying)
		{
			yield return null;
		}

		menuArrowSprite.transform.localRotation = Quaternion.Euler(rotArrow);
	}

	/// <summary>
	/// Returns true only when it consumed the back press by closing an open login event popup, and
	/// false otherwise.
	/// </summary>
	public override bool TapBackButton()
	{
		if (loginEventPopup.IsShow == true)
		{
			loginEventPopup.HidePopup();
			return true;
		}

		return false;
	}

	public void OnClickedAccessBtn()
	{
		MainMenuPanelManager.Instance.ShowOperationBase();
	}

    /// <summary>
    /// Fills up to six package popup slots in MainMenuPanelManager, going through popup data built
    /// for the main position from last to first. popupIdx -1 allows every entry; any other value
    /// allows only the entry at that list position p, not the one with that nIdx. With
    /// checkTodayView false, entries marked hidden for today are still shown, with their toggle
    /// set.
    /// </summary>
    public void ShowEventPopup(bool checkTodayView, int popupIdx = -1)
    {
		// Minutes since local midnight, from 0 to 1439, compared with the minutes stored under the
		// DelayPopup keys.
		int nowMin = (int)System.DateTime.Now.TimeOfDay.TotalMinutes;
		bool vip0 = true;
		// Reset to six -1 entries each call, so only this call's values remain.
		MainMenuPanelManager.Instance.iapIdx = new int[] { -1, -1, -1, -1, -1, -1 };
		GameData.popups.BuildPopupData(PopupGameData.PopupPos.Main);
		DateTime now = LAUtils.CurrentDateTime;
        int iCount = 0;
        // vip0 becomes false if any purchase of item type 27 has an EndTime still in the future;
        // then popups whose target has item type 27 are skipped below.
        for (int i = 0; i < UserData.Instance.BuyIAPInfo.Count; i++)
        {
            int itemType = UserData.Instance.BuyIAPInfo[i].ItemType;
            if (itemType == 27)
            {
                DateTime finishTime = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.BuyIAPInfo[i].EndTime);
                if (finishTime.Subtract(now).TotalMinutes > 0)
                {
                    vip0 = false;
                }
            }
        }
        for (int p = GameData.popups.popupInfozDataList.Count-1; p >= 0; p--)
        {
            PopupInfozData tempData = GameData.popups.popupInfozDataList[p];
            if( tempData == null)
            {
                continue;
            }
            // Written at the current iCount before any filter runs, so if this entry is then
            // skipped, the next entry reaches the same slot and overwrites it.
            if(tempData.nAction == 0)
				MainMenuPanelManager.Instance.iapIdx[iCount] = tempData.nTargetIdx;

			// These logs print the list position p, but the PlayerPrefs keys use nIdx.
			DebugEx.Log(string.Format("NotPopup_{0} : {1}, Day : {2}", p, PlayerPrefs.GetInt("NotPopup_" + tempData.nIdx.ToString(), 0), System.DateTime.Now.Day));
			DebugEx.Log(string.Format("DelayPopup_{0} : {1}", p, nowMin - PlayerPrefs.GetInt("DelayPopup_" + tempData.nIdx.ToString(), 0)));

			// The NotPopup key stores a day of month, so only the day number is compared; a value
			// saved on the same day number in an earlier month also matches.
			bool noTodayPopup = (PlayerPrefs.GetInt("NotPopup_" + tempData.nIdx.ToString(), 0) == System.DateTime.Now.Day) ? true : false;
		
			if (vip0 == false && GameData.iaps.GetItemType(tempData.nTargetIdx) == 27)
			{
				continue;
			}
			if (checkTodayView == true)
			{
				// 오늘 보지 않기를 눌렀을 경우 다음으로 넘어감
				if (noTodayPopup == true)
				{
					continue;
				}

				// Skips an entry shown within the last 30 minutes. For example, a stored 600 with
				// nowMin 620 gives 20 and is skipped, while at 631 it is shown. With no stored
				// value the default 0 is used, so every entry is skipped during the first 30
				// minutes after midnight.
				if (nowMin - PlayerPrefs.GetInt("DelayPopup_" + tempData.nIdx.ToString(), 0) <= 30)
				{
					continue;
				}

			}

			if (popupIdx == -1 || popupIdx == p)
			{
				// The slot arrays in MainMenuPanelManager need at least six entries, since iCount
				// can reach 5 before the break.
				MainMenuPanelManager.Instance.PackagePopupObjs[iCount].SetActive(true);
				MainMenuPanelManager.Instance.PackagePopupTexture[iCount].mainTexture = ResourceManager.Instance.PackagePopupTexture(tempData.szTextureName);
				MainMenuPanelManager.Instance.PackagePopupIdx[iCount] = tempData.nIdx;
				MainMenuPanelManager.Instance.PackagePopupToggles[iCount].Set(noTodayPopup);
				iCount++;
				if (iCount>= 6)
					break;
			}
		}
    }

    /// <summary>
    /// Passes false, so the button shows entries that the today and delay filters would hide.
    /// </summary>
    public void OnClickedPackageBtn()
    {
        ShowEventPopup(false);
    }


    public void OnClickedShowVideo()
	{
		DebugEx.Log("Click Show Video Button");

		TapjoyManager.Instance.OnClicked_ShowVideo();
	}

	/// <summary>
	/// Replaces the stored list on each call, including the one Update makes every 60 seconds.
	/// </summary>
	public void Init(List<KeepAliveRewardInfozData> infozData)
	{
		Infoz = infozData;
	}

    /// <summary>
    /// Uses the cached challenge info when ChallengeInfoData has it. Otherwise it fetches from the
    /// server, stores the reply, reads TodayInfo again and then opens the ranking popup. A null or
    /// failed reply only hides the spinner, and no popup opens.
    /// </summary>
    public void OnClickedRankingBtn()
    {
        todayInfo = ChallengeInfoData.Instance.TodayInfo();
        if (todayInfo == null)
        {
            LoadingSpinner.Instance.Show();

            // 도전게임 기본 정보
            NetworkManager.ChallengeInfo(delegate (Protocol packet)
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_ChallengeMission_Info pPacket = packet as MSGSM_ChallengeMission_Info;
                if (pPacket == null)
                {
                    return;
                }

                if (pPacket.MSGHeader.bResult == true)
                {
                    ChallengeInfoData.Instance.UpdateInfo(pPacket);
                    todayInfo = ChallengeInfoData.Instance.TodayInfo();

                    rankingPopup.InitInfo(todayInfo);
                    rankingPopup.ShowPopup();
                }
            });
        }
        else
        {
            rankingPopup.InitInfo(todayInfo);
            rankingPopup.ShowPopup();
        }
    }

	/// <summary>
	/// Hides only the keep-alive popup object; no other state changes.
	/// </summary>
	public void OnClieckedClose()
	{
		KeepAlivePopupObj.SetActive(false);
	}

    /// <summary>
    /// Waits for the FP reply, then keeps waiting while the reward popup is open. After that it
    /// sends the daily event quest request and returns without waiting, so ShowPanelPostProcess
    /// goes on to the package popups before that reply arrives.
    /// </summary>
    IEnumerator CheckStatusFromServer()
    {
        LoadingSpinner.Instance.Show();

        bool end = false;
        bool show = false;

        // 최신 정보를 반영하는 프로토콜 호출
        NetworkManager.ReceivedFPInfo(delegate (Protocol packet)
        {
            // end is set first so that a null or failed packet still releases the first wait loop.
            end = true;
            LoadingSpinner.Instance.Hide();

            MSGSM_ReceivedFPInfo pPacket = packet as MSGSM_ReceivedFPInfo;

            if (pPacket == null)
            {
                return;
            }

            if (pPacket.MSGHeader.bResult == true)
            {
                // With nReceivedFP of 0 no popup opens and show stays false, so the second loop
                // passes at once.
                if (pPacket.m_Data.nReceivedFP > 0)
                {
                    show = true;

                    // The fourth argument clears show, and the second wait loop below holds the
                    // coroutine until it does.
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString(LanguageKey.Main_ReceivedFP_PopupTitle),
                        string.Format(LanguageData.UIString(LanguageKey.Main_ReceivedFP_PopupDesc), pPacket.m_Data.nReceivedFP),
                        null,
                        () =>
                        {
                            show = false;
                        },
                        false
                    );
                }
            }
        });

        while (end == false)
        {
            yield return null;
        }

        while (show == true)
        {
            yield return null;
        }

        // 50 퀘스트 정보 갱신
        NetworkManager.DailyEventQuestList(delegate (Protocol packet)
        {
            MSGSM_DailyEventQuestList pPacket = packet as MSGSM_DailyEventQuestList;

            if (pPacket == null)
            {
                return;
            }

            if (pPacket.MSGHeader.bResult == true)
            {
                // The old list is cleared only on success, so the stored quests match just the
                // latest successful reply; a failed reply leaves the previous list as it was.
                GlobalVariables.Instance.ClearDailyEventQuest();

                foreach (_DailyEventQuestInfo item in pPacket.m_Data.DailyQuestz.Values)
                {
                    GlobalVariables.Instance.AddDailyEventQuest(item);

                    DebugEx.Log("(" + item.nQIdx + "," + item.nBonusType + "," + item.fValue + ")");
                }
            }
        });
    }
}
