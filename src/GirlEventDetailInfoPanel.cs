/*
 * Shows the detail page for the favor girl chosen through the static key set by SetKey: a portrait
 * matching her favor grade, profile labels, grade icons, a favor bar and an overall satisfaction
 * percentage, plus a paged list of per-location satisfaction rows. ShowPanel runs Init, which
 * reads game data for that key and the player's record for that girl, then fills the first page
 * through SetFavorLocationPage. The prev and next buttons move pageNum, refill the rows and light
 * the indicator for the current page.
 */
using UnityEngine;

public class GirlEventDetailInfoPanel : BasePanel {

	/// <summary>
	/// Static so SetKey can set it before the panel shows; Init and SetFavorLocationPage both look
	/// the girl up with it, so SetKey has to run before ShowPanel.
	/// </summary>
	private static int selectedKey = 0;

	public static GirlEventDetailInfoPanel Instance {
		get;
		private set;
	}

	public Transform locationListObj;
	public UITexture girlTexture;

	public UIProgressBar favorBar;

	public UILabel favorabilityLabel;
	public UILabel favorabilityValueLabel;

	public UILabel satisfactionLabel;
	public UILabel satisfactionValueLabel;

	public UILabel profileNameLabel;
	public UILabel profileAgeLabel;
	public UILabel profileJobLabel;
	public UILabel profileCharacter;

	public UISprite[] favorGradeList;
	public GirlEventSatisfactionUI[] satisfactionListUI;
	public GameObject[] CurrentPositionObj_Disable = new GameObject[5];
	public GameObject[] CurrentPositionObj_Able = new GameObject[5];
	public GameObject CurrentPositionObjs;
	/// <summary>
	/// Location indices are read from 1 up to one less than this, so 12 locations take part.
	/// </summary>
	private int locationMaxCount = 13;

	private int pageNum;
	private int totalIndex;

	private readonly string favorGradeOnName = "ms_love_bt4on";
	private readonly string favorGradeOffName = "ms_love_bt4off";

	private readonly string locationKeyFormat = "nIdx{0}";

	private readonly string favorabilityFormat = "{0:0.0}%";


	private readonly string satisfactionFormat = "{0:0}%";

	private readonly string jobKeyFormat = "FavGirl_Job_{0}";

	private readonly string characterKeyFormat = "FavGirl_Character_{0}";

	private readonly string locationStringKeyFormat = "FavGirl_Location_{0}";



	protected override void Awake() {
		Instance = this;
	}

	protected override void Start() {
		favorabilityLabel.text = LanguageData.UIString(LanguageKey.FavorGirlEvent_Favorability);
		satisfactionLabel.text = LanguageData.UIString(LanguageKey.FavorGirlEvent_Satisfaction);


		pageNum = 0;
		// With 13 this gives 13 / 8 + 1 = 2 page indicators.
		totalIndex = (locationMaxCount / 8) +1;
		CurrentPositionObj_Disable[0].SetActive(true);
		CurrentPositionObj_Able[0].SetActive(true);

	}

	public override void ShowPanel() {
		base.ShowPanel();
		Init();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.FavorGirlEvent_Detail_Title), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		// CurrentPositionObj_Disable needs at least totalIndex entries.
		for (int i = 0; i < totalIndex; i++) {
			CurrentPositionObj_Disable[i].SetActive(true);
		}

