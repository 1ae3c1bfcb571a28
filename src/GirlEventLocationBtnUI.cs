/*
 * Shows one date location button with its icon, name and ghem price, plus hearts for the date
 * value the selected girl has reached there. Selection is managed by the owning list, and a click
 * reports the location index and the button through onClickItem.
 */
using UnityEngine;

public class GirlEventLocationBtnUI : MonoBehaviour {

	public delegate void OnClickItemDel(int locationKey, GirlEventLocationBtnUI btn);

	private FavGirlEventLocationInfozData locationData = null;

	public OnClickItemDel onClickItem = null;

	public Transform tmObject;
	public UIDragScrollView dragScrollView;

	public UISprite backgroundSprite;
	public UISprite locationSprite;
	public UISprite[] favorSpriteList;

	public UILabel locationLabel;
	public UILabel needGhemLabel;

	public UISpriteAnimation selectSpriteAnim;

	public string[] backgroundSpriteName;

	public bool isSelected {
		get; private set;
	}

	private readonly string locationKeyFormat = "nIdx{0}";

	private readonly string locationSpriteForamt = "MSicon_love_{0}";
	private readonly string favorOnSpriteName = "ms_love_bt5on";
	private readonly string favorOffSpriteName = "ms_love_bt5off";

	private readonly string locationStringKeyFormat = "FavGirl_Location_{0}";

	/// <summary>
	/// Returns 0 until Init has stored location data.
	/// </summary>
	public int GetLocationKey() {

		if (locationData == null) {
			return 0;
		}
		return locationData.nIdx;
	}

	/// <summary>
	/// selectedKey is a girl data key, not a location key.
	/// </summary>
	public void Init(int selectedKey, FavGirlEventLocationInfozData  data) {
		selectSpriteAnim.gameObject.SetActive(false);

		locationSprite.spriteName = string.Format(locationSpriteForamt, data.nIdx);
		backgroundSprite.spriteName = backgroundSpriteName[0];
		string locationKey = string.Format(locationStringKeyFormat, data.nLocationStringIdx);
		locationLabel.text = LanguageData.FavGirlLocationString(locationKey);
		needGhemLabel.text = data.nGhemPrice.ToString();

		int favor = 0;
		FavGirlListInfozData selectedGirl = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
		// Leaving here skips storing the data and the unselected background, so GetLocationKey
		// keeps its earlier value.
		if(selectedGirl == null &&selectedGirl == null) {
			DebugEx.LogError("Null FavGirlListInfozData");
			return;
		}

		if (UserData.Instance.Girls.ContainsKey(selectedGirl.nGirlIdx)) {
			string locationKeyString = string.Format(locationKeyFormat, data.nIdx);
			if (UserData.Instance.Girls[selectedGirl.nGirlIdx].GirlDate.ContainsKey(locationKeyString)) {
				// Integer division by 20 turns a stored value of 65 into three lit hearts.
				favor = UserData.Instance.Girls[selectedGirl.nGirlIdx].GirlDate[locationKeyString].nValue / 20;
			}
		}

		int favorSpriteListMax = Mathf.Min(favor, favorSpriteList.Length);
		for (int i = 0; i < favorSpriteListMax; i++) {
			// Every heart is set to 42 by 42, whether it is lit or not.
			favorSpriteList[i].width = 42;
			favorSpriteList[i].height = 42;
			favorSpriteList[i].spriteName = favorOnSpriteName;
		}

		for (int i = favorSpriteListMax; i < favorSpriteList.Length; i++) {
			favorSpriteList[i].width = 42;
			favorSpriteList[i].height = 42;
			favorSpriteList[i].spriteName = favorOffSpriteName;
		}

		locationData = data;
		Selected(false);
	}

	/// <summary>
	/// Index 0 of backgroundSpriteName is the normal background and index 1 the selected one, so at
	/// least two names are needed.
	/// </summary>
	public void Selected(bool selected) {
		int num = selected ? 1 : 0;
		isSelected = selected;

		if (isSelected) {
			selectSpriteAnim.gameObject.SetActive(true);
			// The highlight animation restarts each time the button is selected.
			selectSpriteAnim.ResetToBeginning();
		} else {
			selectSpriteAnim.gameObject.SetActive(false);
		}
		
		backgroundSprite.spriteName = backgroundSpriteName[num];
	}

	public void SetActive(bool active) {
		tmObject.gameObject.SetActive(active);
	}


	public void OnClickBtn() {
		// onClickItem has to be set before a click arrives; the list assigns it during its Init.
		onClickItem(GetLocationKey(), this);
	}
}
