using UnityEngine;
using System.Collections;

/// <summary>
/// The large card of the gacha, upgrade, evolve and loading screens: the girl's picture, the
/// plane and girl names, the level and the stars. Init leaves the stars hidden; showStar shows
/// them at once and PlayStarAnimation reveals them one by one. A long press opens the card info
/// once IsLongTouch(true) has been given.
/// </summary>
public class BigPlayingCardItem : MonoBehaviour
{
	public UITexture TextureGirl;
	public UILabel LabelPlaneName;
	public UILabel LabelGirlName;
	public UILabel LabelLevel;
	public UISprite[] ElementalSprites;
	public GameObject[] stars;
	public UISprite disableSprite;

	/// <summary>
	/// Seconds between two stars of the star animation.
	/// </summary>
	public float starInterval = 0.2f;

	int key;
	int exp;
	int level;
	PlayingCardInfozData cardData;

	static readonly string levelFormat = "Lv.{0}";
	static readonly string strMax = "MAX";

	public int Key { get { return key; } }
	public int Exp { get { return exp; } }
	public PlayingCardInfozData CardData { get { return cardData; } }

	public bool isStarAnimationPlay { get; private set; }

	public void Init(int key, PlayingCardInfozData cardData, int exp = 0)
	{
		this.key = key;
		this.exp = exp;
		this.cardData = cardData;

		StopAllCoroutines();
		isStarAnimationPlay = false;
		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(false);
		}

		pressTime = -1f;

		if (cardData == null) {
			LabelPlaneName.text = string.Empty;
			LabelGirlName.text = string.Empty;
			LabelLevel.text = string.Empty;
			TextureGirl.mainTexture = null;
			return;
		}

		TextureGirl.mainTexture = ResourceManager.Instance.LoadGirlTexture(cardData.szGirlTexture);
		LabelPlaneName.text = LanguageData.CardName(cardData.nName_Idx);
		LabelGirlName.text = LanguageData.GirlName(cardData.nGirlIdx);

		// Shown as "Lv.MAX" from the max level on, like the list cards.
		level = GameData.levels.GetLevel(exp, cardData.nMaxLevel);
		if (level >= cardData.nMaxLevel) {
			LabelLevel.text = string.Format(levelFormat, strMax);
		} else {
			LabelLevel.text = string.Format(levelFormat, level);
		}

		Elemental elemental = (Elemental)cardData.nElementalType;
		if (elemental == Elemental.None) elemental = Elemental.Purple;
		char e = elemental.ToString().ToUpper()[0];
		for (int i = 0; i < ElementalSprites.Length; i++) {
			ElementalSprites[i].spriteName = string.Format("card_{0}_{1}", e, i == 0 ? 2 : i == 1 ? 1 : 3);
		}
	}

	/// <summary>
	/// Shows the card's nStar stars at once; a secret card (tag 3) shows none.
	/// </summary>
	public void showStar()
	{
		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(cardData != null && cardData.nTag != (int)eCardTag.SECRET && i < cardData.nStar);
		}
	}

	/// <summary>
	/// Reveals the stars one every starInterval seconds; isStarAnimationPlay stays true until the
	/// last one is shown. The item must be active.
	/// </summary>
	public void PlayStarAnimation()
	{
		StopAllCoroutines();
		isStarAnimationPlay = true;
		StartCoroutine(StarAnimation());
	}

	IEnumerator StarAnimation()
	{
		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(false);
		}

		int count = (cardData == null || cardData.nTag == (int)eCardTag.SECRET) ? 0 : Mathf.Min(cardData.nStar, stars.Length);
		for (int i = 0; i < count; i++) {
			yield return new WaitForSeconds(starInterval);
			stars[i].SetActive(true);
			if (stars[i].animation != null) {
				stars[i].animation.Play();
			}
		}

		isStarAnimationPlay = false;
	}

	/// <summary>
	/// A disabled card is dimmed and takes no touches.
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

	bool isLongTouch = true;
	float pressTime = -1f;

	public void IsLongTouch(bool value)
	{
		isLongTouch = value;
	}

	/// <summary>
	/// NGUI's press message: the press is timed until release.
	/// </summary>
	void OnPress(bool pressed)
	{
		pressTime = pressed ? 0f : -1f;
	}

	/// <summary>
	/// A press held longer than GlobalVariables.LongTapTime opens the card info, once per press.
	/// Secret cards (tag 3) only fill the info without changing panel.
	/// </summary>
	void Update()
	{
		if (pressTime < 0f || cardData == null || !isLongTouch)
			return;

		pressTime += Time.deltaTime;
		if (pressTime > GlobalVariables.LongTapTime) {
			pressTime = -1f;
			CardInfoPanel.UpdateInfo(key, cardData, exp, false);
			if (cardData.nTag != (int)eCardTag.SECRET) {
				MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
				MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
			}
		}
	}
}
