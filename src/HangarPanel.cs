/*
 * Runs the hangar tab of the main menu, a hub panel that localizes its button captions and sends
 * each button to another panel through MainMenuPanelManager. ShowPanel takes over the manager's
 * shared formation list and wires its callbacks to this panel. It also fills the card-count label
 * and toggles the upgrade notice. HidePanel unhooks the list again, so ShowPanel must run before
 * HidePanel. ShowPanelPostProcess queues tutorial prompts for tutorial steps 3, 4 and 10.
 */
using UnityEngine;
using System.Collections;

public class HangarPanel : BasePanel, ITabPanel
{
	//---------------------------------------------------------------------------------------------
	private FormationListUI FormationList;
	
	//---------------------------------------------------------------------------------------------
	public UILabel FormationBtnLabel;
	public UILabel UpgradeBtnLabel;
	public UILabel EvolveBtnLabel;
	public UILabel SaleBtnLabel;
	public UILabel InventoryBtnLabel;
	public UILabel DictionaryBtnLabel;
	public UILabel ExpandInventoryBtnLabel;
	public UILabel ItemInventoryBtnLabel;
	public UILabel SetDeckBtnLabel;
	/// <summary>
	/// These three buttons are handed to TutorialUI as click targets in ShowPanelPostProcess.
	/// </summary>
	public GameObject cardUpgradeBtn;
	public GameObject cardEvolveBtn;
	public GameObject formationBtn;
	public UILabel CardInvenCountLabel;
	public GameObject noticeUpgradeObj;
	
	//---------------------------------------------------------------------------------------------
	protected override void Start()
	{
		FormationBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Formation_Btn);
		UpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Upgrade_Btn);
		EvolveBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Evolve_Btn);
		SaleBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Sale_Btn);
		InventoryBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Inventory_Btn);
		DictionaryBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Dictionary_Btn);
		ExpandInventoryBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_ExpandInventory_Btn);
		ItemInventoryBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_ItemInventory_Btn);
		SetDeckBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_SetDeck_Btn);
	}
	
	//---------------------------------------------------------------------------------------------
	public override void ShowPanel()
	{
		base.ShowPanel();
		
		// Re-read on every show because the list object is shared with other panels.
		this.FormationList = MainMenuPanelManager.Instance.formationList;
		// Moves the list's parent, not the list itself, to y = 120 in local space.
		FormationList.transform.parent.localPosition = new Vector3(0, 120, 0);
		
		FormationList.SetActive( true );
		FormationList.Reset();
		// These callbacks point the shared list at this panel; HidePanel sets both back to null so
		// the list stops calling into a hidden panel.
		FormationList.onChangeFormation = OnChangeFormation;
		FormationList.onClickItem = OnClickFormationItem;
		// Invoked once directly with the formation at SelectedFormation, so the initial selection
		// goes through the same handler as later changes.
		OnChangeFormation(FormationList.formations[FormationList.SelectedFormation]);

		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Hangar);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Hangar_Title_Label), string.Empty, false);
		
		int cardMax = UserData.Instance.CardMax;
		int cardCount = UserData.Instance.Cards.Count;
		CardInvenCountLabel.text = string.Format("{0} / {1}", cardCount, cardMax);
		// Red only when strictly over the limit; 50 cards with a maximum of 50 stays white.
		if (cardMax < cardCount)
			CardInvenCountLabel.color = Color.red;
		else
			CardInvenCountLabel.color = Color.white;

		// Uses >= rather than >, so the notice appears at 50 of 50 cards even though the label
		// stays white. It also appears when TotalUpgrade is at most 1 and MissionId is at least 2,
		// whatever the card count.
		if (UserData.Instance.Cards.Count >= UserData.Instance.CardMax || (UserData.Instance.TotalUpgrade <= 1 && UserData.Instance.MissionId >= 2))
		{
			noticeUpgradeObj.SetActive (true);
		}
		else
		{
			noticeUpgradeObj.SetActive (false);
		}
	}
	
	//---------------------------------------------------------------------------------------------
	void OnClickFormationItem( int formationIndex, int cardIndex, PlayingCardItem item )
	{
		// Only slots with card data react; a click on an empty slot does nothing.
		if ( item.CardData != null )
		{
			// The card is handed to CardInfoPanel before the switch, so the data is in place when
			// that panel is shown.
			CardInfoPanel.UpdateInfo( item.Key, item.CardData, item.Exp );

			MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_CARD_INFO );
		}
	}

	//---------------------------------------------------------------------------------------------
	public override IEnumerator ShowPanelPostProcess()
	{
		// Each step value queues at most one prompt chain; any step other than 3, 4 or 10 adds
		// nothing.
		if (TutorialUI.TutorialStep == 3)
		{
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true
				, LanguageData.TutorialString(LanguageKey.Tutor_11_0), null, Vector3.zero, delegate { 
					// The click prompt on the upgrade button is queued only inside the text
					// prompt's callback, not alongside it.
					TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
						LanguageData.TutorialString(LanguageKey.Tutor_12_0), cardUpgradeBtn, new Vector3(0, 90, 0)));
				}));
		}
		else if (TutorialUI.TutorialStep == 4)
		{
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true
				, LanguageData.TutorialString(LanguageKey.Tutor_18_0), cardEvolveBtn, new Vector3(0, 90, 0)));
		}
		else if (TutorialUI.TutorialStep == 10)
		{
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false
				, LanguageData.TutorialString(LanguageKey.Tutor_34_0), formationBtn, new Vector3(0, 80, 0)));
		}

		// All tutorial entries are added before this single yield, so they are queued on the
		// coroutine's first advance.
		yield return null;
	}
	
	//---------------------------------------------------------------------------------------------
	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		
		// Callbacks are cleared before deactivation so the shared list keeps no reference to this
		// panel.
		FormationList.onChangeFormation = null;
		FormationList.onClickItem = null;
		FormationList.SetActive(false);

	}

	//---------------------------------------------------------------------------------------------
	private void OnChangeFormation(FormationUI formation)
	{
	}

	#region OnClicked
	public void OnClickedFormationFlightBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_FORMATIONFLIGHT );
	}

	public void OnClickedCardUpgradeBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_CARD_UPGRADE_SELECT );
	}

	public void OnClickedCardEvolveBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_CARD_EVOLVE_SELECT );
	}

	public void OnClickedCardDictionaryBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_CARD_DICTIONARY );
	}

	public void OnClickedInventoryBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_INVENTORY );
	}

	public void OnClickedItemInventoryBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_ITEM_INVENTORY );
	}
	
	public void OnClickedCardSaleBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_CARD_SALE );
	}

	public void OnClickedCardDeckBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SET_DECK);
	}
	#endregion
	
}
