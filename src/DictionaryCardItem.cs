using UnityEngine;

/// <summary>
/// One card of the card dictionary and the card piece lists. It shows a card of the table rather
/// than an owned card, so it has no key or exp: the level label shows the card's max level.
/// Init shows the number, tag and weapon parts and hides the piece count, which the piece panel
/// turns on afterwards.
/// </summary>
public class DictionaryCardItem : cUIScrollListBase
{
	public UILabel LabelName;
	public UILabel LabelLevel;
	public UILabel LabelIndex;
	public UILabel tagLabel;
	public UISprite background;
	public UISprite CharSprite;
	public UISprite disableSprite;
	public UISprite[] ElementalSprites;
	public GameObject[] stars;

	public GameObject WeaponType;
	public UISprite weaponSprite;
	public UISprite subWeaponSprite;

	public UISprite spritePiece;
	public UILabel labelPiece;
	public UILabel labelComplete;

	static readonly Color basicLevelColor = Color.white;
	static readonly Color VariableColor = Color.green;

	PlayingCardInfozData cardData;

	public PlayingCardInfozData CardData
	{
		get { return cardData; }
	}

	public delegate void OnClickDel(DictionaryCardItem item);
	public OnClickDel onClickDel;

	void Awake()
	{
		if (CharSprite != null) {
			CharSprite.atlas = ResourceManager.Instance.LoadAtlas("CardIcon");
		}
	}

	/// <summary>
	/// A null card leaves the item blank. Frame names follow the list cards: "card_{E}_2" for the
	/// frame and "card_{E}_1" for the background, E the element's first letter (None draws as
	/// Purple).
	/// </summary>
	public void Init(PlayingCardInfozData cardData)
	{
		this.cardData = cardData;

		spritePiece.gameObject.SetActive(false);
		labelPiece.gameObject.SetActive(false);
		labelComplete.gameObject.SetActive(false);
		LabelIndex.gameObject.SetActive(true);
		tagLabel.gameObject.SetActive(true);

		if (cardData == null) {
			LabelName.text = string.Empty;
			LabelLevel.text = string.Empty;
			LabelIndex.text = string.Empty;
			tagLabel.text = string.Empty;
			for (int i = 0; i < stars.Length; i++) {
				stars[i].SetActive(false);
			}
			return;
		}

		LabelName.text = LanguageData.CardName(cardData.nName_Idx);
		LabelIndex.text = string.Format("No.{0}", cardData.nIdx);
		SetLevelLabel();

		Elemental elemental = (Elemental)cardData.nElementalType;
		if (elemental == Elemental.None) elemental = Elemental.Purple;
		char e = elemental.ToString().ToUpper()[0];
		for (int i = 0; i < ElementalSprites.Length; i++) {
			ElementalSprites[i].spriteName = string.Format("card_{0}_{1}", e, i == 0 ? 2 : i == 1 ? 1 : 3);
		}

		if (CharSprite != null) {
			CharSprite.spriteName = string.Format("icon_{0}", cardData.szGirlTexture);
		}

		// Secret cards (tag 3) show neither weapons nor stars.
		WeaponType.SetActive(cardData.nTag != (int)eCardTag.SECRET);
		if (weaponSprite != null) weaponSprite.spriteName = string.Format("ms_icon_weapon{0}", cardData.nType);
		if (subWeaponSprite != null) subWeaponSprite.spriteName = string.Format("ms_icon_sub_weapon{0}", cardData.nSubWeapon);

		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(cardData.nTag != (int)eCardTag.SECRET && i < cardData.nStar);
		}

		if (cardData.nTag == 1) {
			tagLabel.text = LanguageData.UIString(LanguageKey.Card_ForUpgrade_Label);
		} else if (cardData.nTag == 2) {
			tagLabel.text = LanguageData.UIString(LanguageKey.Card_ForSale_Label);
		} else if (cardData.nTag == 4 || cardData.nTag == 5) {
			tagLabel.text = LanguageData.UIString(LanguageKey.Card_ForMaterial_Label);
		} else {
			tagLabel.text = string.Empty;
		}
	}

	void SetLevelLabel()
	{
		LabelLevel.text = string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), cardData.nMaxLevel);
		LabelLevel.color = basicLevelColor;
	}

	/// <summary>
	/// The Attack sort shows the card's damage at its max level in green; any other sort shows the
	/// max level.
	/// </summary>
	public void SetSortType(PlayingCardSortType sortType)
	{
		if (cardData == null)
			return;

		if (sortType == PlayingCardSortType.Attack) {
			LabelLevel.text = GameData.playingCards.GetDamage(cardData.nIdx, cardData.nMaxLevel).ToString();
			LabelLevel.color = VariableColor;
		} else {
			SetLevelLabel();
		}
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	/// <summary>
	/// A disabled item is dimmed and takes no touches.
	/// </summary>
	public void SetEnable(bool enable)
	{
		if (disableSprite != null) {
			disableSprite.gameObject.SetActive(!enable);
		}

		if (collider != null) {
			collider.enabled = enable;
		}
	}

	public void OnClickCard()
	{
		if (onClickDel != null) {
			onClickDel(this);
		}
	}
}
