using UnityEngine;

/// <summary>
/// Short info of the card picked in a card list (select, upgrade, evolve and explore panels): the
/// card, its names, level and attack. InitDefault shows the select button (child "DefaultObj"),
/// InitUpgrade the upgrade buttons (child "UpgradeObj"). The panel that opens it sets
/// onClickSelectBtn.
/// </summary>
public class SimpleCardInfoUI : MonoBehaviour
{
	public PlayingCardItem cardItem;
	public UILabel LabelPlaneName;
	public UILabel LabelGirlName;
	public UILabel LabelLevel;
	public UILabel LabelAttack;

	public GameObject DefaultObj;
	public GameObject UpgradeObj;

	public delegate void OnClickSelectBtnDel();
	public OnClickSelectBtnDel onClickSelectBtn;

	int key = -1;

	public bool isShow { get; private set; }

	public void InitDefault(PlayingCardItem item)
	{
		Init(item);
		DefaultObj.SetActive(true);
		UpgradeObj.SetActive(false);
	}

	public void InitUpgrade(PlayingCardItem item)
	{
		Init(item);
		DefaultObj.SetActive(false);
		UpgradeObj.SetActive(true);
	}

	void Init(PlayingCardItem item)
	{
		key = item.Key;
		PlayingCardInfozData cardData = item.CardData;

		cardItem.Init(item.Key, cardData, item.Exp, item.Locking);
		cardItem.IsLongTouch(false);

		if (cardData == null) {
			LabelPlaneName.text = string.Empty;
			LabelGirlName.text = string.Empty;
			LabelLevel.text = string.Empty;
			LabelAttack.text = string.Empty;
			return;
		}

		LabelPlaneName.text = LanguageData.CardName(cardData.nName_Idx);
		LabelGirlName.text = LanguageData.GirlName(cardData.nGirlIdx);
		// The item's level is already capped at the card's max level.
		LabelLevel.text = string.Format("{0} / {1}", item.Level, cardData.nMaxLevel);
		LabelAttack.text = item.Damage.ToString();
	}

	public void SetActive(bool active)
	{
		isShow = active;
		gameObject.SetActive(active);
	}

	public void OnClickBackBtn()
	{
		SetActive(false);
	}

	/// <summary>
	/// Runs the opening panel's select handler; without one the button only closes the info.
	/// </summary>
	public void OnClickSelectBtn()
	{
		OnClickSelectBtnDel del = onClickSelectBtn;
		SetActive(false);
		if (del != null) {
			del();
		}
	}

	/// <summary>
	/// Opens the upgrade panel with this card as its base.
	/// </summary>
	public void OnClickBasicUpgradeBtn()
	{
		SetActive(false);
		CardUpgradePanel.SetKey(key);
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_UPGRADE);
	}

	/// <summary>
	/// Opens the special (skill and wingman) upgrade panel with this card as its base.
	/// </summary>
	public void OnClickSpecialUpgradeBtn()
	{
		SetActive(false);
		SpecialUpgradePanel.SetKey(key);
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_UPGRADE);
	}
}
