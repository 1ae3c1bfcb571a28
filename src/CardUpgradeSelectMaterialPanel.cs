/*
 * Fills one material slot. The caller sets MaterialIndex, the list shows eligible cards, and a
 * click shows the card in simpleCardInfo. Its select button returns to the previous panel, stores
 * the card at that slot in upgradePanel and refreshes it.
 */
using UnityEngine;
using System.Collections;

public class CardUpgradeSelectMaterialPanel : BasePanel {

	public PlayingCardListUI cardList;
	public SimpleCardInfoUI simpleCardInfo;
	public CardUpgradePanel upgradePanel;

	public UILabel SelectTitleLabel;

	private PlayingCardItem selectedItem;

	[HideInInspector]
	public int MaterialIndex = -1;

	// Use this for initialization
	protected override void Start () {
		SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Upgrade_MaterialSelect_Title);
	}

	public override void ShowPanel() {
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		cardList.SetActive(true);
		cardList.ResetCard(false);
		cardList.SetSize(CardListSize.SelectPanel);
		cardList.onClickItem = OnClickItem;
		cardList.SetEnableCards(delegate(PlayingCardItem item) {
			// Cards already used as materials are hidden here too, so one card cannot fill two
			// slots; locked cards are left out, as in the other material lists.
			return !UserData.Instance.IsCardInFormation(item.Key) && !upgradePanel.IsCardInMaterial(item.Key) && item.Key != CardUpgradePanel.BaseKey 
				&& !UserData.Instance.ExploreCards.Contains(item.Key) && !UserData.Instance.IsLockedCard(item.Key);
		});

		// The select callback is also set again in OnClickItem and cleared in HidePanel, so it
		// only acts while this panel is shown.
		simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
	}

	public override IEnumerator ShowPanelPostProcess() {
		yield return null;
	}

	public override void HidePanel() {
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		cardList.onClickItem = null;
		cardList.Clear();
		cardList.SetActive(false);
		simpleCardInfo.onClickSelectBtn = null;
		simpleCardInfo.SetActive(false);
		// Cleared so the next visit cannot submit a card picked before.
		selectedItem = null;
	}

	private void OnClickItem(PlayingCardItem item) {	
		simpleCardInfo.InitDefault(item);
		simpleCardInfo.SetActive(true);
		simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
		selectedItem = item;
	}

	private void OnClickSelectBtn() {
		// The panel change comes before SetMaterial, which is given the card last clicked.
		MainMenuPanelManager.Instance.ChangePrevPanel();
		upgradePanel.SetMaterial(MaterialIndex, selectedItem);
		upgradePanel.UpdateInfo();
	}
}
