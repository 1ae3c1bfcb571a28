/*
 * Runs the gacha screen, which has two pages side by side in one scroll view: a cash page at
 * PanelPositionRare and a friend-point page at PanelPositionFriend. Releasing a drag starts a
 * coroutine that waits for the scroll to settle and then springs to the nearer page; the side
 * buttons jump straight to either page. The four purchase buttons check card storage and balance,
 * then confirm through a popup that calls BuyGacha. BuyGacha sends the purchase and, on success,
 * passes the cards to GachaResultPanel and switches to the result panel. During tutorial step 12 a
 * tutorial click is registered that sets step 13 and buys the tutorial gacha; in step 13 BuyGacha
 * skips its local checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaPanel : BasePanel
{
	/// <summary>
	/// Static, so one flag is shared by every instance. It is set by a successful cash purchase and
	/// read once by the next ShowPanel, which runs after the result panel returns here.
	/// </summary>
	private static bool triggerRareGacha = false;

	public UILabel RarePriceLabel;
	public UILabel FriendPriceLabel;
	public UILabel DescLabel;
	public UILabel ToShopBtnLabel;
	public UILabel ShowProbabilityBtnLabel;
	public UILabel RecommendBtnLabel;
	public UILabel RareGachaBtnLabel;
	public UILabel FPGachaBtnLabel;
	public UILabel RareGachaTitleLabel;
	public UILabel FPGachaTitleLabel;

    public GameObject TutoGachaBtnObj;
    public UIScrollView scrollView;
    public GameObject BtnLeft;
    public GameObject BtnRight;
    public UILabel RareOnceBtnLabel;
    public UILabel RareElevenBtnLabel;
    public UILabel FPOnceBtnLabel;
    public UILabel FPElevenBtnLabel;
    /// <summary>
    /// Scroll view local positions for the two pages; the friend page is reached by moving the
    /// content 640 units along negative x.
    /// </summary>
    public Vector3 PanelPositionRare = new Vector3(0, 0, 0);
    public Vector3 PanelPositionFriend = new Vector3(-640, 0, 0);

    public NoticeNumUI notice2;

    /// <summary>
    /// The cash prices are fixed game data, so their label is built once here, while the
    /// friend-point label is rebuilt on every ShowPanel because it shows the current point total.
    /// </summary>
    protected override void Start()
    {
        CardInfoPanel.GachaResultCheck = false;

		string priceString = string.Format("{0} : {1}\n{2} : {3}", 
		                                   LanguageData.UIString(LanguageKey.Gacha_OnceCash_Label),
		                                   GameData.gachas.RareOnceGacha.nBuyCost,
		                                   LanguageData.UIString(LanguageKey.Gacha_ElevenCash_Label),
		                                   GameData.gachas.RareElevenGacha.nBuyCost );
        RarePriceLabel.text = priceString;
        SelectRare();

        ToShopBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Toshop_Btn);
        ShowProbabilityBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_ShowProbability_Btn);
        RecommendBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Recommend_Btn);
        RareGachaBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Rare_Btn);
        FPGachaBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_FP_Btn);
        RareGachaTitleLabel.text = LanguageData.UIString(LanguageKey.Gacha_RareTitle_Label);
        FPGachaTitleLabel.text = LanguageData.UIString(LanguageKey.Gacha_FPTitle_Label);

        RareOnceBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyOnce_Btn);
        RareElevenBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyEleven_Btn);
        FPOnceBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyOnce_Btn);
        FPElevenBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyEleven_Btn);

        scrollView.momentumAmount = 70.0f;
        // Snapping to a page is driven only by this drag-finished handler; the page buttons call
        // SpringPanel directly.
        scrollView.onDragFinished += OnDragFinished;
	}

    public void OnDragFinished()
    {
        StartCoroutine(dragFinished());
    }

    /// <summary>
    /// Momentum keeps the view moving after the drag ends, so this waits frame by frame until it
    /// moves 6 units or less between two frames before choosing a page. If it stops at x = -250,
    /// the distance to the rare page is 250 and to the friend page 390, so it springs to the rare
    /// page. At exactly -320 the distances are equal, the comparison is not strictly less, and it
    /// springs to the friend page.
    /// </summary>
    IEnumerator dragFinished()
    {
        Vector3 posPrev = scrollView.gameObject.transform.localPosition;

        yield return new WaitForEndOfFrame();

        Vector3 posNow = scrollView.gameObject.transform.localPosition;

        while ((posPrev - posNow).magnitude > 6)
        {
            yield return new WaitForEndOfFrame();
            posPrev = posNow;
            posNow = scrollView.gameObject.transform.localPosition;
        }
        // PanelPositionRare or PanelPositionFriend 중가까운쪽으로 이동
        if ((PanelPositionRare - posNow).magnitude < (PanelPositionFriend - posNow).magnitude)
        {
            SpringPanel.Begin(scrollView.gameObject, PanelPositionRare, 5);
            SelectRare();
        }
        else 
        {
            SpringPanel.Begin(scrollView.gameObject, PanelPositionFriend, 5);
            SelectFriend();
        }
    }

    /// <summary>
    /// Each page shows a single arrow toward the other page and sets the description to match.
    /// </summary>
    void SelectRare()
    {
        DescLabel.text = LanguageData.UIString(LanguageKey.Gacha_Rare_Desc);
        BtnRight.SetActive(true);
        BtnLeft.SetActive(false);
    }

    void SelectFriend()
    {
        DescLabel.text = LanguageData.UIString(LanguageKey.Gacha_FP_Desc);
        BtnRight.SetActive(false);
        BtnLeft.SetActive(true);
    }

    public override void ShowPanel()
	{
		base.ShowPanel();

        // 우정포인트 노티체크
        if (UserData.Instance.FriendPointNow >= 200)
        {
            notice2.gameObject.SetActive(true);
            notice2.numLabel.text = (UserData.Instance.FriendPointNow/200).ToString();
        }
        else
        {
            notice2.gameObject.SetActive(false);
        }

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Gacha_Title_Label), string.Empty, false);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Gacha);

        MainMenuPanelManager.Instance.VIPBtn.ShowVIPBtn();

		string priceString2;

        // The cap is the rank's max plus the VIP level's max. When the current points reach or
        // pass it, the current/max pair is wrapped in NGUI colour tags; otherwise both formats
        // print the same text.
        if (UserData.Instance.FriendPointNow >= GameData.ranks.GetMaxFP(UserData.Instance.Rank) + GameData.VIPLevels.GetMaxFP(UserData.Instance.VIPLevel))
		{
			priceString2 = string.Format("{0} : [ff2200]{1}/{2}[-]\n{3} : {4}\n{5} : {6}", 
			                             LanguageData.UIString(LanguageKey.Gacha_FPNow_Label),
                                         UserData.Instance.FriendPointNow.ToString(),
			                             GameData.ranks.GetMaxFP( UserData.Instance.Rank ) + GameData.VIPLevels.GetMaxFP(UserData.Instance.VIPLevel),
			                             LanguageData.UIString(LanguageKey.Gacha_OncePoint_Label),
			                             GameData.gachas.FriendOnceGacha.nBuyCost,
			                             LanguageData.UIString(LanguageKey.Gacha_ElevenPoint_Label),
			                             GameData.gachas.FriendElevenGacha.nBuyCost );
		}
		else
		{
			priceString2 = string.Format("{0} : {1}/{2}\n{3} : {4}\n{5} : {6}", 
			                             LanguageData.UIString(LanguageKey.Gacha_FPNow_Label),
                                         UserData.Instance.FriendPointNow.ToString(),
			                             GameData.ranks.GetMaxFP( UserData.Instance.Rank ) + GameData.VIPLevels.GetMaxFP(UserData.Instance.VIPLevel),
			                             LanguageData.UIString(LanguageKey.Gacha_OncePoint_Label),
			                             GameData.gachas.FriendOnceGacha.nBuyCost,
			                             LanguageData.UIString(LanguageKey.Gacha_ElevenPoint_Label),
			                             GameData.gachas.FriendElevenGacha.nBuyCost );
		}

		FriendPriceLabel.text = priceString2;

		// The flag is cleared before the call so the trigger popup check runs only once for each
		// cash purchase.
		if (triggerRareGacha)
		{
			triggerRareGacha = false;
			TriggerPopupManager.CheckPopupAndShow(4, null);
		}
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
	}

    /// <summary>
    /// Two paths reach the same request. At tutorial step 13 it skips the storage, balance and lock
    /// checks and never sets triggerRareGacha. Every other step runs the checks again at confirm
    /// time, since the button handlers checked only before the popup opened. In both paths a null
    /// response just hides the spinner.
    /// </summary>
    public void BuyGacha(GachaInfozData gacha)
    {
		if (TutorialUI.TutorialStep != 13)
		{
			GachaResultPanel.SetUserCardBooks();
			LoadingSpinner.Instance.Show();
			NetworkManager.BuyGacha( gacha.nIdx, delegate(Protocol p) {
				MSGSM_SHOP_BUY_GOTCHA packet = p as MSGSM_SHOP_BUY_GOTCHA;
				if( packet == null )
				{
					LoadingSpinner.Instance.Hide();
					return;
				}
				if( packet.MSGHeader.bResult == false )
				{
					DebugEx.LogError("Gacha Failed : " + packet.ToString());
					// On failure the spinner is hidden from the popup's second callback, not here,
					// so it stays up while the error popup is shown.
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_NetworkError_Desc), null, () => { LoadingSpinner.Instance.Hide(); }, false);
					return;
				}
				LoadingSpinner.Instance.Hide();

				GachaResultPanel.InitResultInfo(packet.m_Data.Cardz, gacha.nBuyType);
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
			});
		}
		else
		{
			// Storage counts as full when the card count reaches CardMax; with CardMax 100 and 100
			// cards the storage-full popup opens instead of a purchase.
			if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
			{
				MainMenuPanelManager.Instance.HangarFullPopup.Show();
				return;
			}
			if (gacha.nBuyType == GachaGameData.BuyTypeCash)
			{
				if (UserData.Instance.Cash < gacha.nBuyCost)
				{
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_Error_CashDesc), null, null, false);
					return;
				}
			}
			else if (gacha.nBuyType == GachaGameData.BuyTypeFP)
			{
				if (UserData.Instance.FriendPointNow < gacha.nBuyCost)
				{
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_Error_FPDesc), null, null, false);
					return;
				}
			}
			// A locked main menu stops the purchase silently, after the balance checks have
			// passed.
			if (MainMenuPanelManager.Instance.IsLock)
			{
				return;
			}

			GachaResultPanel.SetUserCardBooks();

			LoadingSpinner.Instance.Show();
			NetworkManager.BuyGacha( gacha.nIdx, delegate(Protocol p) {
				MSGSM_SHOP_BUY_GOTCHA packet = p as MSGSM_SHOP_BUY_GOTCHA;
				if( packet == null )
				{
					LoadingSpinner.Instance.Hide();
					return;
				}
				if( packet.MSGHeader.bResult == false )
				{
					DebugEx.LogError("Gacha Failed : " + packet.ToString());
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_NetworkError_Desc), null, () => { LoadingSpinner.Instance.Hide(); }, false);
					return;
				}
				LoadingSpinner.Instance.Hide();

				// Only cash purchases arm the trigger popup; friend-point purchases do not.
				if (gacha.nBuyType == GachaGameData.BuyTypeCash)
				{
					triggerRareGacha = true;
				}

				GachaResultPanel.InitResultInfo(packet.m_Data.Cardz, gacha.nBuyType);
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
			});
		}
    }

    /// <summary>
    /// Checks storage first, then cash, so a full storage shows its popup even when cash is short.
    /// The confirmation popup has no second callback; its first one calls BuyGacha, which checks
    /// again.
    /// </summary>
    public void OnClickedRareOnceBtn()
    {
        if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
        {
            MainMenuPanelManager.Instance.HangarFullPopup.Show();
            return;
        }
        if (UserData.Instance.Cash < GameData.gachas.RareOnceGacha.nBuyCost)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_Error_CashDesc), null, null, false);
			return;
		}
		else
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Rare_Title), string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyOnceCash_Btn_Popup), GameData.gachas.RareOnceGacha.nBuyCost), 
                                          () => BuyGacha(GameData.gachas.RareOnceGacha), null, false);
        }
    }

    public void OnClickedRareElevenBtn()
    {
        if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
        {
            MainMenuPanelManager.Instance.HangarFullPopup.Show();
            return;
        }
        if (UserData.Instance.Cash < GameData.gachas.RareElevenGacha.nBuyCost)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_Error_CashDesc), null, null, false);
			return;
		}
		else
        {  
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Rare_Title), string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyElevenCash_Btn_Popup), GameData.gachas.RareElevenGacha.nBuyCost),
                                          () => BuyGacha(GameData.gachas.RareElevenGacha), null, false);
        }
    }

    /// <summary>
    /// Same flow as the cash buttons, but it checks FriendPointNow against the friend gacha cost.
    /// </summary>
    public void OnClickedFriendOnceBtn()
    {
        if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}
		if (UserData.Instance.FriendPointNow < GameData.gachas.FriendOnceGacha.nBuyCost)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_Error_FPDesc), null, null, false);
			return;
		}
		else
        {
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Friend_Title), string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyOncePoint_Btn_Popup), GameData.gachas.FriendOnceGacha.nBuyCost),
                                          () => BuyGacha(GameData.gachas.FriendOnceGacha), null, false);
        }
    }

    public void OnClickedFriendElevenBtn()
    {
        
        if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}
		if (UserData.Instance.FriendPointNow < GameData.gachas.FriendElevenGacha.nBuyCost)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle), LanguageData.UIString(LanguageKey.Gacha_Error_FPDesc), null, null, false);
			return;
		}
		else
        {
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Friend_Title), string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyElevenPoint_Btn_Popup), GameData.gachas.FriendElevenGacha.nBuyCost),
                                          () => BuyGacha(GameData.gachas.FriendElevenGacha), null, false);
        }
    }

	public void OnClickedToShopBtn()
    {
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);
	}

	public void OnClickedRecommendBtn()
    {
	}

	public void OnClickedShowProbabilityBtn()
    {
	}

    /// <summary>
    /// Moves the page directly without the settle-wait coroutine and updates the labels and arrows
    /// at once.
    /// </summary>
    public void OnClickedFriendGachaBtn()
    {
        SpringPanel.Begin(scrollView.gameObject, PanelPositionFriend, 5);
        SelectFriend();
    }

	public void OnClickedRareGachaBtn()
    {
        SpringPanel.Begin(scrollView.gameObject, PanelPositionRare, 5);
        SelectRare();
	}

	/// <summary>
	/// Registers the tutorial step, if one is due, after the panel is shown and then yields once.
	/// </summary>
	public override IEnumerator ShowPanelPostProcess()
	{
		bool tutorial = CheckTutorial();
		yield return null;
	}
	/// <summary>
	/// ret is never changed, so this returns false. Only step 12 adds a tutorial entry.
	/// </summary>
	private bool CheckTutorial()
	{
		bool ret = false;

		if (TutorialUI.TutorialStep == 12)
		{
			// The click callback sets step 13 before calling BuyGacha, so the purchase takes the
			// tutorial path that skips the balance and storage checks.
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, 
			                                                 LanguageData.UIString(LanguageKey.Tutorial_3_3), TutoGachaBtnObj, new Vector3(0, 100, 0),
			                                                 () => { TutorialUI.TutorialStep = 13; BuyGacha(GameData.gachas.TutorialGacha); }, null, false));
		}

		return ret;
	}
}
