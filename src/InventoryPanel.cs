/*
 * Shows the shared card list at full size under a common title, and reacts when a card in that
 * list is clicked. Ordinary cards open the card info panel. Cards tagged SECRET instead start a
 * purchase flow. It checks the card's gacha entry and the player's item stock, asks for
 * confirmation in a popup, and sends a network request. On success it opens the secret card result
 * panel; when the player has too few items it offers to move to the shop's item tab.
 */
using UnityEngine;

public class InventoryPanel : BasePanel
{
	private PlayingCardListUI CardList;
	
	public override void ShowPanel()
	{
		base.ShowPanel();
		
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Inventory_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		
		// Borrowed from the manager on every show; HidePanel deactivates it, clears it and drops
		// the click callback.
		this.CardList = MainMenuPanelManager.Instance.cardList;
		this.CardList.SetActive(true);
		this.CardList.ResetCard(false);
		this.CardList.SetSize(CardListSize.Full);
		this.CardList.onClickItem = OnClickItem;
	}
	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		this.CardList.SetActive(false);
		this.CardList.Clear();
		this.CardList.onClickItem = null;
	}
	private void OnClickItem(PlayingCardItem item)
	{
		// Runs for every clicked card, secret or not, before the branch below.
		CardInfoPanel.UpdateInfo(item.Key, item.CardData, item.Exp);


		if (item.CardData.nTag == (int)eCardTag.SECRET)
		{
			// Secret Card Gacha Use
			GachaInfozData data = GameData.gachas.GetGacha(item.CardData.nGachaInfozIdx);
			if (null == data)
			{
				DebugEx.Log ("Fail: find the gacha information for secret card.");
				return;
			}
			
			// Only buy type 0 is handled here; any other type is logged and the click is ignored.
			if (data.nBuyType != 0)
			{
				DebugEx.Log ("Fail: Gacha buying type is not item");
				return;
			}
			
			UserItemData tem = UserData.Instance.GetItem(data.nItemInfozIdx);
			// A missing item counts as zero stock. With a cost of 3, an amount of 3 leads to the
			// confirmation popup, while 2 or no item leads to the shop popup.
			if (null != tem && tem.Amount >= data.nBuyCost)
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.SecretCard_Check_Title),
				                              string.Format(LanguageData.UIString(LanguageKey.SecretCard_Check_Desc), data.nBuyCost),
				                              delegate {
					LoadingSpinner.Instance.Show ();
					
					NetworkManager.UseSecretCard(item.Key,
					                             delegate(Protocol p) {
						// The spinner is hidden before any check, so it closes even when the
						// response is rejected or of an unexpected type.
						LoadingSpinner.Instance.Hide();
						MSGSM_UseSecretCard msg = p as MSGSM_UseSecretCard;
						// A response of another protocol type is ignored without any popup.
						if (null == msg)
						{
							return;
						}
						
						if (false == msg.MSGHeader.bResult)
						{
							CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.SecretCard_Check_Fail),
							                              LanguageData.UIString(LanguageKey.SecretCard_Check_Fail_Desc),
							                              null,
							                              delegate {
								
							});
							return;
						}
						
						// The result panel opens only when the reply holds at least one card; an
						// empty list leaves the player on this panel.
						if (0 < msg.m_Data.Cardz.Count)
						{
							PlayingCardInfozData cardinfo = GameData.playingCards.GetPlayingCard(msg.m_Data.Cardz[0].nPlayerCardInfoIdx);
							SecretCardResultPanel.InitInfo(msg.m_Data.Cardz);
							// Set before ChangePanel, so it is already in effect when the result
							// panel is switched to.
							MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
							MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SECRET_CARD_RESULT);
						}
					});
				},
				                              delegate {
					
				});
			}
			else
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle),
				                              string.Format(LanguageData.UIString(LanguageKey.SecretCard_Shop_Move_Desc), data.nBuyCost),
				                              delegate {
					
					// The tab is stored before the switch so the shop opens on its item tab.
					GlobalVariables.InitShopTab = ShopPanel.eShopType.eItem;
					MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);
				},
				                              delegate {
					
				});
			}
			// Stops secret cards from falling through to the card info panel below.
			return;
		}
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_CARD_INFO );
	}


}
