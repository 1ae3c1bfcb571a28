/*
 * Runs the card upgrade screen: the base card is chosen through the static SetKey, material slots
 * are filled, and UpdateInfo previews the new level, attack, lucky value, experience and cost from
 * the filled slots. The start button checks level, materials and money, then sends the upgrade
 * request. On success it plays two animation steps, shows the result popup and empties the slots.
 * The base key and the list of selected materials are static, so they outlive a panel instance.
 * Start uses that list to refill the slots when the panel is built again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardUpgradePanel : BasePanel
{
	private static readonly string defaultBtnSpriteName = "mshangar_bt5";
	private static readonly string helperBtnSpriteName = "mshangar_bt4";
	private static readonly string animCardUpgradeStep01Name = "CardUpgrade_Step_01";
	private static readonly string animCardUpgradeStep02Name = "CardUpgrade_Step_02";
	
	#region Interface properties
	
	// UI - Common.
	public CardUpgradeResultPopup upgradePopup;

	// UI - Base.
	public PlayingCardItem cardItem;
	public UILabel BaseTitle;
	
	public UILabel LabelLevel;
	public UILabel LabelAttack;
	public UILabel LabelLucky;
	public UILabel LabelMaxLevel;
	
	public UILabel LabelExpNow;
	public UILabel LabelExpNeed;
	
	public UILabel LabelExpGet;

	// UI - Upgrade.
	public UILabel LabelLevelNow, LabelLevelNew;
	public UILabel LabelAttackNow, LabelAttackNew;
	public UILabel LabelLuckyNow, LabelLuckyNew;

	public UILabel LabelExpNowValue;
	public UILabel LabelExpNeedValue;
	public UILabel LabelExpGetValue;
	public UILabel LabelExpPercent;

	// UI - Material.
	public UILabel MaterialTitle;

	public UILabel LabelMoneyNeed;
	public UILabel LabelMoneyNeedValue;

	public UISprite SliderExpNow;
	public UISprite SliderExpNew;

	public UISprite BuffIcon;
	public UILabel BuffLabel;
	
	public UILabel SelectMaterialBtnLabel;
	public UILabel ResetMaterialBtnLabel;
	public UILabel StartUpgradeBtnLabel;

	public UIButton selectMaterialBtn;
	
	public UIButton startUpgradeBtn;
	public GameObject UpgradeStartBtnObj;
	
	public PlayingCardItem[] MaterialCards;

	public UISprite[] CardUpgradeBGz;
	
	#endregion

	#region Interface methods

	public static CardUpgradePanel Instance
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Snapshot of the filled material slots, rebuilt by every UpdateInfo call, so Start can refill
	/// slots after the panel is recreated.
	/// </summary>
	static List<PlayingCardItem> currentMaterialCards = new List<PlayingCardItem>();

	/// <summary>
	/// Stays -1 until SetKey runs; UpdateInfo returns early while no user card matches the key.
	/// </summary>
	static int baseKey = -1;
	public static int BaseKey
	{
		get { return baseKey; }
	}

	protected override void Awake()
	{
		base.Awake();

		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public static void ResetMaterialCards() {
		currentMaterialCards.Clear();
	}
	
	protected override void Start()
	{	
		BaseTitle.text = LanguageData.UIString(LanguageKey.Upgrade_Base_Title);
		LabelLevel.text = LanguageData.UIString(LanguageKey.Status_Level);
		LabelAttack.text = LanguageData.UIString(LanguageKey.Status_Attack);
		LabelLucky.text = LanguageData.UIString(LanguageKey.Status_Lucky);
		
		LabelExpNow.text = LanguageData.UIString(LanguageKey.Upgrade_ExpNow_Label);
		LabelExpGet.text = LanguageData.UIString(LanguageKey.Upgrade_ExpGain_Label);
		LabelExpNeed.text = LanguageData.UIString(LanguageKey.Upgrade_ExpRemain_Label);

		MaterialTitle.text = LanguageData.UIString(LanguageKey.Upgrade_MaterialSelect_Label);
		SelectMaterialBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_SelectAll_Btn);
		ResetMaterialBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ResetMaterial_Btn);
		StartUpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Start_Btn);

		// A stored selection is restored slot by slot in list order, so slot 0 receives the first
		// remembered material; otherwise every slot is emptied.
		if (currentMaterialCards.Count > 0)
		{
			for (int i = 0; i < currentMaterialCards.Count; i++)
			{
				MaterialCards[i].Init(currentMaterialCards[i].Key, currentMaterialCards[i].CardData, currentMaterialCards[i].Exp, false);
				MaterialCards[i].onClickDel = delegate(PlayingCardItem item) { OnClickMaterialCard(i); };
			}
			
			UpdateInfo();
			CheckHelperBtn();
		}
		else
		{
			ResetMaterials();
		}

		BuffIcon.gameObject.SetActive(false);
		BuffLabel.gameObject.SetActive(false);

		// Shows the buff for an item of type 32 or 33; if several match, the last one in the list
		// decides the icon and label. fValue is a multiplier, e.g. 1.25 is shown as "+25%".
		for (int i = 0; i < UserData.Instance.UseItemList.Count; i++)
		{
			if (UserData.Instance.UseItemList[i] == null)
				continue;
			
			int itemType = GameData.items.GetType(UserData.Instance.UseItemList[i].Idx);
			if (itemType == 32 || itemType == 33)
			{
				ItemInfozData itemData = GameData.items.GetItem(UserData.Instance.UseItemList[i].Idx);
				BuffIcon.spriteName = GlobalVariables.GetItemIconSpriteName(itemData.nIdx);
				BuffLabel.text = "+" + ((int)(100 * (itemData.fValue - 1))).ToString() + "%";

				BuffIcon.gameObject.SetActive(true);
				BuffLabel.gameObject.SetActive(true);
			}
		}
	}
	
	#endregion

	public static void SetKey(int key)
	{
		baseKey = key;
	}

	#region UI event handler
	
	void OnClickMaterialCard(int i) {
		// Every material slot opens the same selection panel, whatever index is passed.
		MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_UPGRADE_SELECT_MATERIAL_ALL);
	}
	
	void OnClickMaterial() {
		OnClickMaterialCard(0);
	}
	
	public override void ShowPanel()
	{
		base.ShowPanel();
		
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		
		CheckHelperBtn();
	}
	
	/// <summary>
	/// The tutorial check runs after the panel is shown, so the tutorial can point at slots or the
	/// start button.
	/// </summary>
	public override IEnumerator ShowPanelPostProcess() {

		CheckTutorial();
		
		yield return null;
	}

	public override void HidePanel()
	{
		base.HidePanel();
		
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}
	#endregion

	/// <summary>
	/// Reads the base card and previews the result of the filled slots. Every filled slot also goes
	/// into the static material list, so this must run after slots change to keep totals and that
	/// list current.
	/// </summary>
	public void UpdateInfo()
	{
		UserCardData userData = UserData.Instance.GetCard(BaseKey);
		if (userData == null)
		{
			return;
		}
		
		int idx = userData.cardInfoIdx;
		PlayingCardInfozData playingData = GameData.playingCards.GetPlayingCard(idx);

		if (playingData == null)
		{
			return;
		}
		
		int exp = userData.exp;
		
		cardItem.Init(BaseKey, playingData, exp, false);
		
		int maxLevel = playingData.nMaxLevel;
		// Level is capped at the card's max level even if the experience table would give a higher
		// one.
		int level = Mathf.Min(GameData.levels.GetLevel(exp), maxLevel);
		
		int damage = GameData.playingCards.GetDamage(idx, level);
		int lucky = userData.lucky;
		
		// expValue is the fraction of the current level already earned, e.g. level starts at 100,
		// next at 300, exp 150 gives 0.25 and expNeed 150; at max level the bar is full and
		// nothing is needed.
		int expNeed = (level >= maxLevel) ? 0 : (GameData.levels.GetExp(level + 1) - exp);
		
		float expValue = level >= maxLevel ?
			1.0f : (float)(exp - GameData.levels.GetExp(level)) / (float)(GameData.levels.GetExp(level + 1) - GameData.levels.GetExp(level));
		
		LabelLevelNow.text = level.ToString();
		LabelAttackNow.text = damage.ToString();
		LabelLuckyNow.text = lucky.ToString();
		
		LabelMaxLevel.text = string.Format(LanguageData.UIString(LanguageKey.Upgrade_MaxLevel_Format), maxLevel);
		LabelExpNowValue.text = exp.ToString();
		LabelExpNeedValue.text = expNeed.ToString();	
		
		SetExpNowSlider(expValue);
		
		int increaseExp = 0;
		int money = 0;
		int selectedMaterialCount = 0;
		int increaseLucky = userData.lucky;
		currentMaterialCards.Clear();
		
		for (int i = 0; i < MaterialCards.Length; i++)
		{
			if (MaterialCards[i].CardData != null)
			{
				// A material gives the table exp gain plus a bonus of 10% of the exp for its own
				// level. If its star rank is below the base card's, the bonus is divided by the
				// star difference, e.g. 1000 exp, base 5 stars, material 3 stars gives 1000*0.1/2
				// = 50.
				increaseExp += GameData.playingCards.GetExpIncrease(idx, MaterialCards[i].CardData.nIdx, MaterialCards[i].Exp);
				if (MaterialCards[i].CardData.nStar >= playingData.nStar)
				{
					increaseExp += (int)(GameData.levels.GetExp(MaterialCards[i].Level) * 0.1f);
				}
				else
				{
					increaseExp += (int)(GameData.levels.GetExp(MaterialCards[i].Level) * 0.1f / (playingData.nStar - MaterialCards[i].CardData.nStar));
				}
				// Cost per material depends only on the base card's star rank and level, so every
				// filled slot adds the same amount.
				money += GameData.UpgradeMaterialCosts.GetCost(playingData.nStar, GameData.levels.GetLevel(userData.exp));
				// Luck only adds up from materials that are the same card as the base.
				if (playingData.nIdx == MaterialCards[i].CardData.nIdx)
				{
					increaseLucky += UserData.Instance.GetCard(MaterialCards[i].Key).lucky;
				}
				++selectedMaterialCount;
				currentMaterialCards.Add(MaterialCards[i]);
			}
		}
		
		// VIP discount in percent, in integer arithmetic, e.g. 1000 with 15 gives 850.
		money = money - (money * GameData.VIPLevels.GetUpgradeGhem(UserData.Instance.VIPLevel) / 100);
		
		int newLevel = GameData.levels.GetLevel(exp + increaseExp, maxLevel);
		int newDamage = GameData.playingCards.GetDamage(idx, newLevel);
		// Gained exp is shown as a share of the current level only and clamped, so gaining several
		// levels still shows a full bar.
		float newExpValue = level >= maxLevel ? 1.0f : Mathf.Clamp01(expValue + (float)increaseExp / (GameData.levels.GetExp(level + 1) - GameData.levels.GetExp(level)));

		LabelLevelNew.text = newLevel.ToString();
		LabelAttackNew.text = newDamage.ToString();
		LabelLuckyNew.text = increaseLucky.ToString();
		LabelExpGetValue.text = increaseExp.ToString();
		
		// 돈 부족하면 색깔을 빨간색으로 표시해 준다.
		if (UserData.Instance.Money < money)
		{
			LabelMoneyNeedValue.text = "[ff0000]" + money.ToString()+ "[-]";
		}
		else
		{
			LabelMoneyNeedValue.text = money.ToString();
		}
		
		LabelExpPercent.text = string.Format("{0:0.00} %", newExpValue * 100);
		
		SetExpNewSlider(newExpValue);
	}
	
	/// <summary>
	/// Empty slots carry key -1 after ResetMaterials, so a key of -1 matches any empty slot.
	/// </summary>
	public bool IsCardInMaterial(int key) {
		for (int i = 0; i < MaterialCards.Length; i++)
		{
			if (MaterialCards[i].Key == key)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Empties every slot and then refreshes the preview and button highlights, which also clears
	/// the static material list.
	/// </summary>
	public void ResetMaterials()
	{
		for (int i = 0; i < MaterialCards.Length; i++)
		{
			MaterialCards[i].Init(-1, null, 0, false);
			MaterialCards[i].onClickDel = delegate(PlayingCardItem item) { OnClickMaterialCard(i); };
		}
		
		UpdateInfo();
		CheckHelperBtn();
	}
		
	/// <summary>
	/// Only fills the slot; labels, cost and the static list change when UpdateInfo runs.
	/// </summary>
	public void SetMaterial(int i, PlayingCardItem item)
	{
		MaterialCards[i].Init(item.Key, item.CardData, item.Exp, false);
	}
	
	/// <summary>
	/// Pixel widths of the exp bars: a value of 0.5 gives (390-8)*0.5+8 = 199.
	/// </summary>
	static readonly int expSliderMin = 8;
	static readonly int expSliderMax = 390;
	
	void SetExpNowSlider(float value)
	{
		value = Mathf.Clamp01(value);
		// Very small fractions are treated as zero and the bar is hidden rather than drawn at its
		// minimum width.
		if (value < 0.0003f)
			value = 0f;
		
		if (value <= 0)
		{
			SliderExpNow.gameObject.SetActive(false);
		}
		else
		{
			SliderExpNow.gameObject.SetActive(true);
			SliderExpNow.width = (int)((expSliderMax - expSliderMin) * value + expSliderMin);
		}
	}
	
	void SetExpNewSlider(float value)
	{
		value = Mathf.Clamp01(value);
		if (value < 0.0003f)
			value = 0f;
		
		if (value <= 0)
		{
			SliderExpNew.gameObject.SetActive(false);
		}
		else
		{
			SliderExpNew.gameObject.SetActive(true);
			SliderExpNew.width = (int)((expSliderMax - expSliderMin) * value + expSliderMin);
		}
	}
	
	#region UI event handler
	
	public void OnClickedResetMaterialsBtn()
	{
		ResetMaterials();
	}
	
	public void OnClickedSelectAllBtn()
	{
		MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_UPGRADE_SELECT_MATERIAL_ALL);
	}

	/// <summary>
	/// Checks run in order (max level, at least one material, enough money), and each failure shows
	/// its own popup and stops. The money popup's close action opens the trigger popup for cash.
	/// </summary>
	public void OnClickedStartUpgradeBtn()
	{
		UserCardData userData = UserData.Instance.GetCard(BaseKey);
		if (userData == null)
		{
			DebugEx.LogError("CardUpgradePanel.OnClickedStartUpgradeBtn : null UserCardData Error. Key : " + BaseKey);
			return;
		}
		
		int idx = userData.cardInfoIdx;
		PlayingCardInfozData playingData = GameData.playingCards.GetPlayingCard(idx);
		if (playingData == null)
		{
			DebugEx.LogError("CardUpgradePanel.OnClickedStartUpgradeBtn : null cardData Error. Index : " + idx);
			return;
		}
		
		// check MaxLevel
		int level = GameData.levels.GetLevel(userData.exp, playingData.nMaxLevel);
		if (level >= playingData.nMaxLevel)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle), LanguageData.UIString(LanguageKey.Upgrade_Error_MaxLevelDesc), null);
			return;
		}
		
		// check Material
		int selectedMaterialCount = 0;
		int money = 0;
		for (int i = 0; i < MaterialCards.Length; i++)
		{
			if (MaterialCards[i].CardData != null)
			{
				++selectedMaterialCount;
				money += GameData.UpgradeMaterialCosts.GetCost(playingData.nStar, GameData.levels.GetLevel(userData.exp));
			}
		}
		// Recomputes the cost the same way as UpdateInfo, so the check matches what the panel
		// showed.
		money = money * (100 - GameData.VIPLevels.GetUpgradeGhem(UserData.Instance.VIPLevel)) / 100;
		
		if (selectedMaterialCount == 0)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle), LanguageData.UIString(LanguageKey.Upgrade_Error_MaterialDesc), null);
			return;
		}
		
		// check Money
		if (money > UserData.Instance.Money)
		{
			CommonPopup.Instance.SetPopup(
				LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle),
				LanguageData.UIString(LanguageKey.Upgrade_Error_MoneyDesc),
				null,
				delegate() { TriggerPopupManager.CheckPopupAndShow(TriggerType.AllCashDeduction, null); });
			return;
		}

		int lucky = 0;
		
		List<int> materialkeys = new List<int>();
		// Expects MaterialCards and CardUpgradeBGz to hold at least five entries each. A slot's
		// background is lit and its key sent only when the slot holds a card, i.e. its key is 0 or
		// above.
		for (int i = 0; i < 5; i++)
		{
			CardUpgradeBGz[i].enabled = false;
		}

		for (int i = 0; i < 5; i++)
		{
			if (MaterialCards[i].Key >= 0)
			{
				CardUpgradeBGz[i].enabled = true;
				materialkeys.Add(MaterialCards[i].Key);
			}
			
			if (MaterialCards[i].CardData == null)
			{
				continue;
			}
			
			// Lucky is summed here, before the request, because ResetMaterials clears the slots
			// once the animation finishes.
			if (userData.cardInfoIdx == MaterialCards[i].CardData.nIdx)
			{
				lucky += UserData.Instance.GetCard(MaterialCards[i].Key).lucky;
			}
		}

		// The request is skipped without a message while the menu manager is locked, though the
		// backgrounds above are already updated.
		if (MainMenuPanelManager.Instance.IsLock)
			return;

		LoadingSpinner.Instance.Show();
		
		// The spinner is hidden on any reply. Only a reply of type MSGSM_Player_Upgrade with a
		// success header starts the animation, with the server's probability value.
		NetworkManager.CardUpgrade(BaseKey, materialkeys, delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();
			
			MSGSM_Player_Upgrade msgPlayerUpgrade = p as MSGSM_Player_Upgrade;
			if (msgPlayerUpgrade != null && msgPlayerUpgrade.MSGHeader.bResult)
			{
				StartCoroutine(ShowUpgradeAnim(msgPlayerUpgrade.m_Data.fProb, lucky));
			}
			else
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle), LanguageData.UIString(LanguageKey.Upgrade_NetworkError_Desc), null);
			}
		});
	}
	
	/// <summary>
	/// Waits for each animation clip to finish; slots are emptied between the two steps.
	/// </summary>
	IEnumerator ShowUpgradeAnim(float success, int lucky)
	{
		animation.Play(animCardUpgradeStep01Name);
		
		while (animation.isPlaying)
		{
			yield return null;
		}
		
		for (int i = 0; i < MaterialCards.Length; i++)
		{
			MaterialCards[i].Init(-1, null, 0, false);
		}
		
		animation.Play(animCardUpgradeStep02Name);
		
		while (animation.isPlaying)
		{
			yield return null;
		}
		
		// cardItem.Exp still holds the exp from the last UpdateInfo, and it goes to the popup next
		// to the exp now stored in UserData. ResetMaterials has to come after, because it
		// reinitialises cardItem.
		upgradePopup.ShowPopUp(cardItem, MaterialCards, cardItem.Exp, UserData.Instance.GetCard(BaseKey).exp, success, lucky);
		ResetMaterials();
	}
	
	#endregion

	void CheckTutorial()
	{
		// At tutorial step 3 the hint points at the first slot while it is empty. Once it is
		// filled, the hint points at the start button; that click starts the upgrade and moves the
		// tutorial to its next step.
		if (TutorialUI.TutorialStep == 3)
		{
			if (MaterialCards[0].CardData == null)
			{
				TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
			                                   LanguageData.TutorialString(LanguageKey.Tutor_12_2),
			                                   MaterialCards[0].gameObject, new Vector3(0, 130, 0),
			                                   delegate() { OnClickMaterialCard(0); }));
			}
			else
			{
				TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true,
				                                   LanguageData.TutorialString(LanguageKey.Tutor_12_4), UpgradeStartBtnObj,
			                                   new Vector3(0, 100, 0),
			                                   delegate() { OnClickedStartUpgradeBtn(); TutorialUI.TutorialStep = GameData.tutorialInfoz.NextTutorial(3); }));
			}
		}
	}
	
	/// <summary>
	/// Puts the helper sprite on the button for the next expected action: select materials while
	/// every slot is empty, start the upgrade once any slot is filled.
	/// </summary>
	void CheckHelperBtn()
	{
		bool isMateriaalSelect = false;
		for (int i = 0; i < MaterialCards.Length; i++)
		{
			if (MaterialCards[i].CardData == null)
				continue;
			
			isMateriaalSelect = true;
		}
		
		if (isMateriaalSelect)
		{
			selectMaterialBtn.normalSprite = defaultBtnSpriteName;
			selectMaterialBtn.hoverSprite = defaultBtnSpriteName;
			selectMaterialBtn.pressedSprite = defaultBtnSpriteName;
			
			startUpgradeBtn.normalSprite = helperBtnSpriteName;
			startUpgradeBtn.hoverSprite = helperBtnSpriteName;
			startUpgradeBtn.pressedSprite = helperBtnSpriteName;
		}
		else
		{
			selectMaterialBtn.normalSprite = helperBtnSpriteName;
			selectMaterialBtn.hoverSprite = helperBtnSpriteName;
			selectMaterialBtn.pressedSprite = helperBtnSpriteName;
			
			startUpgradeBtn.normalSprite = defaultBtnSpriteName;
			startUpgradeBtn.hoverSprite = defaultBtnSpriteName;
			startUpgradeBtn.pressedSprite = defaultBtnSpriteName;
		}
	}
}
