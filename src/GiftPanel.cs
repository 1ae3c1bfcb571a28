/*
 * Lists the user's gifts in a scrolling panel and lets the user open, take, save or delete them
 * through server requests. GiftPanel.Reset orders UserData.Instance.Gifts and binds each list row
 * to one gift. A row click starts the itemClicked coroutine, which fills a popup and, for an
 * untaken gift, plays an optional fly-out effect and then sends the take request for its reward
 * type. Success callbacks call Reset so the rows reflect the updated list. popupOn and clickedNow
 * together block new clicks while a popup or request is active, and ClosePopup clears both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One row of the gift list; it renders a GiftData and forwards clicks to the coroutine delegate
/// its panel assigns.
/// </summary>
public class GiftItem : cUIScrollListBase
{
    public UISprite BtnSprite;
    public UISprite LockSprite;
    public UISprite ItemSprite;
    public UILabel TitleLabel;
    public UILabel DateLabel;
    public UITexture GirlTexture;
    public UISprite spGetStemp;

    public delegate IEnumerator GiftItemDel(GiftItem giftItem);
    /// <summary>
    /// Set by GiftPanel.Reset for every bound row; OnClicked runs it as a coroutine on this row.
    /// </summary>
    public GiftItemDel OnClickDel;

    /// <summary>
    /// The gift last passed to UpdateInfo, read back by the panel when the row is clicked.
    /// </summary>
    public GiftData giftData { get; private set; }

    void Start()
    {

    }

    void __SetSpriteItem()
    {
    }

    /// <summary>
    /// Each branch sets both the taken and the untaken colors and visibility, so calling this again
    /// with a different gift fully overwrites the previous look.
    /// </summary>
    public void UpdateInfo(GiftData giftData)
    {
        TitleLabel.text = giftData.title;

        // The receive time is converted from its epoch-based value and shifted by the server clock
        // offset before it is compared with the current time.
        System.DateTime recvDate = LAUtils.LocalTimeFromEpoch1000(giftData.recvDate) - NetworkManager.ServerTimeOffset;
        System.TimeSpan diff = LAUtils.CurrentDateTime - recvDate;
        // Picks the coarsest unit that is at least one. 45 minutes shows 45 in the minute format,
        // 90 minutes falls to the hour branch as 1, and 30 hours falls to the day branch as 1,
        // with fractions truncated by the int casts.
        if (diff < System.TimeSpan.FromHours(1.0))
        {
            DateLabel.text = string.Format(LanguageData.UIString(LanguageKey.Gift_RecvTimeMinute_Format), (int)diff.TotalMinutes);
        }
        else if (diff < System.TimeSpan.FromDays(1.0))
        {
            DateLabel.text = string.Format(LanguageData.UIString(LanguageKey.Gift_RecvTimeHour_Format), (int)diff.TotalHours);
        }
        else
        {
            DateLabel.text = string.Format(LanguageData.UIString(LanguageKey.Gift_RecvTimeDay_Format), (int)diff.TotalDays);
        }

        // The lock sprite marks gifts the user has saved.
        LockSprite.gameObject.SetActive(giftData.bSave);
        ItemSprite.gameObject.SetActive(true);

        // Reward types without a case hide the item icon entirely.
        switch ((RewardType)giftData.rewardType)
        {
            case RewardType.Item:
                ItemSprite.spriteName = GlobalVariables.GetItemIconSpriteName(giftData.rewardIdx);
                break;
            case RewardType.Card:
                ItemSprite.spriteName = "LAreward_icon1";
                break;
            case RewardType.Ghem:
                ItemSprite.spriteName = "ms_item_ghem5000";
                break;
            case RewardType.RewardBox:
                ItemSprite.spriteName = "LAreward_icon1";
                break;
            case RewardType.Cash:
                ItemSprite.spriteName = "ms_item_cash15";
                break;
            case RewardType.FP:
                ItemSprite.spriteName = "ms_item_friend";
                break;
            default:
                ItemSprite.gameObject.SetActive(false);
                break;
        }

        // A taken gift is dimmed to grey and shows the stamp; an untaken one resets every tint to
        // white.
        if (giftData.apply)
        {
            TitleLabel.color = new Color(0.65f, 0.65f, 0.65f);
            DateLabel.color = new Color(0.65f, 0.65f, 0.65f);
            BtnSprite.color = new Color(0.65f, 0.65f, 0.65f);
            ItemSprite.color = new Color(0.65f, 0.65f, 0.65f);
            GirlTexture.color = new Color(0.65f, 0.65f, 0.65f);

            spGetStemp.enabled = true;
        }
        else
        {
            TitleLabel.color = Color.white;
            DateLabel.color = Color.white;
            BtnSprite.color = Color.white;
            ItemSprite.color = Color.white;
            GirlTexture.color = Color.white;

            spGetStemp.enabled = false;
        }

        this.giftData = giftData;


        // The illustration's starting index comes from a hash of the gift index, so the same gift
        // starts from the same picture. If no texture loads, the index moves forward in steps of
        // 17 modulo 75, for example 70, then 12, then 29, until one loads.
        int randGirl = LAUtils.Hash(giftData.giftIdx) % 75;

        // 소녀 스프라이트 가져오기!
        Texture texture = ResourceManager.Instance.LoadIllustIdx(randGirl);
        while (texture == null)
        {
            randGirl = (randGirl + 17) % 75;
            texture = ResourceManager.Instance.LoadIllustIdx(randGirl);
        }
        GirlTexture.mainTexture = texture;
    }

    /// <summary>
    /// Does nothing when no delegate has been assigned.
    /// </summary>
    public void OnClicked()
    {
        if (OnClickDel != null)
        {
            StartCoroutine(OnClickDel(this));
        }
    }
}

/// <summary>
/// Panel that owns the gift list, its detail popup and a reward box view that is created only when
/// needed.
/// </summary>
public class GiftPanel : BasePanel
{
    private static readonly string ShowPopupAnimName = "GiftPopup_Show";
    private static readonly string HidePopupAnimName = "GiftPopup_Hide";

    public CustomDraggablePanel dragPanel;
    /// <summary>
    /// The list scrolls only when the gift count exceeds this value.
    /// </summary>
    public int nDragEnableCount = 4;
    public UIButton GiftPopupSaveBtn;
    public UIButton GiftPopupCloseBtn;
    public UIButton GiftPopupDeleteBtn;
    public UILabel GiftPopupTitleLabel;
    public UILabel GiftPopupDescLabel;
    public UILabel GiftPopupCloseBtnLabel;
    public UILabel GiftPopupDeleteBtnLabel;
    public UILabel GiftPopupSaveBtnLabel;
    public UILabel AlreadyTakeLabel;
    public GameObject RewardBoxBtn;
    public GameObject DeleteBtnObj;
    public GameObject GiftPopup;
    public Reward reward;
    public GameObject RewardBoxPrefab;
    /// <summary>
    /// Created from RewardBoxPrefab when needed and destroyed after its OK flow finishes.
    /// </summary>
    private RewardBoxUI rewardBoxUI;
    
    /// <summary>
    /// True while the detail popup is showing; while it is set, itemClicked ignores clicks and the
    /// back button closes the popup.
    /// </summary>
    private bool popupOn;
    /// <summary>
    /// The gift whose popup or take request is in progress; cleared by ClosePopup.
    /// </summary>
    private GiftData selectedGiftData;
    /// <summary>
    /// The flying effect for cash and gem rewards; itemClicked waits until it is destroyed before
    /// sending the take request.
    /// </summary>
    private GameObject effGiftTake;
    public GameObject effGiftTakePrefab;

    public GameObject BtnsObj;
    public UILabel allTakeBtnLabel;
    public UILabel allDelBtnLabel;

    public AudioClip giftTakeClip;

    public UILabel labelWarning;

    /// <summary>
    /// Only fills localized labels and resets popupOn; the list contents are built in ShowPanel.
    /// </summary>
    protected override void Start()
    {
        GiftPopupCloseBtnLabel.text = LanguageData.UIString(LanguageKey.GiftPopup_Close_Btn);
        GiftPopupDeleteBtnLabel.text = LanguageData.UIString(LanguageKey.GiftPopup_Delete_Btn);
        GiftPopupSaveBtnLabel.text = LanguageData.UIString(LanguageKey.GiftPopup_Save_Btn);
        AlreadyTakeLabel.text = LanguageData.UIString(LanguageKey.Gift_AlreadyTake_Label);

        allTakeBtnLabel.text = LanguageData.UIString(LanguageKey.Gift_AllTake_Btn);
        allDelBtnLabel.text = LanguageData.UIString(LanguageKey.Gift_AllDelete_Btn);

        labelWarning.text = LanguageData.UIString(LanguageKey.Warning_StoreGift);

        popupOn = false;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Gift_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // When DoNotInitPanel is set, the list and popup state stay as they were and only the
        // reward box view is shown again.
        if (DoNotInitPanel)
        {
            rewardBoxUI.ShowRewardBoxUI(true);

            return;
        }

        // The reward box view is built first, then the popup and reward box button are hidden and
        // the selection is cleared, so the panel reopens in list mode.
        CreateRewardBoxUI();

        RewardBoxBtn.SetActive(false);
        GiftPopup.SetActive(false);

        popupOn = false;

        dragPanel.enabled = true;

        selectedGiftData = null;

        Reset();
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    /// <summary>
    /// Instantiates the prefab only when no view exists, parents it under this panel and keeps its
    /// scale at one.
    /// </summary>
    private void CreateRewardBoxUI()
    {
        if (rewardBoxUI == null)
        {
            GameObject rewardBoxObj = Instantiate(RewardBoxPrefab) as GameObject;
            rewardBoxObj.transform.parent = gameObject.transform;
            rewardBoxObj.transform.localScale = Vector3.one;
            rewardBoxUI = rewardBoxObj.GetComponent<RewardBoxUI>();
        }
    }

    /// <summary>
    /// Nulling the field lets CreateRewardBoxUI build a fresh view next time.
    /// </summary>
    private void DestroyRewardBoxUI()
    {
        if (rewardBoxUI != null)
        {
            Destroy(rewardBoxUI.gameObject);
            rewardBoxUI = null;
        }
    }

    /// <summary>
    /// Rebuilds the list from UserData.Instance.Gifts. Gifts are sorted newest first by recvDate,
    /// then split so untaken gifts come before taken ones, each group keeping that date order. For
    /// example, dates 5, 9 and 7 with the 9 gift taken give 7, 5, 9.
    /// </summary>
    void Reset()
    {
        // With the default of 4, four gifts leave dragging off and five turn it on.
        dragPanel.enabled = UserData.Instance.Gifts.Count <= nDragEnableCount ? false : true;

        List<GiftData> gifts = UserData.Instance.Gifts;

        List<GiftData> giftsTemp = new List<GiftData>();
        List<GiftData> giftsTemp2 = new List<GiftData>();

        List<GiftData> giftsFinal = new List<GiftData>();

        for (int idx = 0; idx < gifts.Count; idx++)
        {
            // List.Sort reorders the shared UserData list in place, not a copy.
            gifts.Sort((GiftData c1, GiftData c2) =>
            {
                return c2.recvDate.CompareTo(c1.recvDate);
            });
        }

        for (int i = 0; i < gifts.Count; i++)
        {
            if (gifts[i].apply == false)
            {
                giftsTemp.Add(gifts[i]);
            }
            else
            {
                giftsTemp2.Add(gifts[i]);
            }
        }

        for (int j = 0; j < giftsTemp.Count; j++)
        {
            giftsFinal.Add(giftsTemp[j]);
        }
        for (int k = 0; k < giftsTemp2.Count; k++)
        {
            giftsFinal.Add(giftsTemp2[k]);
        }

        // The row count passed is the total gift count, which equals giftsFinal.Count because
        // every gift lands in exactly one of the two groups; idx indexes giftsFinal.
        dragPanel.Init(UserData.Instance.Gifts.Count, (UIListItem item, int idx) =>
        {
            var giftItem = item.Target.GetComponent<GiftItem>();
            giftItem.UpdateInfo(giftsFinal[idx]);
            giftItem.OnClickDel = itemClicked;

            // Adds the drag forwarder only once per row object and points it at this panel, so
            // dragging on a row scrolls the list.
            UIDragScrollView draggableItemView = giftItem.GetComponent<UIDragScrollView>();
            if (draggableItemView == null)
            {
                draggableItemView = giftItem.gameObject.AddComponent<UIDragScrollView>();
            }
            draggableItemView.scrollView = dragPanel;
        });
    }

    /// <summary>
    /// Set when a click is accepted and cleared by each request callback or by ClosePopup, so a
    /// second click before the reply is ignored.
    /// </summary>
    private bool clickedNow;
    /// <summary>
    /// Coroutine started by GiftItem.OnClicked. For a taken gift it shows the popup at once. For an
    /// untaken gift it plays the effect and sends the take request, and the popup, reward box view
    /// or gacha result panel is opened only by a success callback.
    /// </summary>
    private IEnumerator itemClicked(GiftItem giftItem)
    {
        if (popupOn)
        {
            yield break;
        }
        if (clickedNow)
        {
            yield break;
        }
        clickedNow = true;

        GiftData giftData = giftItem.giftData;
        selectedGiftData = giftData;
        GiftPopupTitleLabel.text = giftData.title;
        GiftPopupDescLabel.text = giftData.desc;
        // Saved gifts cannot be deleted from the popup.
        GiftPopupDeleteBtn.isEnabled = giftItem.giftData.bSave ? false : true;
        GiftPopupSaveBtnLabel.color = GiftPopupSaveBtn.isEnabled ? GiftPopupSaveBtn.defaultColor : GiftPopupSaveBtn.disabledColor;
        GiftPopupDeleteBtnLabel.color = GiftPopupDeleteBtn.isEnabled ? GiftPopupDeleteBtn.defaultColor : GiftPopupDeleteBtn.disabledColor;


        // Already taken: the popup opens immediately with the reward view, list and bottom buttons
        // hidden, and clickedNow stays set until ClosePopup.
        if (giftData.apply == true)
        //이미 수령한 경우
        {
            reward.gameObject.SetActive(false);

            AlreadyTakeLabel.gameObject.SetActive(true);
            ActiveAnimation.Play(animation, ShowPopupAnimName, AnimationOrTween.Direction.Forward);
            popupOn = true;
            dragPanel.enabled = false;
            dragPanel.gameObject.SetActive(false);
            BtnsObj.SetActive(false);
        }
        else
        //수령 안한 경우.
        {
            // Cash and gem rewards spawn an effect at the clicked row. It tweens for one second to
            // a fixed position, with a different end height for each of the two rewards, and is
            // destroyed one second after the tween ends.
            if (giftData.rewardType == (int)RewardType.Cash)
            {
                effGiftTake = Instantiate(effGiftTakePrefab) as GameObject;
                effGiftTake.transform.parent = UIObj.transform;
                effGiftTake.transform.position = giftItem.transform.position;
                effGiftTake.transform.localScale = effGiftTakePrefab.transform.localScale;
                TweenPosition tp = TweenPosition.Begin(effGiftTake.gameObject, 1f, new Vector3(135f, 400, 0));
                tp.onFinished.Clear();
                EventDelegate.Add(tp.onFinished, delegate ()
                {
                    Destroy(effGiftTake, 1.0f);
                });
            }
            else if (giftData.rewardType == (int)RewardType.Ghem)
            {
                effGiftTake = Instantiate(effGiftTakePrefab) as GameObject;
                effGiftTake.transform.parent = UIObj.transform;
                effGiftTake.transform.position = giftItem.transform.position;
                effGiftTake.transform.localScale = effGiftTakePrefab.transform.localScale;
                TweenPosition tp = TweenPosition.Begin(effGiftTake.gameObject, 1f, new Vector3(135f, 430, 0));
                tp.onFinished.Clear();
                EventDelegate.Add(tp.onFinished, delegate ()
                {
                    Destroy(effGiftTake, 1.0f);
                });
            }

            reward.gameObject.SetActive(true);
            AlreadyTakeLabel.gameObject.SetActive(false);

            reward.SetReward(new RewardData(
                giftData.rewardType,
                giftData.rewardIdx,
                giftData.eventValue));

            reward.SetEnable(true);

            // Unity's overloaded null check becomes true once the effect is destroyed, so for cash
            // and gems the request is sent about two seconds after the click.
            while (effGiftTake != null)
            {
                yield return null;
            }

            // The spinner is hidden by whichever callback below runs.
            LoadingSpinner.Instance.Show();

            if (selectedGiftData.rewardType == (int)RewardType.RewardBox)
            {
                // The reward box view may have been destroyed after a previous box, so it is
                // recreated here before the card books are loaded.
                CreateRewardBoxUI();

                rewardBoxUI.setUserCardBooks();

                NetworkManager.RewardBoxGift(selectedGiftData.giftIdx, (Protocol p) =>
                {
                    // clickedNow and the spinner are reset before the result is checked, so a
                    // failed reply also unlocks clicks.
                    clickedNow = false;

                    LoadingSpinner.Instance.Hide();
                    MSGSM_Gift_RewardBox msgGift = p as MSGSM_Gift_RewardBox;

                    if (msgGift != null)
                    {
                        if (msgGift.MSGHeader.bResult == true)
                        {
                            int rewardType = (int)RewardType.Card;
                            int rewardIdx = msgGift.m_Data.Card.nPlayerCardInfoIdx;
                            int rewardCnt = 1;

                            // The reply's gift box is keyed by "nIdx" plus the gift index. If this
                            // gift is missing, the callback logs and stops, leaving the list as it
                            // was.
                            string szIdx = "nIdx" + selectedGiftData.giftIdx.ToString();
                            _Gift boxGift = null;

                            if (msgGift.m_Data.m_PCInfo.m_GiftBox.ContainsKey(szIdx))
                            {
                                boxGift = msgGift.m_Data.m_PCInfo.m_GiftBox[szIdx];
                            }
                            if (boxGift == null)
                            {
                                DebugEx.LogError("null gift error");
                                return;
                            }

                            // Tab buttons stay disabled until HideRewardBoxUIAndShowGifts restores
                            // them after the OK button.
                            MainMenuPanelManager.Instance.EnableTabBtns(false);
                            Reset();

                            // The card from the reply is shown as a single card reward alongside
                            // the box's current rewards.
                            rewardBoxUI.SetRewardsGift(selectedGiftData.giftIdx, boxGift.CurrentRewardBoxz, new RewardData(rewardType, rewardIdx, rewardCnt));
                            rewardBoxUI.SelectRewardDel = null;
                            rewardBoxUI.clickOKBtnDel = OnClickRewardBoxUIOKBtn;
                            rewardBoxUI.ShowAnim();

                            dragPanel.enabled = false;
                            dragPanel.gameObject.SetActive(false);
                            BtnsObj.SetActive(false);

                            giftData.read = true;
                        }
                    }
                });
            }
            else if (selectedGiftData.rewardType == (int)RewardType.Item)
            {
                NetworkManager.GiftTake(selectedGiftData.giftIdx, (Protocol p) =>
                {
                    clickedNow = false;

                    LoadingSpinner.Instance.Hide();
                    MSGSM_Gift_Take msgGift = p as MSGSM_Gift_Take;

                    if (msgGift != null)
                    {
                        if (msgGift.MSGHeader.bResult == true)
                        {
                            giftData.read = true;

                            // An item whose shop category is Box opens the gacha result panel with
                            // the returned cards instead of the popup.
                            int type = GameData.items.GetType(selectedGiftData.rewardIdx);

                            if (type == (int)ShopCategory.Box)
                            {
                                GachaResultPanel.InitResultInfo(msgGift.m_Data.Cardz, 0);
                                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
                            }
                            else
                            {
                                // On success the list is rebuilt, the take sound plays and the
                                // popup opens over a hidden list.
                                Reset();
                                AudioManager.Instance.playSoundEffect(giftTakeClip, 1f);
                                ActiveAnimation.Play(animation, ShowPopupAnimName, AnimationOrTween.Direction.Forward);
                                popupOn = true;
                                dragPanel.enabled = false;
                                dragPanel.gameObject.SetActive(false);
                                BtnsObj.SetActive(false);
                            }
                        }
                    }
                });
            }
            else
            {
                NetworkManager.GiftTake(selectedGiftData.giftIdx, (Protocol p) =>
                {
                    clickedNow = false;

                    LoadingSpinner.Instance.Hide();
                    MSGSM_Gift_Take msgGift = p as MSGSM_Gift_Take;

                    if (msgGift != null)
                    {
                        if (msgGift.MSGHeader.bResult == true)
                        {
                            Reset();
                            AudioManager.Instance.playSoundEffect(giftTakeClip, 1f);
                            ActiveAnimation.Play(animation, ShowPopupAnimName,
                                                 AnimationOrTween.Direction.Forward);
                            popupOn = true;
                            dragPanel.enabled = false;
                            dragPanel.gameObject.SetActive(false);
                            BtnsObj.SetActive(false);
                            giftData.read = true;
                        }
                    }
                });
            }
        }


        // This runs right after the request is issued, since the coroutine does not yield for the
        // reply.
        if (selectedGiftData.bSave)
        {
            GiftPopupSaveBtnLabel.text = LanguageData.UIString(LanguageKey.Gift_CancelSave_Btn);
        }
        else
        {
            GiftPopupSaveBtnLabel.text = LanguageData.UIString(LanguageKey.GiftPopup_Save_Btn);
        }
    }

    public void OnClickPopupCloseBtn()
    {
        ClosePopup();
    }

    /// <summary>
    /// The list is rebuilt only on a successful reply; on failure the popup stays open.
    /// </summary>
    public void OnClickPopupDeleteBtn()
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.GiftDel(selectedGiftData.giftIdx, delegate (Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Gift_Del msgGift = p as MSGSM_Gift_Del;

            if (msgGift != null)
            {
                if (msgGift.MSGHeader.bResult == true)
                {
                    ClosePopup();

                    Reset();
                }
            }
        });
    }

    private void OnClickRewardBoxUIOKBtn()
    {
        StartCoroutine(HideRewardBoxUIAndShowGifts());
    }

    /// <summary>
    /// Waits for the reward box view's hide coroutine to finish before restoring the title, tabs
    /// and list, then rebuilds the list and destroys the view.
    /// </summary>
    private IEnumerator HideRewardBoxUIAndShowGifts()
    {
        yield return StartCoroutine(rewardBoxUI.Hide());

        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        MainMenuPanelManager.Instance.EnableTabBtns(true);

        dragPanel.gameObject.SetActive(true);
        BtnsObj.SetActive(true);

        Reset();

        DestroyRewardBoxUI();
    }

    /// <summary>
    /// Returns to list mode: plays the hide animation, clears popupOn, clickedNow and the
    /// selection, and re-enables dragging.
    /// </summary>
    void ClosePopup()
    {
        ActiveAnimation.Play(animation, HidePopupAnimName, AnimationOrTween.Direction.Forward);
        popupOn = false;
        clickedNow = false;
        selectedGiftData = null;

        RewardBoxBtn.SetActive(false);
        GiftPopup.SetActive(false);
        
        dragPanel.gameObject.SetActive(true);
        dragPanel.enabled = true;
        BtnsObj.SetActive(true);
    }


    /// <summary>
    /// Sends the take-all request only when at least one untaken gift has a reward type other than
    /// RewardBox; otherwise the click does nothing.
    /// </summary>
    public void OnClickAllTakeBtn()
    {
        bool nothingToTake = true;

        for (int i = 0; i < UserData.Instance.Gifts.Count; i++)
        {
            if (UserData.Instance.Gifts[i].apply == false && UserData.Instance.Gifts[i].rewardType != (int)RewardType.RewardBox)
            {
                nothingToTake = false;
                break;
            }
        }

        if (nothingToTake == false)
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.GiftAllTake(delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_All_Gift_Take msgGiftTakeAll = p as MSGSM_All_Gift_Take;

                if (msgGiftTakeAll != null)
                {
                    if (msgGiftTakeAll.MSGHeader.bResult == true)
                    {
                        AudioManager.Instance.playSoundEffect(giftTakeClip, 1f);

                        Reset();
                    }
                }
            });
        }
    }

    /// <summary>
    /// Sends the delete-all request only when at least one gift is taken and not saved.
    /// </summary>
    public void OnClickAllDelBtn()
    {
        bool nothingToDel = true;

        for (int i = 0; i < UserData.Instance.Gifts.Count; i++)
        {
            if (UserData.Instance.Gifts[i].apply == true && UserData.Instance.Gifts[i].bSave == false)
            {
                nothingToDel = false;
                break;
            }
        }

        if (nothingToDel == false)
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.GiftAllDel(delegate (Protocol p)
            {
                MSGSM_All_Gift_Del msgGiftDelAll = p as MSGSM_All_Gift_Del;

                if (msgGiftDelAll != null)
                {
                    if (msgGiftDelAll.MSGHeader.bResult == true)
                    {
                        // On success the local gift list is replaced by the gift box from the
                        // reply before the list is rebuilt.
                        UserData.Instance.Gifts.Clear();

                        foreach (var value in msgGiftDelAll.m_Data.m_GiftBox.Values)
                        {
                            UserData.Instance.Gifts.Add(new GiftData(value));
                        }

                        Reset();
                    }
                }
                // The spinner is hidden after the reply whether or not it succeeded.
                LoadingSpinner.Instance.Hide();
            });
        }
    }

    /// <summary>
    /// Toggles the selected gift's saved flag on the server; on success both branches close the
    /// popup and rebuild the list.
    /// </summary>
    public void OnClickPopupSaveBtn()
    {
        if (selectedGiftData.bSave) //보관중지.
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.GiftSaveOnOff(selectedGiftData.giftIdx, false, delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_Gift_Save_On_Off msgGiftSave = p as MSGSM_Gift_Save_On_Off;

                if (msgGiftSave != null)
                {
                    if (msgGiftSave.MSGHeader.bResult == true)
                    {
                        ClosePopup();
                        Reset();
                    }
                }
            });
        }
        else //보관시작.
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.GiftSaveOnOff(selectedGiftData.giftIdx, true, delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_Gift_Save_On_Off msgGiftSave = p as MSGSM_Gift_Save_On_Off;

                if (msgGiftSave != null)
                {
                    if (msgGiftSave.MSGHeader.bResult == true)
                    {
                        ClosePopup();
                        Reset();
                    }
                }
            });
        }
    }

    /// <summary>
    /// Returns true when the back press closed the popup, and false to let the caller handle it.
    /// </summary>
    public override bool TapBackButton()
    {
        if (popupOn)
        {
            ClosePopup();

            return true;
        }

        return false;
    }
}
