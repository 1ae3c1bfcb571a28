/*
 * Runs the end-of-mission result screen. When the panel is shown, it creates a reward-box child UI
 * and reads the stored result data. It then rolls the player's money and experience back to their
 * pre-game values so that the ResultAnim coroutine can count them up to the final totals. After
 * the count, it offers a reward box, asks the server for a reward directly, or simply shows the
 * navigation buttons, depending on mission type and success. A mouse press lowers skipTime, which
 * shortens every later wait in the running animations. Reward picks are laid out in rewardObjs,
 * and every navigation button destroys the reward-box UI before changing panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameResultPanel : BasePanel
{
    public GameObject clearObj;
    public GameObject failObj;
    public UILabel MissionNameLabel;

    public UILabel MoneyLabel;
    public UILabel MoneyValueLabel;
    public UILabel ExpLabel;
    public UILabel ExpValueLabel;
    public UILabel ExpPercentLabel;
    public UIProgressBar ExpBar;

    public GameObject Btns;

    public GameObject RestartBtn;
    public GameObject NextBtn;
    public GameObject MainMenuBtn;
    public GameObject ToListBtn;
    public UILabel RestartBtnLabel;
    public UILabel NextBtnLabel;
    public UILabel MainMenuBtnLabel;
    public UILabel ToListBtnLabel;

    public GameObject RewardBoxBtn;
    public GameObject RewardBoxOpen;
    public GameObject GhemObj;
    public GameObject ExpObj;
    public GameObject RewardBoxPrefab;
    /// <summary>
    /// Created by CreateRewardBoxUI and destroyed by DestroyRewardBoxUI. ShowPanel must create it
    /// before SetResult runs, because SetResult calls into it.
    /// </summary>
    private RewardBoxUI RewardBoxUI;

    /// <summary>
    /// Fixed slots for earned rewards, filled in order by OnSelectReward. SetRewardObjsPosition has
    /// layouts for one to six of them.
    /// </summary>
    public Reward[] rewardObjs;

    private int prevGhem;
    private int gainGhem;
    private int missionGhem;
    /// <summary>
    /// Share of gainGhem earned during play. ResultAnim counts it after missionGhem.
    /// </summary>
    private int playGhem;
    private int prevExp;
    private int gainExp;
    /// <summary>
    /// Totals read from UserData before the rollback in SetResult. ResultAnim writes them back once
    /// each count finishes.
    /// </summary>
    private int finalExp;
    private int finalGhem;
    private MissionType missionType;
    private int missionIdx;
    private int clearCount;
    private List<RewardData> gainRewards = new List<RewardData>();
    private bool clear;
    private int grade;

    public AudioClipName ClearSound;
    public AudioClipName FailSound;
    public AudioClip CountClip;

    /// <summary>
    /// Snapshot of the tutorial step taken in SetResult. HideRewardAndShowGameResult reads this
    /// copy later, not the live TutorialUI value.
    /// </summary>
    int TutorialStep = -1;
    /// <summary>
    /// Multiplier on every animation wait. A mouse press drops it to 0.01, making the remaining
    /// waits about a hundred times shorter.
    /// </summary>
    float skipTime = 1.0f;

    /// <summary>
    /// Second multiplier on the money-stage waits. SetResult sets it to 0.2 for a failed mission,
    /// so those waits run five times shorter.
    /// </summary>
    float resultTime = 1.0f;

    /// <summary>
    /// Fills the static labels with localized text. SetResult relabels Next and ToList again for
    /// each result, because the challenge and raid branches change them.
    /// </summary>
    protected override void Start()
    {
        MoneyLabel.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);
        ExpLabel.text = LanguageData.UIString(LanguageKey.GameResult_GainExp_Label);
        RestartBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
        NextBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Next_Btn);
        MainMenuBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_MainMenu_Btn);
        ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Btn);
    }

    /// <summary>
    /// Copies the result into fields and prepares the money and exp rows for counting. It then
    /// decides which buttons are visible, clickable and how they are labelled for the mission type.
    /// </summary>
    void SetResult(GameResultData data)
    {
        TutorialStep = TutorialUI.TutorialStep;

        missionType = data.missionType;
        missionIdx = data.missionIdx;
        clear = data.clear;
        grade = data.grade;

        if (missionType == MissionType.Main || missionType == MissionType.SpecialMission)
        {
            // Only main and special missions read a clear count. It is later passed to
            // RewardBoxUI.SetRewards.
            clearCount = UserData.Instance.ClearCount(missionIdx);
        }

        if (clear)
        {
			clearObj.SetActive (true);
			failObj.SetActive (false);
        }
        else
        {
			resultTime = 0.2f;
			clearObj.SetActive (false);
			failObj.SetActive (true);
        }

        if (data != null)
        {
            // Splits a name such as "Stage 1 - Forest" onto two lines by turning " - " into a
            // newline.
            string missionName = data.missionName.Replace(" - ", "\n");
            MissionNameLabel.text = missionName;

            gainGhem = data.gainGhem;
            gainExp = data.gainExp;

            playGhem = data.playGhem;
            // The mission's fixed reward is the total minus the play share. For example, a gain of
            // 150 with 40 from play gives 110.
            missionGhem = gainGhem - playGhem;

            prevExp = data.prevExp;
            prevGhem = data.prevGhem;

        }
        else
        {
            MissionNameLabel.text = string.Empty;
            gainGhem = 0;
            gainExp = 0;
            prevExp = UserData.Instance.Exp;
            prevGhem = UserData.Instance.Money;
        }

        // Reads the current UserData totals as the end values, then resets UserData to the
        // previous values. This lets the animation show the balance rising, and it only ends on
        // the true totals because ResultAnim restores them.
        finalExp = UserData.Instance.Exp;
        finalGhem = UserData.Instance.Money;

        UserData.Instance.SetMoney(prevGhem);
        UserData.Instance.SetExp(prevExp);

        MoneyValueLabel.text = 0.ToString();
        ExpValueLabel.text = 0.ToString();
        // Draws the exp bar at the prevExp position with a gain of zero.
        SetExpGain(0);

        gainRewards.Clear();

        RewardBoxUI.setUserCardBooks();

		// Restores the default layout on every call, because the raid branch hides Restart and
		// Next, raises the buttons and relabels ToList on a previous result.
		MainMenuBtn.GetComponent<Transform>().localPosition = new Vector3(-115f, -420f, 0f);
        ToListBtn.GetComponent<Transform>().localPosition = new Vector3(115f, -420f, 0f);
        RestartBtn.gameObject.SetActive(true);
        NextBtn.gameObject.SetActive(true);
		NextBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Next_Btn);
		ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Btn);
		
        // On a main mission, Restart is always clickable. Next is disabled after a failure or on
        // the last mission of the final stage.
        if (missionType == MissionType.Main)
        {
			EnableRestartBtn (true);

            int stage = GlobalVariables.Instance.StageId;
            int mission = GlobalVariables.Instance.MissionId;

            if (!clear)
            {
				EnableNextBtn (false);
            }
            else if (stage == GlobalVariables.StageMax && GameData.missions.IsLastMissionInStage(stage, mission))
            {
				EnableNextBtn (false);
            }
            else
            {
				EnableNextBtn (true);
            }
        }
        else if (missionType == MissionType.Challenge)
        {
            if (clear)
            {
				EnableRestartBtn (false);
            }
            else
            {
				EnableRestartBtn (true);
            }

            NextBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Next_Challenge_Btn);
            ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Challenge_Btn);

            if (clear && UserData.Instance.ChallengeStage <= GlobalVariables.ChallengeStageEnd)
            {
				EnableNextBtn (true);
            }
            else
            {
				EnableNextBtn (false);
            }
        }
        else if (missionType == MissionType.Raid)
        {
            RestartBtn.gameObject.SetActive(false);
            NextBtn.gameObject.SetActive(false);
            ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Raid_Btn);

            MainMenuBtn.GetComponent<Transform>().localPosition = new Vector3(-115f, -350f, 0f);
            ToListBtn.GetComponent<Transform>().localPosition = new Vector3(115f, -350f, 0f);
        }
        else
        {
			EnableNextBtn (false);
			EnableRestartBtn (false);
        }
    }

	/// <summary>
	/// Disables only the collider and greys the label, so the button stays visible but ignores
	/// clicks. EnableNextBtn does the same for Next.
	/// </summary>
	void EnableRestartBtn(bool enable)
	{
		RestartBtn.collider.enabled = enable;
		RestartBtnLabel.color = enable ? Color.white : Color.gray;
	}

	void EnableNextBtn(bool enable)
	{
		NextBtn.collider.enabled = enable;
		NextBtnLabel.color = enable ? Color.white : Color.gray;
	}

    /// <summary>
    /// Shows the bar for prevExp plus the given gain as progress between the current rank's
    /// threshold and the next. For example, 250 + 50 = 300 with GetExp(rank) 200 and GetExp(rank+1)
    /// 400 gives (300-200)/(400-200) = 0.5, shown as "50.00%". The format pads to two integer
    /// digits, so 5.5 becomes "05.50%".
    /// </summary>
    public void SetExpGain(int exp)
    {
        int finalExpNow = prevExp + exp;

        int rank = GameData.ranks.GetRank(finalExpNow);
        int prevRankExp = GameData.ranks.GetExp(rank);
        int nextRankExp = GameData.ranks.GetExp(rank + 1);
        float percent = ((float)finalExpNow - prevRankExp) / (nextRankExp - prevRankExp);

        ExpBar.value = percent;
        ExpValueLabel.text = exp.ToString();
        ExpPercentLabel.text = string.Format("{0:00.00}%", percent*100);
    }

    /// <summary>
    /// Blocks the main tab buttons and user info while the result is up; HidePanel re-enables them.
    /// With DoNotInitPanel set, it only re-shows the existing reward-box UI instead of replaying
    /// the result.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.EnableTabBtns(false);
        UserInfoUI.Instance.SetEnable(false);

        if (DoNotInitPanel)
        {
            RewardBoxUI.ShowRewardBoxUI(true);
        }
        else
        {
            // Must come before SetResult, which calls setUserCardBooks on this instance.
            CreateRewardBoxUI();
            SetResult(GlobalVariables.Instance.GameResultData);

            StartCoroutine(ResultAnim());
            if (GlobalVariables.Instance.GameResultData.clear)
            {
                AudioManager.Instance.playSoundEffect(ClearSound);
            }
            else
            {
                AudioManager.Instance.playSoundEffect(FailSound);
            }
            // Stops the background music until ResultAnim restarts it at the end of the count.
            AudioManager.Instance.stopBGM();
        }
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.EnableTabBtns(true);
        UserInfoUI.Instance.SetEnable(true);
    }

    /// <summary>
    /// Waits a single frame and does nothing else.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    /// <summary>
    /// Hides every row, then reveals the name, money and exp in turn. Each wait multiplies skipTime
    /// at the moment it starts, so a click mid-animation shortens all later steps.
    /// </summary>
    IEnumerator ResultAnim()
    {
        MissionNameLabel.gameObject.SetActive(false);
        GhemObj.SetActive(false);
        ExpObj.SetActive(false);
        RewardBoxBtn.SetActive(false);
        RewardBoxOpen.SetActive(false);
        Btns.SetActive(false);
        for (int i = 0; i < rewardObjs.Length; i++)
        {
            rewardObjs[i].gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.5f * skipTime * resultTime);

        MissionNameLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime * resultTime);

        GhemObj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime * resultTime);

		// The looping count sound starts only when there is money to count. The null check below
		// stops it only if it was started.
		AudioSource ghemCountSource = null;
		if (gainGhem > 0)
		{
			ghemCountSource = AudioManager.Instance.PlaySoundEffectRepeat(CountClip);
		}

        // Raises the shown gain by missionGhem times elapsed seconds while also writing the
        // running balance to UserData. The exact value is set after the loop because the
        // frame-driven time rarely lands on the end.
        float time = 0;
        int gainNow = 0;
        while (time < 1.0f * skipTime * resultTime)
        {
            gainNow = (int)(missionGhem * time);
            MoneyValueLabel.text = gainNow.ToString();
            UserData.Instance.SetMoney(prevGhem + gainNow);
            time += Time.deltaTime;
            yield return null;
        }
        gainNow = missionGhem;
        MoneyValueLabel.text = gainNow.ToString();
        UserData.Instance.SetMoney(prevGhem + gainNow);

        yield return new WaitForSeconds(0.7f * skipTime * resultTime);

        time = 0;
        while (time < 1.0f * skipTime * resultTime)
        {
            // Second stage: counts from missionGhem up by the play share toward gainGhem.
            gainNow = missionGhem + (int)(playGhem * (time));
            MoneyValueLabel.text = gainNow.ToString();
            UserData.Instance.SetMoney(prevGhem + gainNow);
            time += Time.deltaTime;
            yield return null;
        }
        MoneyValueLabel.text = gainGhem.ToString();
        // Ends on finalGhem read in SetResult rather than on prevGhem plus the gain.
        UserData.Instance.SetMoney(finalGhem);

		if(ghemCountSource != null)
		{
			AudioManager.Instance.StopSoundEffect(ghemCountSource);
		}

        yield return new WaitForSeconds(0.5f * skipTime * resultTime);

        ExpObj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime * resultTime);

		AudioSource expCountSource = null;
		if (gainExp > 0)
		{
			expCountSource = AudioManager.Instance.PlaySoundEffectRepeat(CountClip);
		}

        time = 0;
        // The exp count is scaled by skipTime only, not by resultTime, so it lasts about one
        // second even after a failure.
        while (time < 1.0f * skipTime)
        {
            int expNow = (int)(gainExp * time);
            SetExpGain(expNow);
            UserData.Instance.SetExp(prevExp + expNow);
            time += Time.deltaTime;
            yield return null;
        }
        SetExpGain(gainExp);
        UserData.Instance.SetExp(finalExp);

		if(expCountSource != null)
		{
			AudioManager.Instance.StopSoundEffect(expCountSource);
		}

        yield return new WaitForSeconds(0.5f * skipTime * resultTime);

        // Restarts the music stopped in ShowPanel.
        AudioManager.Instance.playBGM(BGM);

        // A cleared main or special mission shows the reward box button, and Btns stay hidden
        // until OnClickRewardBoxBtn gets a reply. A cleared challenge asks the server at once and
        // adds the returned card straight into rewardObjs. Every other case just shows the
        // buttons.
        if ((missionType == MissionType.Main || missionType == MissionType.SpecialMission) && clear)
        {
            RewardBoxBtn.SetActive(true);
        }
        else if (missionType == MissionType.Challenge && clear)
        {
            LoadingSpinner.Instance.Show();

            NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, (Protocol p) =>
            {
                LoadingSpinner.Instance.Hide();
                Btns.SetActive(true);

                MSGSM_RewardBox recv = p as MSGSM_RewardBox;
                // If the reply is missing or failed, the buttons are still shown by the line
                // above, but no reward is added.
                if (recv != null && recv.MSGHeader.bResult)
                {
                    int type = (int)RewardType.Card;
                    int value = recv.m_Data.Card.nPlayerCardInfoIdx;
                    int num = 1;

                    OnSelectReward(new RewardData(type, value, num, -1));
                }
            });
        }
        else
        {
            Btns.SetActive(true);
        }

        // Uses the live tutorial step here, unlike the snapshot used after the reward box closes.
        // It routes clicks on the reward box button to the tutorial.
        if (TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.Popup, true, true, LanguageData.TutorialString(LanguageKey.Tutor_6_0), this.gameObject));
            UIButton button = RewardBoxBtn.GetComponent<UIButton>();
            TutorialUI.Instance.AddEventDelegate(button.onClick, () => { TutorialUI.Instance.OnClick(); });
        }

        yield return null;
    }

    /// <summary>
    /// Each navigation handler destroys the reward-box UI first, so the next ShowPanel builds a
    /// fresh one.
    /// </summary>
    public void OnClickRestartBtn()
    {
        DestroyRewardBoxUI();
        MainMenuPanelManager.Instance.ChangePanelToRestartMission();
    }

    public void OnClickNextBtn()
    {
        DestroyRewardBoxUI();
        MainMenuPanelManager.Instance.ChangePanelToNextMission();
    }

    public void OnClickMainMenuBtn()
    {
        DestroyRewardBoxUI();
        MainMenuPanelManager.Instance.StackClear();
        MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
    }

    public void OnClickToListBtn()
    {
        DestroyRewardBoxUI();
        MainMenuPanelManager.Instance.ChangePanelToLastMissionEnter();
    }

    /// <summary>
    /// The null check turns repeated calls into no-ops.
    /// </summary>
    void DestroyRewardBoxUI()
    {
        if (RewardBoxUI != null)
        {
            Destroy(RewardBoxUI.gameObject);
            RewardBoxUI = null;
        }
    }

    /// <summary>
    /// Creates the child only when none exists, so a re-shown panel keeps its box. The scale is
    /// reset to one after reparenting so the prefab keeps its own size under the panel.
    /// </summary>
    void CreateRewardBoxUI()
    {
        if (RewardBoxUI == null)
        {
            GameObject rewardBoxObj = Instantiate(RewardBoxPrefab) as GameObject;
            rewardBoxObj.transform.parent = transform;
            rewardBoxObj.transform.localScale = Vector3.one;

            RewardBoxUI = rewardBoxObj.GetComponent<RewardBoxUI>();
        }
    }

    /// <summary>
    /// Builds the reply handler first, then sends a request that matches the mission type. Types
    /// other than main, special and raid send nothing and show no spinner.
    /// </summary>
    public void OnClickRewardBoxBtn()
    {
        NetworkManager.EventHandler eventhandler = ((Protocol p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_RewardBox recv = p as MSGSM_RewardBox;

            if (recv != null && recv.MSGHeader.bResult)
            {
                RewardBoxBtn.SetActive(false);
                Btns.SetActive(true);

                int type = (int)RewardType.Card;
                int value = recv.m_Data.Card.nPlayerCardInfoIdx;
                int num = 1;

                // Passes the server's box list and the card it picked to RewardBoxUI, then hooks
                // the pick and OK callbacks back into this panel.
                RewardBoxUI.SetRewards(recv.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz, new RewardData(type, value, num, -1), missionType, missionIdx, clearCount, grade);
                RewardBoxUI.SelectRewardDel = OnSelectReward;
                RewardBoxUI.clickOKBtnDel = OnClickRewardBoxUIOKBtn;
                // Slides the panel's UI 640 units right so the box has the screen. Old onFinished
                // callbacks are cleared so that only ShowAnim runs once the slide ends.
                TweenPosition tweener = TweenPosition.Begin(UIObj, 0.2f, new Vector3(640, 0, 0));
                tweener.onFinished.Clear();
                EventDelegate.Add(tweener.onFinished, () =>
                {
                    RewardBoxUI.ShowAnim();
                });
            }
            else
            {
                Btns.SetActive(true);
            }
        });

        if (missionType == MissionType.Main || missionType == MissionType.SpecialMission)
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, eventhandler);
        }
        else if (missionType == MissionType.Raid)
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.RewardBoxRaid(missionIdx, eventhandler);
        }
    }

    /// <summary>
    /// Writes the reward into the slot at index gainRewards.Count, so picks fill rewardObjs in
    /// order. A pick beyond the array length would index out of range.
    /// </summary>
    void OnSelectReward(RewardData reward)
    {
        RewardBoxBtn.SetActive(false);

        rewardObjs[gainRewards.Count].SetReward(reward);
        gainRewards.Add(reward);
        SetRewardObjsPosition(gainRewards.Count);
        
        Btns.SetActive(true);
    }

    /// <summary>
    /// Shows the first num slots, hides the rest, and centres them on the origin. Because of
    /// integer division, 110/2 = 55: two slots sit at ±55, four at -165, -55, 55 and 165. Five use
    /// a narrower 90 spacing, giving -180 to 180, and six form two rows of three at y ±55. For zero
    /// or more than six, it only toggles visibility.
    /// </summary>
    void SetRewardObjsPosition(int num)
    {
        int cellWidth = 110;
        int cellHeight = 110;
        for (int i = 0; i < num; i++)
        {
            rewardObjs[i].gameObject.SetActive(true);
        }
        for (int i = num; i < rewardObjs.Length; i++)
        {
            rewardObjs[i].gameObject.SetActive(false);
        }

        if (num == 1)
        {
            rewardObjs[0].transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (num == 2)
        {
            rewardObjs[0].transform.localPosition = new Vector3(-cellWidth / 2, 0, 0);
            rewardObjs[1].transform.localPosition = new Vector3(+cellWidth / 2, 0, 0);
        }
        else if (num == 3)
        {
            rewardObjs[0].transform.localPosition = new Vector3(-cellWidth*1, 0, 0);
            rewardObjs[1].transform.localPosition = new Vector3(0, 0, 0);
            rewardObjs[2].transform.localPosition = new Vector3(+cellWidth*1, 0, 0);
        }
        else if (num == 4)
        {
            rewardObjs[0].transform.localPosition = new Vector3(-cellWidth - cellWidth / 2, 0, 0);
            rewardObjs[1].transform.localPosition = new Vector3(-cellWidth / 2, 0, 0);
            rewardObjs[2].transform.localPosition = new Vector3(+cellWidth / 2, 0, 0);
            rewardObjs[3].transform.localPosition = new Vector3(+cellWidth + cellWidth / 2, 0, 0);
        }
        else if (num == 5)
        {
			cellWidth = 90;
            rewardObjs[0].transform.localPosition = new Vector3(-cellWidth * 2, 0, 0);
            rewardObjs[1].transform.localPosition = new Vector3(-cellWidth, 0, 0);
            rewardObjs[2].transform.localPosition = new Vector3(+0, 0, 0);
            rewardObjs[3].transform.localPosition = new Vector3(+cellWidth, 0, 0);
            rewardObjs[4].transform.localPosition = new Vector3(+cellWidth * 2, 0, 0);
        }
        else if (num == 6)
        {
            rewardObjs[0].transform.localPosition = new Vector3(-cellWidth*1, cellHeight / 2, 0);
            rewardObjs[1].transform.localPosition = new Vector3(0, cellHeight / 2, 0);
            rewardObjs[2].transform.localPosition = new Vector3(+cellWidth*1, cellHeight / 2, 0);
            rewardObjs[3].transform.localPosition = new Vector3(-cellWidth*1, -cellHeight / 2, 0);
            rewardObjs[4].transform.localPosition = new Vector3(0, -cellHeight / 2, 0);
            rewardObjs[5].transform.localPosition = new Vector3(+cellWidth*1, -cellHeight / 2, 0);
        }
		
    }

    void OnClickRewardBoxUIOKBtn()
    {
        StartCoroutine(HideRewardAndShowGameResult());
    }

    /// <summary>
    /// Waits for the box to close, slides the panel back to x 0, and waits the same 0.2 seconds
    /// (scaled by skipTime) before queuing tutorial prompts. When no tutorial case matches, it
    /// offers a friend request to the helper used in the mission.
    /// </summary>
    IEnumerator HideRewardAndShowGameResult()
    {
        yield return StartCoroutine(RewardBoxUI.Hide());
        TweenPosition tweener = TweenPosition.Begin(UIObj, 0.2f, new Vector3(0, 0, 0));
        tweener.onFinished.Clear();

        yield return new WaitForSeconds(0.2f * skipTime);


        if (TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_7_0)));
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_7_1), NextBtn, new Vector3(0, 90, 0)));
        }
        else if (TutorialStep == 2 && GlobalVariables.Instance.MissionId == 2)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_9_0), MainMenuBtn, new Vector3(0, 90, 0)));
        }
        else if (TutorialStep == 4 && GlobalVariables.Instance.MissionId == 3)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_16_0), MainMenuBtn, new Vector3(0, 90, 0)));
        }
        else if (TutorialStep == 6 && GlobalVariables.Instance.MissionId == 4)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_24_0), NextBtn, new Vector3(0, 90, 0)));
        }
        else if (TutorialStep == 6 && GlobalVariables.Instance.MissionId == 5)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true, LanguageData.TutorialString(LanguageKey.Tutor_26_0)));
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_26_1), MainMenuBtn, new Vector3(0, 90, 0)));
        }
        // 튜토리얼 일때는 절대 보여주면 안된다
        else if (UserData.Instance.IsFriend(GlobalVariables.Instance.FriendHelper.idx) == false
            && UserData.Instance.IsFriendRequestSend(GlobalVariables.Instance.FriendHelper.idx) == false
            && UserData.Instance.Friends.Count < UserData.Instance.FriendMax
            && GlobalVariables.Instance.FriendHelper.isReal)
        {
            // 해당 유저가 친구가 아니면 친구요청 띄우기
            MainMenuPanelManager.Instance.reqFriendPopup.ShowPopup(GlobalVariables.Instance.FriendHelper);
        }
    }

    /// <summary>
    /// A left mouse press anywhere on any frame speeds up the running animations.
    /// </summary>
    protected override void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OnMouseDown();
        }
    }

    void OnMouseDown()
    {
        skipTime = 0.01f;
    }
}
