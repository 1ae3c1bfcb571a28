/*
 * Lets the player pick up to five material cards at once from the shared card list. selectedItem
 * keeps the order of picking. After each change, setSelectedItemNum clears the upgrade panel's
 * materials and sets them again, so each card's slot and number follow its place in that list. On
 * show, cards the upgrade panel already holds as materials start out selected. OK refreshes the
 * upgrade panel and goes back. In tutorial step 3, a prompt picks the tutorial card and confirms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardUpgradeSelectMaterialAllPanel : BasePanel {

	private PlayingCardListUI cardList;

	public UILabel SelectTitleLabel;
	public UILabel ConfirmBtnLabel;
	public UILabel ResetBtnLabel;
	/// <summary>
	/// Set by the enable filter during ShowPanel in tutorial step 3, and used by CheckTutorial
	/// afterwards.
	/// </summary>
	private PlayingCardItem tutorialCardItem;
	
	/// <summary>
	/// Index i here becomes material slot i and the shown number i + 1.
	/// </summary>
	private List<PlayingCardItem> selectedItem = new List<PlayingCardItem>();

	// Use this for initialization
	protected override void Start () {
		this.SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Upgrade_MaterialSelect_Title);
		this.ConfirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
		this.ResetBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ResetMaterial_Btn);
	}

	public static CardUpgradeSelectMaterialAllPanel Instance { get; private set; }

	protected override void Awake() {
		base.Awake();
		// Set in Awake, so the static Instance refers to the most recently woken panel.
		Instance = this;
	}
	
	public override void ShowPanel() {
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		// The card list is shared through MainMenuPanelManager. HidePanel removes the click
		// callback so other panels do not route clicks here.
		cardList = MainMenuPanelManager.Instance.cardList;
		cardList.SetActive(true);
		cardList.ResetCard(false);
		cardList.SetSize(CardListSize.SelectWithBtnPanel);
		cardList.onClickItem = OnClickItem;
		// Cards in a formation, on exploration, or already chosen as the base card are left out.
		// In tutorial step 3 only the card with index 444 is allowed, and it is kept for the
		// tutorial. Locked cards are always excluded and event-tagged cards allowed unless left out
		// above, in the tutorial too.
		cardList.SetEnableCards(delegate(PlayingCardItem item) {
			bool result = !UserData.Instance.IsCardInFormation(item.Key) && item.Key != CardUpgradePanel.BaseKey 
				&& !UserData.Instance.ExploreCards.Contains(item.Key);
			if(TutorialUI.TutorialStep == 3) {
				result = item.CardData.nIdx == 444 ? true : false;
				if(result) {
					tutorialCardItem = item;
				}
			}
			if(item.CardData != null) {
				if(UserData.Instance.IsLockedCard(item.Key)) {
					return false;
				}
				else if(item.CardData.nTag == (int)CardInfo.Tag.Event) {
					return !UserData.Instance.IsCardInFormation(item.Key) && item.Key != CardUpgradePanel.BaseKey 
						&& !UserData.Instance.ExploreCards.Contains(item.Key);
				}
			}
			return result;
		});

		// Cleared first, then refilled from the upgrade panel's current materials as the list
		// checks each card.
		selectedItem.Clear();
		cardList.SetSelectedCards(delegate(PlayingCardItem item) {
			if(CardUpgradePanel.Instance.IsCardInMaterial(item.Key)) {
				selectedItem.Add(item);
				return true;
			}
			else {
				return false;
			}
		});
		setSelectedItemNum();
	}

	public override void HidePanel() {
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		cardList.onClickItem = null;
		cardList.Clear();
		cardList.SetActive(false);
	}

	/// <summary>
	/// Runs after ShowPanel, so the filter has already set tutorialCardItem.
	/// </summary>
	public override IEnumerator ShowPanelPostProcess() {
		CheckTutorial();
		yield return null;
	}

	private void setSelectedItemNum() {
		// Resetting first stops removed cards from staying in old slots. For example, picking A, B
		// and C and then removing B puts A in slot 0 as 1 and C in slot 1 as 2.
		CardUpgradePanel.Instance.ResetMaterials();

		for(int i = 0; i < selectedItem.Count; i++) {
			selectedItem[i].setSelectedNum(i + 1, true);
			CardUpgradePanel.Instance.SetMaterial(i, selectedItem[i]);
		}
	}

	private void OnClickItem(PlayingCardItem item) {
		if(selectedItem.Contains(item)) {
			selectedItem.Remove(item);
			item.SetSelected(false);
			item.setSelectedNum(0, false);			 
		}
		else {
			// A sixth pick is ignored and the card stays unselected, though the numbering still
			// resyncs.
			if(selectedItem.Count < 5) {				
				selectedItem.Add(item);
				item.SetSelected(true);
			}
		}

		setSelectedItemNum();
	}

	public void OnClickedOKBtn() {
		CardUpgradePanel.Instance.UpdateInfo();
		MainMenuPanelManager.Instance.ChangePrevPanel();
	}

	/// <summary>
	/// Clears the selection marks, the list and the upgrade panel's materials without leaving this
	/// panel.
	/// </summary>
	public void OnClickedResetBtn() {
		for(int i = 0; i < selectedItem.Count; i++) {
			selectedItem[i].SetSelected(false);
			selectedItem[i].setSelectedNum(0, false);
		}

		selectedItem.Clear();

		CardUpgradePanel.Instance.ResetMaterials();
	}

	public void CheckTutorial() {
		if(TutorialUI.TutorialStep == 3) {
			// The tutorial action adds the card only if it was not already picked, then confirms
			// as the OK button does.
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_12_3), tutorialCardItem.gameObject, Vector3.zero, delegate() {
				if(!selectedItem.Contains(tutorialCardItem)) {
					selectedItem.Add(tutorialCardItem);
					setSelectedItemNum();
				}
				OnClickedOKBtn();
			}, null, false));
			// The arrow is placed relative to the tutorial object's local position, 130 units
			// higher.
			Vector3 pos = TutorialUI.Instance.Obj.transform.localPosition;
			TutorialUI.Instance.ArrowObj.transform.localPosition = new Vector3(pos.x + 5f, pos.y + 130f, pos.z);
			TutorialUI.Instance.ArrowObj.SetActive(true);
		}
	}
}
