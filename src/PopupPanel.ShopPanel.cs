/*
 * Runs the shop screen, which has three tabs (cash, item, ghem) that each refill one shared
 * CustomDraggablePanel from a different data table and template prefab. ShowPanel adds
 * UpdateVIPInfo to the user-data change list, starts the purchase check and the package-popup
 * pass, and draws the VIP bar. HidePanel removes that same entry, so the two calls must stay
 * paired. ShowPanelPostProcess opens the tab stored in GlobalVariables.InitShopTab and then sets
 * it back to cash. Clicks on item-tab rows come back through OnClickShopItem, which checks the
 * balance, builds a confirmation popup and runs a purchase callback chosen by the shop index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



public class ShopPanel : BasePanel
{
	/// <summary>
	/// One scrolling list shared by all three tabs; each Set*Items method swaps its TemplatePrefab
	/// before calling Init, so the prefab and the row callback always change together.
	/// </summary>
	public CustomDraggablePanel DragPanel;
    public UILabel CashShopBtnLabel;
    public UILabel ItemShopBtnLabel;
    public UILabel GhemShopBtnLabel;

    public UISprite cashShopSprite;
    public UISprite itemShopSprite;
    public UISprite ghemShopSprite;

    public UIButton cashShopBtn;
    public UIButton itemShopBtn;
    public UIButton ghemShopBtn;

	public GameObject ShopCashPrefab;
	public GameObject ShopItemPrefab;
	public GameObject ShopGhemPrefab;

    public UIProgressBar VIPBar;
    public UILabel VIPLabel;

    /// <summary>
    /// Cash needed per VIP point. UpdateVIPInfo multiplies the remaining points by it, and also
    /// uses it as an exclusive lower bound when it picks the cheapest cash pack; for example, 5
    /// points remaining are shown as 10 cash.
    /// </summary>
    private static readonly int CashPerVIPPoint = 2;

    /// <summary>
    /// Highlights the cash tab at startup to match the default tab. SetSelectedBtn later clears all
    /// three tabs before it highlights one.
    /// </summary>
    protected override void Start()
    {
        CashShopBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_CashShop_Btn);
        ItemShopBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_ItemShop_Btn);
        GhemShopBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_MoneyShop_Btn);

        cashShopSprite.color = GlobalVariables.SelectColor;
        itemShopSprite.color = GlobalVariables.DefaultColor;
        ghemShopSprite.color = GlobalVariables.DefaultColor;

        CashShopBtnLabel.color = GlobalVariables.SelectColor;
        ItemShopBtnLabel.color = GlobalVariables.DefaultColor;
        GhemShopBtnLabel.color = GlobalVariables.DefaultColor;
    }

	/// <summary>
	/// Holds the current tab as an int. It starts at -1 so that the early return in SetSelectedBtn
	/// cannot skip the first call, even when that call is for eCash (0).
	/// </summary>
	int selectedShopType = -1;
    public enum eShopType
    {
		eCash,
		eItem,
		eGhem,
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Shop);
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Shop_Title_Label), string.Empty);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        MainMenuPanelManager.Instance.VIPBtn.ShowVIPBtn();

        // Added here and removed in HidePanel, so one show/hide cycle leaves the change list as it
        // found it.
        UserData.Instance.OnChangeDelegate.Add(UpdateVIPInfo);

		StartCoroutine(CashShopHelper.Instance.CheckPurchasing());
        StartCoroutine(CheckPackagePopup());

        // Draws the VIP bar right away instead of waiting for a change notification.
        UpdateVIPInfo();
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        // Opens the tab that another screen asked for, then restores the cash default so that the
        // next plain open starts on cash.
        SetSelectedBtn(GlobalVariables.InitShopTab);
        GlobalVariables.InitShopTab = eShopType.eCash;
        yield return null;
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
        MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();

        UserData.Instance.OnChangeDelegate.Remove(UpdateVIPInfo);
    }
    
    /// <summary>
    /// Runs the popup pass with the daily and delay filters on. The call comes before the first
    /// yield, so it runs during StartCoroutine itself.
    /// </summary>
    private IEnumerator CheckPackagePopup()
    {
        ShowEventPopup(true);
        yield return null;
    }

    /// <summary>
    /// Fills up to six package-popup slots on MainMenuPanelManager from the shop's popup list,
    /// walking the list from last to first. With checkTodayView, it skips entries whose NotPopup_
    /// key holds today's day of the month, or whose DelayPopup_ minute is within 30 of now. A
    /// popupIdx of -1 shows every entry that remains; any other value shows only that list
    /// position. Title-type offers are dropped once the user owns a Title purchase that has not yet
    /// ended.
    /// </summary>
    public void ShowEventPopup(bool checkTodayView, int popupIdx = -1)
    {
		// 본 날이랑 비교
		System.DateTime now = DateTime.Now;
		// Minutes since local midnight, compared with the minute value stored under
		// DelayPopup_<nIdx>; for example, 14:05 gives 845.
		TimeSpan timeSpan = now.TimeOfDay;
		int nowMinutes = (int)timeSpan.TotalMinutes;
		
		// Resets all six IAP slots to -1 before refilling them; any slot not reached below keeps
		// -1.
		MainMenuPanelManager.Instance.iapIdx = new int[]
		{
			-1, -1, -1, -1, -1, -1
		};
		
		// Rebuilds the popup list for the shop position before it is read.
		GameData.popups.BuildPopupData(PopupGameData.PopupPos.Shop);
		
		System.DateTime dtNow = LAUtils.CurrentDateTime;
		
		// Starts true and turns false as soon as any Title-type purchase has an EndTime (converted
		// by LocalTimeFromEpoch1000) later than the current time.
		bool bStarterPack = true;
		// Next free slot among the six; it advances only when a popup is actually placed.
		int nViewIndex = 0;
		
		// 구매이력을 체크 하여 스타터팩에대한 정보를 셋팅한다.
		for ( int nBIdx = 0; nBIdx < UserData.Instance.BuyIAPInfo.Count; nBIdx++ )
		{
			int itemType = UserData.Instance.BuyIAPInfo[nBIdx].ItemType;

			if( ItemGameData.eType.Title == (ItemGameData.eType)itemType )
			{
				System.DateTime dtTarget = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.BuyIAPInfo[nBIdx].EndTime);
				System.TimeSpan tsTmp = dtTarget - dtNow;
				
				if (tsTmp.TotalMinutes > 0)
				{
					// 칭호구매 = 스타터팩을 구매했으므로 팝업에서 노출 되지 않도록 한다
					bStarterPack = false;
				}
			}
		}

		// Walks the list backwards, so later entries take the lower slots.
		for( int popupNo = GameData.popups.popupInfozDataList.Count - 1; popupNo >= 0; popupNo-- )
		{
			PopupInfozData infozData = GameData.popups.popupInfozDataList[popupNo];

            if (infozData != null)
            {
                // iapIdx is written for every non-null entry with nAction 0, including entries
                // skipped further down, so one slot can be overwritten until nViewIndex advances.
                if (infozData.nAction == 0) 
                    MainMenuPanelManager.Instance.iapIdx[nViewIndex] = infozData.nTargetIdx;
            }
            else
                continue;

			DebugEx.Log("NotPopup_" + popupNo + " : " + PlayerPrefs.GetInt("NotPopup_" + GameData.popups.popupInfozDataList[popupNo].nIdx.ToString(), 0) + ", Day : " + System.DateTime.Now.Day);

			DebugEx.Log("DelayPopup_" + popupNo + " : " + (nowMinutes -PlayerPrefs.GetInt("DelayPopup_" + GameData.popups.popupInfozDataList[popupNo].nIdx.ToString(), 0)));

			int viewPopupDay = PlayerPrefs.GetInt("NotPopup_" + GameData.popups.popupInfozDataList[popupNo].nIdx.ToString(), 0);
			// NotPopup_<nIdx> holds a day of the month; a match with today's day means the entry
			// is hidden for today.
			bool bNeedPopup = viewPopupDay != System.DateTime.Now.Day;
			
			// 팝업에서 스타터팩을 선보이지 않도록 수정
			if( bStarterPack == false )
			{
				// Title-type targets are skipped once a starter pack is owned, whatever
				// checkTodayView is.
				if( GameData.iaps.GetItemType(GameData.popups.popupInfozDataList[popupNo].nTargetIdx) == (int)ItemGameData.eType.Title)
					continue;
			}
		  
			// Only the automatic pass applies the daily and delay filters. A call with
			// checkTodayView false still shows entries that are hidden for today.
			if (checkTodayView)
			{
				if (!bNeedPopup)
					continue;
				
				//  팝업이 재생된지 30 분이 지나지 않았으면 다시 보여주지 않는다.
				if( nowMinutes - PlayerPrefs.GetInt("DelayPopup_" + GameData.popups.popupInfozDataList[popupNo].nIdx.ToString(), 0) <= 30 )
					continue;
			}
			if (popupIdx == -1 || popupIdx == popupNo)
			{
				MainMenuPanelManager.Instance.PackagePopupObjs[nViewIndex].SetActive(true);
				MainMenuPanelManager.Instance.PackagePopupTexture[nViewIndex].mainTexture = ResourceManager.Instance.PackagePopupTexture(GameData.popups.popupInfozDataList[popupNo].szTextureName);
				MainMenuPanelManager.Instance.PackagePopupIdx[nViewIndex] = GameData.popups.popupInfozDataList[popupNo].nIdx;
				// The toggle is set when the entry is already hidden for today, so a popup opened
				// by hand shows its checkbox checked.
				MainMenuPanelManager.Instance.PackagePopupToggles[nViewIndex].Set(!bNeedPopup);
				
				nViewIndex++;
				
				// Stops at six, the length of the iapIdx array built above.
				if (nViewIndex >= 6)
					break;
			}
		}
	}
	
	/// <summary>
	/// Looks up the shop entry by the clicked row's itemIdx. It returns silently if the entry is
	/// missing or priced in neither ghem nor cash, and shows an insufficient-funds popup when the
	/// price is above the matching balance. Otherwise one of five branches chooses the popup title
	/// and the callback that runs on confirm; the cancel callback does nothing.
	/// </summary>
	public void OnClickShopItem(ShopItem shopItem)
	{
		ShopInfozData shopItemInfoz = GameData.shops.GetShopItem(shopItem.itemIdx);

		if( shopItemInfoz == null )
			return;

		string msg = string.Empty;

		// 결재금액이 충분한지 체크
		if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.GHEM_PRICE )
		{
			// Ghem prices are compared with Money and cash prices with Cash. The test is strictly
			// greater-than, so a price of 100 with a balance of 100 passes.
			if( shopItemInfoz.nBuyValue > UserData.Instance.Money )
			{
				CommonPopup.Instance.ShowInsufficientGhemPopup();
				return;
			}
		}
		else if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.CASH_PRICE )
		{
			if( shopItemInfoz.nBuyValue > UserData.Instance.Cash )
			{
				CommonPopup.Instance.ShowInsufficientCashPopup();
				return;
			}
		}
		else
		{
			return;
		}

		// 각 아이템별 구매처리
		if( shopItemInfoz.nIdx == ShopGameData.StaminaChargeIdx )   // 소모품 - 카드로션
		{
			// On confirm, BuyItem runs and its callback shows a success popup titled with the
			// item's name.
			ItemInfozData itemInfozData = GameData.items.GetItem(shopItemInfoz.nItemInfoIdx);

			if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.GHEM_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc),
				                               shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}
			else if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.CASH_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc),
				                               shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}

			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_StaminaCharge_PopupTitle), msg,
					() => { GlobalVariables.Instance.BuyItem(shopItem.itemIdx, () =>
					{
						CommonPopup.Instance.SetPopup(LanguageData.UIString(itemInfozData.szItemName_Key), LanguageData.UIString(LanguageKey.Common_BuySuccess_DescLabel), null);
					}); },
					() => {}, false);
		}
		else if( shopItemInfoz.nIdx == ShopGameData.BuyInventoryIdx )   // 카드확장베지
		{
			ItemInfozData itemInfozData = GameData.items.GetItem(shopItemInfoz.nItemInfoIdx);

			// Once CardMax has reached the cap for the current VIP level, only an info popup is
			// shown and nothing is bought.
			if (UserData.Instance.CardMax >= GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel))
			{
				string maxDesc = string.Format(LanguageData.UIString(LanguageKey.Item_Use_InventoryNone_PopupDesc),
                            UserData.Instance.CardMax, GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel));

				CommonPopup.Instance.SetPopup(LanguageData.UIString(itemInfozData.szItemName_Key), maxDesc, null);
			}
			else
			{
				if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.GHEM_PRICE )
				{
					msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc),
					                               shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
				}
				else if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.CASH_PRICE )
				{
					msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc),
					                               shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
				}

				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_PopupTitle), msg,
					() =>
					{
						// After the purchase, finds the first owned item with the same ItemInfoIdx
						// and uses one of it at once. If no such item or no item data is found,
						// nothing is used.
						GlobalVariables.Instance.BuyItem(shopItem.itemIdx, () =>
					    {
							UserItemData useItemData = null;
							
							for (int ii = 0; ii < UserData.Instance.Items.Count; ii++)
							{
								if (UserData.Instance.Items[ii].ItemInfoIdx == shopItemInfoz.nItemInfoIdx)
								{
									useItemData = UserData.Instance.Items[ii];
									break;
								}
							}
							
							ItemInfozData infoz = GameData.items.GetItem(shopItemInfoz.nItemInfoIdx);
							
							if (useItemData != null && infoz != null)
							{
								GlobalVariables.Instance.UseItem(infoz, useItemData.Idx, 1, null);
							}
					    });
					},
					() => {}, false);
			}
		}
		else if( shopItemInfoz.nIdx == ShopGameData.BuyFriendSlotIdx )   // 친구슬롯 확장
		{
			// Uses the same buy-then-use-one flow as the inventory branch.
			ItemInfozData itemInfozData = GameData.items.GetItem(shopItemInfoz.nItemInfoIdx);

			if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.GHEM_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc),
				                shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}
			else if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.CASH_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc),
				                shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}

			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyItem_FriendSlot), msg,
			          () => { GlobalVariables.Instance.BuyItem(shopItem.itemIdx, () =>
						    {
								UserItemData useItemData = null;
								
								for (int ii = 0; ii < UserData.Instance.Items.Count; ii++)
								{
									if (UserData.Instance.Items[ii].ItemInfoIdx == shopItemInfoz.nItemInfoIdx)
									{
										useItemData = UserData.Instance.Items[ii];
										break;
									}
								}
								
								ItemInfozData infoz = GameData.items.GetItem(shopItemInfoz.nItemInfoIdx);
								
								if (useItemData != null && infoz != null)
								{
									GlobalVariables.Instance.UseItem(infoz, useItemData.Idx, 1, null);
								}
						    }); },
			          () => {}, false);
		}
		else if (shopItemInfoz.nIdx == ShopGameData.DeckSlotIdx3 || shopItemInfoz.nIdx == ShopGameData.DeckSlotIdx4 || shopItemInfoz.nIdx == ShopGameData.DeckSlotIdx5)
		{
			// Deck slot purchases stop once CardInDeck reaches CardMaxInFormation.
			if( UserData.Instance.CardInDeck >= GlobalVariables.CardMaxInFormation )
			{
				CommonPopup.Instance.SetPopup("deck max", "deck max", null);
				return;
			}

			ItemInfozData itemInfozData = GameData.items.GetItem(shopItemInfoz.nItemInfoIdx);

			if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.GHEM_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc),
				                shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}
			else if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.CASH_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc),
				                shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}
			
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_DeckSlot_PopupTitle), msg,
					() => { GlobalVariables.Instance.BuyAndUseItem(shopItem.itemIdx, () =>
					{
						SetItems();
						CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_DeckSlot_PopupTitle), LanguageData.UIString(LanguageKey.Shop_DeckSlot_ResultDesc), null);
					});
					},
					() => {}, false);
		}
		else
		{
			ItemInfozData itemInfozData = GameData.items.GetItem(shopItemInfoz.nItemInfoIdx);
			
			if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.GHEM_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc), 
				                                shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}
			else if( shopItemInfoz.nBuyType == ShopGameData.ePriceType.CASH_PRICE )
			{
				msg = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc), 
				                                shopItemInfoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(itemInfozData.szItemDesc_Key));
			}
			
			// Default branch: buys with no follow-up callback.
			CommonPopup.Instance.SetPopup(shopItem.TitleLabel.text, msg,
					() => { GlobalVariables.Instance.BuyItem(shopItem.itemIdx, null); },
					() => {}, false);
		}
	}
	
	public void OnClickCashShop()
	{
		SetSelectedBtn(eShopType.eCash);
	}
	
	public void OnClickGhemShop()
	{
		SetSelectedBtn(eShopType.eGhem);
	}
	
	public void OnClickItemShop()
	{
		SetSelectedBtn(eShopType.eItem);
	}

    /// <summary>
    /// Returns early when the tab is already selected, so repeated clicks do not rebuild the list.
    /// Otherwise it resets every tab to the default colour, then highlights and fills only the
    /// chosen one.
    /// </summary>
    void SetSelectedBtn(eShopType type)
    {
		if( selectedShopType == (int)type )
			return;

		selectedShopType = (int)type;

        cashShopSprite.color = GlobalVariables.DefaultColor;
        itemShopSprite.color = GlobalVariables.DefaultColor;
        ghemShopSprite.color = GlobalVariables.DefaultColor;
        
        CashShopBtnLabel.color = GlobalVariables.DefaultColor;
        ItemShopBtnLabel.color = GlobalVariables.DefaultColor;
        GhemShopBtnLabel.color = GlobalVariables.DefaultColor;
        
        switch (type)
        {
        case eShopType.eCash:
			cashShopSprite.color = GlobalVariables.SelectColor;
			CashShopBtnLabel.color = GlobalVariables.SelectColor;

			SetCashItems();
            break;
            
        case eShopType.eItem:
			itemShopSprite.color = GlobalVariables.SelectColor;
			ItemShopBtnLabel.color = GlobalVariables.SelectColor;

			SetItems();
            break;
            
        case eShopType.eGhem:
			ghemShopSprite.color = GlobalVariables.SelectColor;
			GhemShopBtnLabel.color = GlobalVariables.SelectColor;

			SetGhemItems();
            break;
        }
    }

	void SetCashItems()
	{
		DragPanel.TemplatePrefab = ShopCashPrefab;

		List<IAPInfozData> cashs = GameData.iaps.CashInfoz();

		// Init builds cashs.Count rows. The closure keeps this call's list, so each row indexes
		// into the snapshot taken here, and each row's completion callback refreshes the VIP
		// display.
		DragPanel.Init(cashs.Count, delegate(UIListItem item, int index){
			ShopCashItem info = item.Target.GetComponent<ShopCashItem>();
			info.Init(cashs[index], ()=>{
				UpdateVIPInfo();
			});
			
		});



		DragPanel.ResetPosition();
	}

    /// <summary>
    /// At or above MaxVIPLevel the bar is full and shows the max label. Otherwise the progress is
    /// the share of the span between this level's threshold and the next one; for example,
    /// thresholds 100 and 300 with 250 points give 0.75 on the bar and 50 points remaining.
    /// </summary>
    void UpdateVIPInfo()
    {
        int curVIPLevel = UserData.Instance.VIPLevel;
        int curVIPPoint = UserData.Instance.VIPPoint;

        if (curVIPLevel >= GameData.globals.MaxVIPLevel)
        {
            VIPBar.value = 1.0f;
            VIPLabel.text = LanguageData.UIString(LanguageKey.Shop_VIPMax_Label);
        }
        else
        {
            int nextVIPLevel = curVIPLevel + 1;
            int minVIPPoint = GameData.VIPLevels.GetVIPPointForLevel(curVIPLevel);
            int maxVIPPoint = GameData.VIPLevels.GetVIPPointForLevel(nextVIPLevel);

            // Both differences are cast to float before dividing, so the fraction is not truncated
            // to zero.
            float progressValue = (float)(curVIPPoint - minVIPPoint) / (float)(maxVIPPoint - minVIPPoint);
            int remainPoint = maxVIPPoint - curVIPPoint; 

            VIPBar.value = progressValue;

            // With no points yet, the label shows the cheapest cash pack whose nValue is above
            // CashPerVIPPoint instead of a remaining amount. If no pack qualifies, 999999 stays.
            if (curVIPPoint == 0)
            {
                int minCashPrice = 999999;
                List<IAPInfozData> iapList = GameData.iaps.CashInfoz();

                foreach (IAPInfozData iapData in iapList)
                {
                    if (minCashPrice > iapData.nValue
                        && iapData.nValue > CashPerVIPPoint)
                    {
                        minCashPrice = iapData.nValue;
                    }
                }

                VIPLabel.text = string.Format(LanguageData.UIString(LanguageKey.Shop_VIPRemain_Label),
                                              minCashPrice, nextVIPLevel,
                                              LanguageData.UIString(LanguageKey.COLOR_VIP + nextVIPLevel));
            }
            else
            {
                // The remaining cash is remaining points times CashPerVIPPoint; for example, 50
                // points give 100.
                VIPLabel.text = string.Format(LanguageData.UIString(LanguageKey.Shop_VIPRemain_Charge_Label),
                                              remainPoint * CashPerVIPPoint,
                                              nextVIPLevel,
                                              LanguageData.UIString(LanguageKey.COLOR_VIP),
                                              LanguageData.UIString(LanguageKey.COLOR_VIP + nextVIPLevel));
            }
        }
    }

    /// <summary>
    /// Filters the shop table. Of the three deck-slot entries, only the one that matches CardInDeck
    /// is kept (2 keeps DeckSlotIdx3, 3 keeps DeckSlotIdx4, 4 keeps DeckSlotIdx5). Entries without
    /// bit 0 of nActiveShop are dropped, and only those whose nUsed is 2 or 99 are listed.
    /// </summary>
    void SetItems()
    {
        DragPanel.TemplatePrefab = ShopItemPrefab;

        List<ShopInfozData> items = new List<ShopInfozData>();

		for( int i = 0; i < GameData.shops.Size; i++ )
		{
            ShopInfozData shopItem = GameData.shops.GetShopItem(i);

            if (shopItem.nIdx == ShopGameData.DeckSlotIdx5 && UserData.Instance.CardInDeck != 4)
            {
                continue;
            }

            if (shopItem.nIdx == ShopGameData.DeckSlotIdx4 && UserData.Instance.CardInDeck != 3)
            {
                continue;
            }

            if (shopItem.nIdx == ShopGameData.DeckSlotIdx3 && UserData.Instance.CardInDeck != 2)
            {
                continue;
            }

            if ((shopItem.nActiveShop & 1) == 0)
            {
                continue;
            }

            if (shopItem.nUsed == 2 || shopItem.nUsed == 99)
            {
                items.Add(shopItem);
            }

			DebugEx.Log(shopItem.szItemName);
		}

        DragPanel.Init(items.Count, delegate(UIListItem item, int index) {
            ShopItem info = item.Target.GetComponent<ShopItem>();
            info.Init(items[index]);

            // Each row reports its clicks back to OnClickShopItem.
            info.onClickItem = OnClickShopItem;
        });

		DragPanel.ResetPosition();
	}

	void SetGhemItems()
	{
		DragPanel.TemplatePrefab = ShopGhemPrefab;

        // Rows come straight from the ghem table by position, with no filtering.
        DragPanel.Init(GameData.ghems.Size, delegate(UIListItem item, int index) {
            ShopGhemItem info = item.Target.GetComponent<ShopGhemItem>();
            info.Init(GameData.ghems.GetGhemInfo(index));
        });

		DragPanel.ResetPosition();
	}
}
