/*
 * Lets the player pick a base card for evolution from the shared main-menu card list, then passes
 * that card's key to the evolve panel. ShowPanel borrows the card list and info popup from
 * MainMenuPanelManager, installs the click callbacks and a tri-state filter, and resets the list.
 * Clicking a card opens the info popup and records selectedItem; the popup's select button hands
 * selectedItem.Key to CardEvolvePanel and switches panels. HidePanel unhooks both callbacks, hides
 * both widgets and clears selectedItem. During tutorial step 4 the filter itself chooses
 * selectedItem, and Tutorial_Evolve depends on that choice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardEvolveSelectPanel : BasePanel
{
	private PlayingCardListUI cardList = null;
	private SimpleCardInfoUI simpleCardInfo = null;
	public UILabel SelectTitleLabel;
	private PlayingCardItem selectedItem = null;
	private static int check = 0;
	
	protected override void Start()
	{
		SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Evolve_BaseSelect_Title);
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		cardList = MainMenuPanelManager.Instance.cardList;
		simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;

		MainMenuPanelManager.Instance.CommonTitle
			.SetTitle(LanguageData.UIString(LanguageKey.Evolve_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true); ;

		cardList.SetActive(true);
		cardList.ResetCard();
		cardList.SetSize(CardListSize.SelectPanel);
		cardList.onClickItem = OnClickItem;
		cardList.SetEnableCardsTriState(
			delegate(PlayingCardItem item)
			{
				// A card with an evolve or transcend target returns 1 when it is at its max level
				// and not in ExploreCards, and -1 otherwise. A card with neither target returns 0.
				int tristate = 0;
				if (item.CardData.nEvolveIdx >= 0 || item.CardData.nTranscend >= 0)
				{
					if (item.Level >= item.CardData.nMaxLevel && 
						!UserData.Instance.ExploreCards.Contains(item.Key))
						tristate = 1;
					else
						tristate = -1;
				}
				else
					tristate = 0;

				// Tutorial step 4 overrides the result so that only the three starter cards return
				// 1. The filter also stores the last starter card it visits as selectedItem, so
				// Tutorial_Evolve has a card to point at.
				if (TutorialUI.TutorialStep == 4)
				{
					tristate = (item.CardData.nIdx == GameData.globals.FireBeginCardInfoIdx ||
                                item.CardData.nIdx == GameData.globals.WaterBeginCardInfoIdx ||
                                item.CardData.nIdx == GameData.globals.TreeBeginCardInfoIdx) ? 1 : 0;

					if(tristate == 1)
						selectedItem = item;
				}
				
				return tristate;
			});

		simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
	}

	public override IEnumerator ShowPanelPostProcess()
	{
		// By this point the filter run inside ShowPanel has already set selectedItem for the
		// tutorial.
		CheckTutorial();
		yield return null;
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);

		cardList.onClickItem = null;
		cardList.Clear();
		cardList.SetActive(false);

		simpleCardInfo.onClickSelectBtn = null;
		simpleCardInfo.SetActive(false);

		selectedItem = null;
	}

	private void OnClickItem(PlayingCardItem item)
	{
		simpleCardInfo.InitDefault(item);
		simpleCardInfo.SetActive(true);
		selectedItem = item;
	}
	
	private void OnClickSelectBtn()
	{
		// selectedItem is set by OnClickItem or by the tutorial filter, and HidePanel clears it.
		CardEvolvePanel.SetKey(selectedItem.Key);
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_EVOLVE);
	}


	// 튜토리얼 처리 ------------------------------------------------------------------------

	private void CheckTutorial()
	{
		if (TutorialUI.TutorialStep == 4)
		{
			StartCoroutine(Tutorial_Evolve());
		}
	}

	/// <summary>
	/// Two chained hints. The first highlights selectedItem and simulates its click, which opens
	/// the info popup through OnClickItem. After that step ends, the second points at the popup's
	/// DefaultObj/6_SelectBtn child and presses it.
	/// </summary>
	private IEnumerator Tutorial_Evolve()
	{
		TutorialUI.Instance.AddTutorial(
			new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_12_1),
				selectedItem.gameObject, new Vector3(0.0f, 130.0f, 0.0f),
				delegate() { selectedItem.OnClickCard(); }));

		while (TutorialUI.TutorialNow())
			yield return null;

		TutorialUI.Instance.AddTutorial(
			new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.UIString(LanguageKey.Tutorial_New_9),
							 simpleCardInfo.gameObject.transform.FindChild("DefaultObj").gameObject.transform.FindChild("6_SelectBtn").gameObject,
							 new Vector3(0.0f, 130.0f, 0.0f),
				delegate() { simpleCardInfo.OnClickSelectBtn(); }));
	}
}