		// Moves the indicator group so fewer dots stay centred; with totalIndex 2 the x offset is
		// 10 * (4 - 1) = 30.
		if (6 > totalIndex) {
			CurrentPositionObjs.transform.localPosition = new Vector3(10 * (4 - (totalIndex - 1)), 0, 0);
		}

	}

	public override void HidePanel() {
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	public static void SetKey(int idx) {
		selectedKey = idx;
	}

	/// <summary>
	/// Returns early without touching any label if the key has no girl data, so the previous girl's
	/// values stay on screen.
	/// </summary>
	void Init() {
		pageNum = 0;
		FavGirlListInfozData favGirlListInfoz = GameData.GirlListInfoz.GetFavGirlData(selectedKey);

		if (favGirlListInfoz == null) {
			return;
		}

		// Grade 1 is used for the portrait when the player has no record for this girl.
		int grade = 1;
		if (UserData.Instance.Girls.ContainsKey(favGirlListInfoz.nGirlIdx)) {
			grade = GameData.girlFavorabilties.GetGrade(UserData.Instance.Girls[favGirlListInfoz.nGirlIdx].nFavor);
		}

		girlTexture.mainTexture = ResourceManager.Instance.LoadFavGirlTexture(favGirlListInfoz.nGirlIdx, grade);
		profileNameLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Name_Format), LanguageData.GirlName(favGirlListInfoz.nGirlIdx));
		profileAgeLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Age_Format), favGirlListInfoz.nAge);


		string jobKey = string.Format(jobKeyFormat, favGirlListInfoz.nJobStringIdx);
		string characterKey = string.Format(characterKeyFormat, favGirlListInfoz.nCharacterStringIdx);
		profileJobLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Job_Format), LanguageData.FavGirlJobString(jobKey));
		profileCharacter.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Character_Format), LanguageData.FavGirlCharacterString(characterKey));

		SetFavorLocationPage(pageNum);

		if (UserData.Instance.Girls.ContainsKey(favGirlListInfoz.nGirlIdx) ) {
			int favor = UserData.Instance.Girls[favGirlListInfoz.nGirlIdx].nFavor;
			// The integer part counts the lit grade icons and the fraction drives the bar; for
			// 2.35, two icons light, the bar is 0.35 and the label reads 35.0%.
			float gradeExp = GameData.girlFavorabilties.GetGradeExp(favor);
			int gradeNum = (int) gradeExp;
			float exp = gradeExp - gradeNum;
			int favorGradeListMax = Mathf.Min(favorGradeList.Length, gradeNum);

			for (int i = 0; i < favorGradeListMax; i++) {
				favorGradeList[i].gameObject.SetActive(true);
				favorGradeList[i].spriteName = favorGradeOnName;
			}
			for ( int i = favorGradeListMax; i < favorGradeList.Length; i++) {
				favorGradeList[i].gameObject.SetActive(false);
			}
 
			favorBar.value = exp;
			favorabilityValueLabel.text = string.Format(favorabilityFormat, exp * 100);

			int satisfactionValue = 0;

			// Each date value is cut to whole units by integer division by 20 before summing, so
			// 45 adds 2; the sum over 60 becomes the percent, so a sum of 30 shows 50%.
			for (int i = 1; i < locationMaxCount; i++) {

				FavGirlEventLocationInfozData locationData = GameData.GirlEventLocationInfoz.GetEventLocationData(i);
				string locationKey = string.Format(locationKeyFormat, locationData.nIdx);

				if(UserData.Instance.Girls[favGirlListInfoz.nGirlIdx].GirlDate.ContainsKey(locationKey)) {
					satisfactionValue += UserData.Instance.Girls[favGirlListInfoz.nGirlIdx].GirlDate[locationKey].nValue / 20;

				}
			}

			satisfactionValueLabel.text = string.Format(satisfactionFormat, (satisfactionValue / 60f * 100));
		} else {
			// Without a record the icons keep their active state from the last girl shown and only
			// switch to the off sprite.
			for (int i = 0; i < favorGradeList.Length; i++) {
				favorGradeList[i].spriteName = favorGradeOffName;
			}

			favorBar.value = 0;
			favorabilityValueLabel.text = string.Format(favorabilityFormat, 0);
			satisfactionValueLabel.text = string.Format(satisfactionFormat, 0);
		}
	}

	/// <summary>
	/// Row i shows location pageNum * rowCount + 1 + i, and rows past the last location index stay
	/// reset. A missing location or girl entry stops filling at that row, leaving the rows after it
	/// as they were.
	/// </summary>
	public void SetFavorLocationPage(int pageNum) {

		// With eight rows, page 1 starts at location 9 and fills rows for 9 to 12, while the other
		// four stay reset.
		int locationIdx = pageNum * satisfactionListUI.Length + 1;

		for (int i = 0; i < satisfactionListUI.Length; i++) {

			satisfactionListUI[i].Reset();

			if (locationIdx < locationMaxCount) {

				FavGirlEventLocationInfozData locationData = GameData.GirlEventLocationInfoz.GetEventLocationData(locationIdx);
				if (locationData == null) {
					DebugEx.LogError("Null FavGirlEventLocationInfozData");
					return;
				}

				string locationKey = string.Format(locationKeyFormat, locationData.nIdx);
				int favor = 0;
				FavGirlListInfozData selectedGirl = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
				if (selectedGirl == null) {
					DebugEx.LogError("Null FavGirlListInfozData");
					return;
				}
				if (UserData.Instance.Girls.ContainsKey(selectedGirl.nGirlIdx) &&
					UserData.Instance.Girls[selectedGirl.nGirlIdx].GirlDate.ContainsKey(locationKey)) {
					// Same units as the overall satisfaction: the date value divided by 20.
					favor = UserData.Instance.Girls[selectedGirl.nGirlIdx].GirlDate[locationKey].nValue / 20;
				}

				string locationStringKey = string.Format(locationStringKeyFormat, locationData.nLocationStringIdx);
				satisfactionListUI[i].Init(LanguageData.FavGirlLocationString(locationStringKey), favor);

				locationIdx++;
			}
		}
	}


	public void OnClickPrevBtn() {

		// On page 0 nothing reloads, but the indicators are still refreshed.
		if(pageNum > 0) {
			pageNum--;
			SetFavorLocationPage(pageNum);
		}

		// Hides every indicator and then lights only the current page, so CurrentPositionObj_Able
		// needs totalIndex entries.
		for (int i = 0; i < totalIndex; i++) {
			CurrentPositionObj_Able[i].SetActive(false);
		}

		CurrentPositionObj_Able[pageNum].SetActive(true);
	}

	public void OnClickNextBtn() {

		// Advances only while the next page would start below locationMaxCount; with eight rows,
		// page 0 moves on because 8 < 13, and page 1 does not because 16 is not.
		if((pageNum+1) * satisfactionListUI.Length < locationMaxCount) {
			pageNum++;
			SetFavorLocationPage(pageNum);
		}
		for (int i = 0; i < totalIndex; i++) {
			CurrentPositionObj_Able[i].SetActive(false);
		}

		CurrentPositionObj_Able[pageNum].SetActive(true);
	}


}
