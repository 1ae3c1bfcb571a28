/*
 * Runs the pick-a-box reward screen: six boxes are shuffled, the player opens one and always
 * receives rewardNow, and the others reveal random alternatives. SetRewards (missions) or
 * SetRewardsGift (gifts) resets state and calls SetRewardsRetry to deal rewards into the boxes.
 * ShowAnim slides the UI in, and Anim plays the shuffle and enables clicks. onClickRewardBox fills
 * the boxes and opens them through OpenBox, which shows the buttons and may open the card info
 * panel; while that panel is up this UI hides itself, and ShowRewardBoxUI(true) brings it back.
 * Retry asks the server for a new reward and deals again into the boxes not yet opened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardBoxUI : MonoBehaviour {
    public UILabel TitleLabel;
    public RewardBox[] boxes;
    /// <summary>
    /// Number of box slots handled; boxes must have at least this many entries.
    /// </summary>
    public static int RewardBoxCount = 6;
    public Vector3 center = new Vector3(0f, 0f, 0f);
    static readonly string ShuffleAnimName = "RewardBox_Shuffle";

    

    /// <summary>
    /// Slots already opened in this session; they are hidden on each deal and count against
    /// retryMax. Only Reset clears it, so it grows across retries.
    /// </summary>
    List<int> Opened = new List<int>();


    public delegate void OnSelectRewardDelegate(RewardData reward);
    public OnSelectRewardDelegate SelectRewardDel;

    public GameObject UIObj;
    public GameObject OKBtn;
    public GameObject RetryBtn;
    public UILabel OKBtnLabel;
    public UILabel RetryBtnLabel;
    public GameObject TwinkleEffectObj;

    /// <summary>
    /// True while the UI is hidden for the card info panel; ShowRewardBoxUI acts only then.
    /// </summary>
    public bool isRewardBoxUI { private set; get; }
    /// <summary>
    /// Slot of the last opened box, used to replay its choose animation when the UI comes back.
    /// </summary>
    int selectedCard = 0;
    public PlayingCardItem.OnClickDel onClickItem;
    /// <summary>
    /// Local copy of the user's card book, used by OpenBox to decide whether to open card info for
    /// the card received.
    /// </summary>
    Dictionary<int, CardBookData> userCardBooks = new Dictionary<int, CardBookData>();
    void OnClickItem(PlayingCardItem item) {
        if(onClickItem != null) {
            onClickItem(item);    
        }
        
    }
    
	public AudioClip rewardBoxOpenClip;
    void Start()
    {
        isRewardBoxUI = false;
        TitleLabel.text = LanguageData.UIString(LanguageKey.RewardBox_Title_Label);
        OKBtnLabel.text = LanguageData.UIString(LanguageKey.RewardBox_Ok_Btn);
        RetryBtnLabel.text = LanguageData.UIString(LanguageKey.RewardBox_Retry_Btn);
        // Wires each slot with its index so clicks report which box was picked.
        for (int i = 0; i < RewardBoxCount; i++)
        {
            boxes[i].index = i;
            boxes[i].onClickDel = onClickRewardBox;
        }
    }

    bool isOKBtn = true;
    bool isRetryBtn = true;
    
    bool isGift = false;
    int giftIdx = 0;

    public void SetRewardsGift(int giftIdx, List<_RewardBox> currentRewards, RewardData rewardNow) {
        isGift = true;
        this.giftIdx = giftIdx;
        // Gift mode: OK is centered and no retry button is shown, though retryCash and retryMax
        // are still set.
        retryCash = 1;
        retryMax = 5;
        grade = 0;
        OKBtn.transform.localPosition = new Vector3(0f, -340f, 0f);
        isOKBtn = true;
        isRetryBtn = false;
        Reset();
        SetRewardsRetry(currentRewards, rewardNow);
    }

    MissionType missionType;
    int missionIdx;
    int clearCount;

    int retryCash;
    int retryMax;
    int grade;
    public void SetRewards(List<_RewardBox> currentRewards, RewardData rewardNow, MissionType missionType, int missionIdx, int clearCount, int grade)
    {

        isGift = false;
        this.missionType = missionType;
        this.missionIdx = missionIdx;
        this.clearCount = clearCount;
        this.grade = grade;

        retryCash = 1;
        retryMax = 5;
        // Mission mode places OK to one side, leaving room for the retry button.
        OKBtn.transform.localPosition = new Vector3(90f, -385f, 0f);
        isOKBtn = true;
        isRetryBtn = true;
        Reset();
        SetRewardsRetry(currentRewards, rewardNow);
    }

    RewardData rewardNow;
    List<RewardData> rewardOthers = new List<RewardData>();
    /// <summary>
    /// Deals rewardNow plus one card per current reward into the unopened slots, each drawn at
    /// random without replacement. The deal only decides what the closed boxes hold; the clicked
    /// box is refilled with rewardNow later, and rewardOthers keeps the alternatives for that later
    /// fill.
    /// </summary>
    public void SetRewardsRetry(List<_RewardBox> currentRewards, RewardData rewardNow) {
        List<RewardData> rewards = new List<RewardData>();
        this.rewardNow = rewardNow;
        rewards.Add(rewardNow);
        rewardOthers.Clear();
        for (int i = 0; i < currentRewards.Count; i++)
        {
            RewardData reward = new RewardData((int)RewardType.Card, currentRewards[i].nPlayingCardIdx, 1, -1);
            rewardOthers.Add(reward);
            rewards.Add(reward);
        }

        

        for (int i = 0; i < RewardBoxCount; i++)
        {
            if (Opened.Contains(i))
            {
                boxes[i].gameObject.SetActive(false);
                continue;
            }
            // Random.Range with int bounds excludes the upper bound, so this picks any index in
            // the pool.
            RewardData rewardTemp = rewards[UnityEngine.Random.Range(0, rewards.Count)];

            boxes[i].Reset();
            boxes[i].SetReward(rewardTemp);
            boxes[i].gameObject.SetActive(true);
            rewards.Remove(rewardTemp);
        }
    }

    /// <summary>
    /// Clears the opened slots and the selection, closes every box and hides both buttons; it is
    /// called only when a new reward set starts, not on retry.
    /// </summary>
    void Reset()
    {

        for (int i = 0; i < RewardBoxCount; i++)
        {
            boxes[i].Reset();
        }

        Opened.Clear();
        TwinkleEffectObj.SetActive(false);
        selectedCard = 0;
        isRewardBoxUI = false;
        OKBtn.SetActive(false);
        RetryBtn.SetActive(false);
    }

    public void ShowAnim()
    {
        UIObj.transform.localPosition = new Vector3(640f, 0f, 0f);
        UIObj.SetActive(true);
        // Slides in from x 640 over 0.2 seconds; the finish list is cleared first so only this
        // Anim start runs when the tween ends.
        TweenPosition tweener = TweenPosition.Begin(UIObj, 0.2f, new Vector3(0f, 0f, 0f));
        tweener.onFinished.Clear();
        EventDelegate.Add(tweener.onFinished, () => {
            StartCoroutine(Anim());
        });
        // Going back to the previous panel stays blocked until Hide or the card info view enables
        // it again.
        MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
    }

    IEnumerator Anim()
    {
        OKBtn.SetActive(false);
        RetryBtn.SetActive(false);
        // Clicks are ignored while the shuffle plays; onClickRewardBox checks this flag.
        btnAvailable = false;
        animation.Play(ShuffleAnimName);
        while (animation.IsPlaying(ShuffleAnimName))
        {
            yield return null;
        }
        btnAvailable = true;
		
		// Gift mode skips the tutorial handling below.
		if(isGift) { yield break; }

        // During these tutorial steps retry is hidden and OK is centered; OpenBox applies
        // isRetryBtn when it shows the buttons.
        if (TutorialUI.TutorialStep == 2 || TutorialUI.TutorialStep == 4 || TutorialUI.TutorialStep == 6)
        {
            isRetryBtn = false;
            OKBtn.transform.localPosition = new Vector3(0f, -385f, 0f);
        }

        // Only on the first pick: each closed box's button also advances the tutorial popup.
        if (TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1 && selectedCard == 0)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.Popup, true, true, LanguageData.TutorialString(LanguageKey.Tutor_6_1), gameObject));
            for (int i = 0; i < RewardBoxCount; i++)
            {
                UIButton button = boxes[i].CloseSprite.GetComponent<UIButton>();
                TutorialUI.Instance.AddEventDelegate(button.onClick, () => { TutorialUI.Instance.OnClick(); });
            }
        }
    }

    public IEnumerator Hide()
    {
        TweenPosition tweener = TweenPosition.Begin(UIObj, 0.2f, new Vector3(640f, 0f, 0f));
        tweener.onFinished.Clear();
        EventDelegate.Add(tweener.onFinished, () => {
            UIObj.SetActive(false);
        });

        // Waits out the 0.2 second slide before allowing back navigation again.
        yield return new WaitForSeconds(0.2f);
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        
    }


    /// <summary>
    /// Only acts while the UI is hidden for the card info panel; showing it again clears that state
    /// and replays the chosen box's animation.
    /// </summary>
    public void ShowRewardBoxUI(bool active) {
        if (!isRewardBoxUI)
        {
            return;
        }
        UIObj.SetActive(active);
        TwinkleEffectObj.SetActive(active);
        if (active)
        {
            MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
            isRewardBoxUI = false;
            StartCoroutine(boxes[selectedCard].ChooseAnim());
        }
    }
	
	bool btnAvailable = false;
    void onClickRewardBox(int i)
    {
        if (!btnAvailable) { 
			return; 
		}
        // Cleared at once so a second click cannot start another open; Anim sets it again after
        // the next shuffle.
        btnAvailable = false;

        // The clicked box always receives rewardNow, whatever the deal placed there.
        boxes[i].SetReward(rewardNow);
        boxes[i].rewardObj.SetEnable(true);
        for (int t = 0; t < RewardBoxCount; t++)
        {
            if (t == i)
            {
                continue;
            }
            if (Opened.Contains(t))
            {
                continue;
            }
            // Each other unopened box gets a random alternative, which is removed from
            // rewardOthers after use, and is shown dimmed.
            RewardData rewardTemp = rewardOthers[UnityEngine.Random.Range(0, rewardOthers.Count)];
            boxes[t].SetReward(rewardTemp);
            boxes[t].rewardObj.SetEnable(false);
            rewardOthers.Remove(rewardTemp);
        }

        if (SelectRewardDel != null)
        {
            SelectRewardDel(rewardNow);
        }
        StartCoroutine(OpenBox(i));
        


        // Recorded after the loops, so this slot is skipped only from the next deal on.
        Opened.Add(i);

        // These tutorial steps advance only when the matching mission is the current one.
        if (TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 2)
        {
            TutorialUI.TutorialStep = GameData.tutorialInfoz.NextTutorial(2);
        }
        else if (TutorialUI.TutorialStep == 4 && GlobalVariables.Instance.MissionId == 3)
        {
            TutorialUI.TutorialStep = GameData.tutorialInfoz.NextTutorial(4);
        }
        else if (TutorialUI.TutorialStep == 6 && GlobalVariables.Instance.MissionId == 5)
        {
            TutorialUI.TutorialStep = GameData.tutorialInfoz.NextTutorial(6);
        }
    }

    IEnumerator OpenBox(int i)
    {
		AudioManager.Instance.playSoundEffect(rewardBoxOpenClip, 1f);

        // The picked box opens first; 0.7 seconds later the others open together, and after one
        // more second the picked box plays its choose animation.
        yield return StartCoroutine(boxes[i].OpenAnim());
        
        yield return new WaitForSeconds(0.7f);
        for (int t = 0; t < RewardBoxCount; t++)
        {
            if (t == i)
            {
                continue;
            }
            StartCoroutine(boxes[t].OpenAnim());
        }
        
        yield return new WaitForSeconds(1f);

        yield return StartCoroutine(boxes[i].ChooseAnim());
        TwinkleEffectObj.transform.position = boxes[i].rewardObj.transform.position;
        TwinkleEffectObj.SetActive(true);
        OKBtn.SetActive(isOKBtn);
        RetryBtn.SetActive(isRetryBtn);
        // Clicking the received card later opens its card info again.
        boxes[i].rewardObj.card.onClickDel = (PlayingCardItem item) => { OnSelectedCardBtn(i, item); };

		// A card seen for the first time is added to the local book and opens card info at once
		// with the tutorial check; a known card does so only if flagged isBuddy, and the flag is
		// then cleared so this happens once.
		if(userCardBooks.ContainsKey(boxes[i].rewardObj.card.CardData.nIdx)) {
			if(userCardBooks[boxes[i].rewardObj.card.CardData.nIdx].isBuddy) {
				userCardBooks[boxes[i].rewardObj.card.CardData.nIdx].isBuddy = false;
				OnSelectedCardBtn(i, boxes[i].rewardObj.card, true);
			}
		} else {
			userCardBooks.Add(boxes[i].rewardObj.card.CardData.nIdx, new CardBookData(boxes[i].rewardObj.card.CardData.nIdx, false));
			OnSelectedCardBtn(i, boxes[i].rewardObj.card, true);
		}
    }
    
    public delegate void OnClickOKBtnDelegate();
    public OnClickOKBtnDelegate clickOKBtnDel;
    public void OnClickOKBtn() {
        if (clickOKBtnDel != null) {
            clickOKBtnDel();
        }
    }

    /// <summary>
    /// The popup shows the cost and the retries left, retryMax minus the opened slots; e.g. 5 minus
    /// 2 opened shows 3. On confirm the count is checked before the cash.
    /// </summary>
    public void OnClickRetryBtn() {
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.RewardBox_RetryPopup_Title),
            string.Format(LanguageData.UIString(LanguageKey.RewardBox_RetryPopup_Desc), retryCash, retryMax - Opened.Count),
            () => {
                if (retryMax <= Opened.Count)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.RewardBox_RetryPopup_Title),
                        LanguageData.UIString(LanguageKey.RewardBox_RetryError_Count), null);
                }
                else if (UserData.Instance.Cash < retryCash)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.RewardBox_RetryPopup_Title),
                        LanguageData.UIString(LanguageKey.RewardBox_RetryError_Cash), null);
                }
                else
                {
                    Retry();
                }
            },
            () => {

            }
        );
    }

    void Retry()
    {
        NetworkManager.EventHandler retryCallback = (Protocol p) =>
        {
			// The spinner is hidden before the result check so it clears on failure too; a failed
			// response leaves the screen as it was.
			LoadingSpinner.Instance.Hide();
            MSGSM_RewardBox res = p as MSGSM_RewardBox;
            if (res == null || res.MSGHeader.bResult == false)
            {
                return;
            }
            TwinkleEffectObj.gameObject.SetActive(false);
            int type = (int)RewardType.Card;
            int idx = res.m_Data.Card.nPlayerCardInfoIdx;
            int amount = 1;
            RewardData rewardTemp = new RewardData(type, idx, amount, -1);
            // The new reward and the server's current box list are dealt into the unopened slots,
            // then the shuffle replays and enables clicks again.
            SetRewardsRetry(res.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz, rewardTemp);
            StartCoroutine(Anim());
        };

        NetworkManager.EventHandler retryGiftCallback = (Protocol p) =>
        {
			LoadingSpinner.Instance.Hide();
            MSGSM_Gift_RewardBox res = p as MSGSM_Gift_RewardBox;
            if (res == null || res.MSGHeader.bResult == false)
            {
                return;
            }

            int type = (int)RewardType.Card;
            int idx = res.m_Data.Card.nPlayerCardInfoIdx;
            int amount = 1;
            RewardData rewardTemp = new RewardData(type, idx, amount, -1);
            // The gift is found in the response's gift box under the key "nIdx" followed by the
            // gift index.
            string giftKey = "nIdx" + this.giftIdx;
            _Gift currentGift = null;
            if (res.m_Data.m_PCInfo.m_GiftBox.ContainsKey(giftKey))
            {
                currentGift = res.m_Data.m_PCInfo.m_GiftBox[giftKey];
            }
            if (currentGift == null)
            {
                DebugEx.LogError("null gift error");
                return;
            }
            SetRewardsRetry(currentGift.CurrentRewardBoxz, rewardTemp);
            StartCoroutine(Anim());
        };
		LoadingSpinner.Instance.Show();
        if (isGift)
        {
            NetworkManager.RewardBoxGiftRetry(this.giftIdx, retryGiftCallback);
        }
        else
        {
			// Normal and special missions send the clear count and grade; raids send only the
			// mission index.
			if(missionType == MissionType.Normal || missionType == MissionType.SpecialMission) {
				NetworkManager.RewardBoxRetry(missionIdx, clearCount, grade, retryCallback);
			} else if(missionType == MissionType.Raid) {
				NetworkManager.RewardBoxRaidRetry(missionIdx, retryCallback);
			} else {
				DebugEx.LogError("unknown type rewardbox retry");
			}
        }
    }

    /// <summary>
    /// OpenBox reads only this copy, so entries it adds or flags it clears last until the next call
    /// rebuilds the copy.
    /// </summary>
    public void setUserCardBooks()
    {
        userCardBooks.Clear();
        foreach(KeyValuePair<int, CardBookData> item in UserData.Instance.CardBooks) {
            userCardBooks.Add(item.Key, item.Value);
        }
    }
    

    /// <summary>
    /// Opens card info for the card and hides this UI; isRewardBoxUI is set first so that
    /// ShowRewardBoxUI(false) passes its guard.
    /// </summary>
    void OnSelectedCardBtn(int i, PlayingCardItem item, bool checkTutorial = false) {
        CardInfoPanel.UpdateInfo(item.Key, item.CardData, item.Exp, checkTutorial);
        MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        selectedCard = i;
        isRewardBoxUI = true;
        ShowRewardBoxUI(false);
    }
}
