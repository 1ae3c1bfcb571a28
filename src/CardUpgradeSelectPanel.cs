/*
 * Lets the player pick the base card to upgrade from the shared card list. A click opens the card
 * in simpleCardInfo's upgrade view, whose buttons carry the flow on. Only Normal-tagged cards that
 * are not on exploration are enabled. In tutorial step 3, only the three starting cards are
 * enabled, and a coroutine guides the player to tap the remembered one and then the basic upgrade
 * button.
 */
using UnityEngine;
using System.Collections;

public class CardUpgradeSelectPanel : BasePanel {

	private PlayingCardListUI	cardList;
	private SimpleCardInfoUI simpleCardInfo;

	public UILabel		SelectTitleLabel;

	private PlayingCardItem selectedItem;

	// Use this for initialization
	protected override void Start () {
		this.SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Upgrade_BaseSelect_Label);
	}

	public override void ShowPanel() {
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		// Both UI parts are fetched from MainMenuPanelManager on each show, because they are
		// shared with other panels.
		this.cardList = MainMenuPanelManager.Instance.cardList;
		this.simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;

		this.cardList.SetActive(true);
		this.cardList.ResetCard(false);
		this.cardList.SetSize(CardListSize.SelectPanel);
		this.cardList.onClickItem = OnClickItem;
		this.cardList.SetEnableCards(delegate(PlayingCardItem item) {
			bool result = !UserData.Instance.ExploreCards.Contains(item.Key);
			if(TutorialUI.TutorialStep == 3) {
				// In step 3 this replaces the exploration check, and selectedItem ends up as the
				// last matching card the filter sees.
				result = item.CardData.nIdx == GameData.globals.FireBeginCardInfoIdx
					|| item.CardData.nIdx == GameData.globals.WaterBeginCardInfoIdx
					|| item.CardData.nIdx == GameData.globals.TreeBeginCardInfoIdx;
				if(result) {
					selectedItem = item;
				}
			}

			// The tag check comes after the tutorial rule, so only Normal cards are enabled even
			// in the tutorial, and cards without CardData are disabled.
			if(item.CardData != null && item.CardData.nTag == (int)CardInfo.Tag.Normal) {
				return result;				
			}
			else {
				return false;
			}
		});

		// The select callback is cleared here, so the card info's select button does nothing for
		// this panel.
		this.simpleCardInfo.onClickSelectBtn = null;
	}

	public override IEnumerator ShowPanelPostProcess() {
		CheckTutorial();
		yield return null;
	}

	public override void HidePanel() {
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		this.cardList.onClickItem = null;
		this.cardList.Clear();
		this.cardList.SetActive(false);
		simpleCardInfo.SetActive(false);
		selectedItem = null;
	}

	private void OnClickItem(PlayingCardItem item) {	
		simpleCardInfo.InitUpgrade(item);
		simpleCardInfo.SetActive(true);
		selectedItem = item;
	}

	private void CheckTutorial() {
		if(TutorialUI.TutorialStep == 3) {
			StartCoroutine(Tutorial_Upgrade());
		}
	}

	IEnumerator Tutorial_Upgrade() {
		if(TutorialUI.Instance == null) {
			DebugEx.LogError("Critical Error: TutorialUI.Instance is null.");
			yield break;
		}

		TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_12_1), selectedItem.gameObject, new Vector3(0f, 130f, 0f), delegate() {
			selectedItem.OnClickCard();
		}, null, false));

		// Waits until the first prompt (tapping the card) is finished before pointing at the
		// button. That button is found by the child path UpgradeObj/BasicUpgrade, so renaming
		// those objects breaks the lookup.
		while (TutorialUI.TutorialNow()) {
			yield return null;
		}
		TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.UIString(LanguageKey.Tutorial_New_7), simpleCardInfo.gameObject.transform.FindChild("UpgradeObj").gameObject.transform.FindChild("BasicUpgrade").gameObject, new Vector3(0f, 130f, 0f), delegate() {
			simpleCardInfo.OnClickBasicUpgradeBtn();
		}, null, false));
		yield return null;
	}
}
