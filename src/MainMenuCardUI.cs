/*
 * Fills one main-menu card tile from a PlayingCardInfozData and an experience value, or blanks the
 * tile when the card is null. On click it opens the card info panel, using the key, card and exp
 * kept from the last SetInfo.
 */
using UnityEngine;

public class MainMenuCardUI : MonoBehaviour {

	public UISprite FrameSprite;
	public UISprite BGSprite;
	public UITexture GirlTexture;
	public UISprite TypeSprite;
	public UILabel TypeLabel;
	public UISprite[] StarSprites;
	public UILabel LevelLabel;

	private PlayingCardInfozData cardData;
	private int exp;
	private int key;

	private static readonly string levelFormat = "Lv.{0}";
	private static readonly string levelMax    = "Lv.MAX";

	private static readonly string FrameSpriteName = "main2_charbg{0}";
	private static readonly string BGSpriteName    = "main2_charbg{0}_2";

	public void SetInfo(int key, PlayingCardInfozData cardData, int exp) {
		this.cardData = cardData;
		this.exp = exp;
		this.key = key;

		if (cardData == null) {
			FrameSprite.spriteName = string.Empty;
			BGSprite.spriteName = string.Empty;
			GirlTexture.mainTexture = null;
			TypeSprite.spriteName = string.Empty;
			LevelLabel.text = string.Empty;
			SetStar(0);
		} else {
			SetElemental((Elemental) cardData.nElementalType);
			SetGirl(cardData.nIdx);
			SetType((PlaneType) cardData.nType);
			// The level comes from experience, capped by the card's maximum level. SetLevel
			// compares against the same cap.
			int level = GameData.levels.GetLevel(exp, cardData.nMaxLevel);

			SetLevel(level);
			SetStar(cardData.nStar);
		}
	}

	private void SetElemental(Elemental elemental) {
		int idx = 0;
		// Element to frame number: Red 1 through Purple 5, None also 5, any other value 0. For
		// example, Blue gives main2_charbg3 and main2_charbg3_2.
		if (elemental == Elemental.Red) {
			idx = 1;
		} else if (elemental == Elemental.Yellow) {
			idx = 2;
		} else if (elemental == Elemental.Blue) {
			idx = 3;
		} else if (elemental == Elemental.Green) {
			idx = 4;
		} else if (elemental == Elemental.Purple) {
			idx = 5;
		} else if (elemental == Elemental.None) {
			idx = 5;
		}

		FrameSprite.spriteName = string.Format(FrameSpriteName, idx);
		BGSprite.spriteName = string.Format(BGSpriteName, idx);
	}

	private void SetGirl(int idx) {
		GirlTexture.mainTexture = ResourceManager.Instance.LoadGirlTexture(idx);
	}

	private void SetType(PlaneType type) {
		// Plane types fall into three icon groups. A type outside them gets no icon but still gets
		// its TypeChar label.
		if (type == PlaneType.AC || type == PlaneType.SC) {
			TypeSprite.spriteName = string.Format("control");
		} else if (type == PlaneType.DB || type == PlaneType.MB) {
			TypeSprite.spriteName = string.Format("bomber");
		} else if (type == PlaneType.NF || type == PlaneType.PF || type == PlaneType.None) {
			TypeSprite.spriteName = string.Format("fighter");
		} else {
			TypeSprite.spriteName = string.Empty;
		}

		TypeLabel.text = PlayingCardGameData.TypeChar(type);
	}

	private void SetStar(int star) {
		for (int i = 0; i < StarSprites.Length; i++) {
			// Shows the first star sprites and hides the rest. Zero or less hides all of them, and
			// a count above StarSprites.Length shows all.
			if (i < star) {
				StarSprites[i].gameObject.SetActive(true);
			} else {
				StarSprites[i].gameObject.SetActive(false);
			}
		}
	}

	private void SetLevel(int level) {
		// Below the cap the label reads e.g. "Lv.7" in white. At or above the cap it reads
		// "Lv.MAX" in yellow.
		if (level < cardData.nMaxLevel) {
			LevelLabel.text = string.Format(levelFormat, level);
			LevelLabel.color = Color.white;
		} else {
			LevelLabel.text = levelMax;
			LevelLabel.color = Color.yellow;
		}
	}

	public void OnClicked() {
		// Empty tiles ignore clicks. Otherwise the card info panel is filled first, then the menu
		// switches to it.
		if (cardData != null) {
			CardInfoPanel.UpdateInfo(key, cardData, exp, false);
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
		}
	}
}
