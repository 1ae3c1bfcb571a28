/*
 * Shows one gift entry from detail present data: the name and icon come from the referenced
 * present, and the price is shown in cash or ghem. A click hands the stored data to
 * GirlScriptPanel.
 */
using UnityEngine;

public class GirlEventGiftItem : MonoBehaviour {

	public UILabel GiftNameLabel;
	public UISprite GiftIconSprite;
	public UILabel PriceLabel;

	public GameObject GhemObj;
	public GameObject CashObj;

	private FavGirlDetailPresentInfozData detailData;

	/// <summary>
	/// Pads the index to two digits, so present 7 uses GirlGift_07.
	/// </summary>
	private static string GiftIconSpriteNameFormat = "GirlGift_{0:00}";

	public void Init(FavGirlDetailPresentInfozData detailData) {
		this.detailData = detailData;

		int presentIdx = detailData.nPresentIdx;
		FavGirlPresentInfozData presentData = GameData.GirlPresents.GetPresent(presentIdx);
		
		GiftNameLabel.text = LanguageData.GirlPresentString(presentData.nPresentStringIdx);
		GiftIconSprite.spriteName = string.Format(GiftIconSpriteNameFormat, presentIdx);

		// A positive cash price takes precedence; otherwise the ghem price is shown, even when it
		// is zero.
		if (detailData.nSalesCash > 0) {
			GhemObj.SetActive(false);
			CashObj.SetActive(true);
			PriceLabel.text = detailData.nSalesCash.ToString();
		} else {
			GhemObj.SetActive(true);
			CashObj.SetActive(false);
			PriceLabel.text = detailData.nSalesGhem.ToString();
		}
	}

	public void OnClicked() {
		GirlScriptPanel.Instance.ItemClicked(detailData);
	}
}
