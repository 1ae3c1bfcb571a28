/*
 * Shows the outcome of a card upgrade. ShowPopUp fills the labels with the new level and the gains
 * in level, attack and lucky, then starts ShowEnumerator. That coroutine plays the popup animation
 * forward, shows the success text and moves experience from startExp to endExp over two seconds.
 * Each step of the fill calls UpdateExp, which compares the level for expNow with prevLevel and
 * starts the level-up animation when they differ. The confirm button stays hidden until the fill
 * ends, and stays hidden while a tutorial runs; clicking it plays the popup animation in reverse.
 */
using UnityEngine;
using System.Collections;

public class CardUpgradeResultPopup : MonoBehaviour {

	public AudioClip resultAudioClip;
	public PlayingCardItem resultCardItem;
	public UILabel popupTitleNameLabel;
	public UILabel titleLevelLabel;
	public UILabel descLevelLabel;
	public UILabel upLevelLabel;
	public UILabel titleAttackLabel;
	public UILabel descAttackLabel;
	public UILabel upAttackLabel;
	public UILabel titleLuckyLabel;
	public UILabel descLuckyLabel;
	public UILabel upLuckyLabel;
	public UILabel expNowNameLabel;
	public UILabel expNowValueLabel;
	public UILabel expRemainNameLabel;
	public UILabel expRemainValueLabel;
	public UILabel confirmBtnLabel;
	public UILabel expPercentLabel;
	public UISlider expSlider;
	public UILabel successLabel;
	public GameObject levelUpAnim;
	public GameObject confirmBtn;

	/// <summary>
	/// These fields are set by ShowPopUp and read by the coroutine and UpdateExp. prevLevel keeps
	/// the level from the last UpdateExp call, so only a change of level starts the level-up
	/// animation.
	/// </summary>
	private int startExp;
	private int endExp;
	private int expNow;
	private int prevLevel;
	/// <summary>
	/// Compared by exact float equality with 2 and 1.5 to pick the success text; any other value
	/// gives the plain text.
	/// </summary>
	private float success;

	// Use this for initialization
	public void Start () {
		titleLevelLabel.text = LanguageData.UIString(LanguageKey.Status_Level);
		titleAttackLabel.text = LanguageData.UIString(LanguageKey.Status_Attack);
		titleLuckyLabel.text = LanguageData.UIString(LanguageKey.Status_Lucky);
		expNowNameLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ExpNow_Label);
		expRemainNameLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ExpRemain_Label);
		confirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
	}

	public void HidePopUp() {
		ActiveAnimation.Play(this.animation, AnimationOrTween.Direction.Reverse);
	}

	public void ShowPopUp(PlayingCardItem item, PlayingCardItem[] materials, int startExp, int endExp, float success, int lucky) {
		this.startExp = startExp;
		this.endExp = endExp;
		this.expNow = startExp;
		// Starting prevLevel at the start level keeps the first UpdateExp call from counting as a
		// level-up.
		this.prevLevel = GameData.levels.GetLevel(expNow);
		this.success = success;

		// The result card is built at endExp, so its Damage is the attack after the upgrade;
		// subtracting item.Damage below gives the attack gain.
		resultCardItem.Init(item.Key, item.CardData, endExp, false);
		resultCardItem.IsLongTouch(false);
		popupTitleNameLabel.text = LanguageData.CardName(item.CardData.nName_Idx);
		// The new level is capped at the card's max level. For example, with a max of 30 and
		// endExp at level 32, the label shows 30 and the gain is counted from 30.
		int newLevel = (GameData.levels.GetLevel(endExp) >= item.CardData.nMaxLevel) ? item.CardData.nMaxLevel : GameData.levels.GetLevel(endExp);
		descLevelLabel.text = newLevel.ToString();
		upLevelLabel.text = string.Format("+ {0}", newLevel - GameData.levels.GetLevel(startExp));
		descAttackLabel.text = resultCardItem.Damage.ToString();
		upAttackLabel.text = string.Format("+ {0}", resultCardItem.Damage - item.Damage);
		// The total comes from the stored user card for this key, and the gain is taken as given
		// in the lucky argument.
		descLuckyLabel.text = UserData.Instance.GetCard(item.Key).lucky.ToString();
		upLuckyLabel.text = string.Format("+ {0}", lucky);
		expNowValueLabel.text = startExp.ToString();
		expRemainValueLabel.text = endExp.ToString();
		UpdateExp();

		StartCoroutine(ShowEnumerator());
	}

	IEnumerator ShowEnumerator() {
		confirmBtn.SetActive(false);
		successLabel.gameObject.SetActive(false);

		ActiveAnimation opAnim = ActiveAnimation.Play(this.animation, AnimationOrTween.Direction.Forward);
		while (opAnim.isPlaying) {
			yield return null;
		}
		successLabel.gameObject.SetActive(true);
		AudioManager.Instance.playSoundEffect(this.resultAudioClip, 1f);
		if(success == 2f) {
			successLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Success_2);
		}
		else if(success == 1.5f) {
			successLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Success_1);
		}
		else {
			successLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Success_0);
		}
		// The scale tweens from 5 down to 1 over 0.2 seconds, and the wait of the same length lets
		// it finish before the fill starts.
		TweenScale ts = TweenScale.Begin(successLabel.gameObject, 0.2f, Vector3.one);
		ts.from = new Vector3(5f,5f,5f);
		yield return new WaitForSeconds(0.2f);

		expSlider.value = 0f;
		float duration = 2f;
		float time = 0f;
		expNow = startExp;
		while(time < duration) {
			time += Time.deltaTime;

			// The fill is a straight line in time, truncated to int. With startExp 100, endExp 300
			// and time 1 of 2 seconds, expNow is 100 + 200 * 1 / 2 = 200.
			expNow = (int)(startExp + (endExp - startExp) * time / duration);
			UpdateExp();

			yield return null;
		}
		// Sets expNow to endExp once the loop ends, so the last UpdateExp shows the exact final
		// value.
		expNow = endExp;
		UpdateExp();

		// In tutorial step 4, a tutorial prompt points at the confirm button, and its action
		// switches to the main panel.
		if(TutorialUI.TutorialStep == 4) {
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_12_5), confirmBtn, new Vector3(0f, 100f, 0f), delegate() {
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
			}, null, false));
		}
		// While a tutorial is running, the confirm button is not shown and the tutorial action
		// leaves the popup instead.
		if(TutorialUI.TutorialNow()) {
			yield break;
		}
		confirmBtn.SetActive(true);
	}

	/// <summary>
	/// Works out the level for expNow, capped at the card's max level, and takes one of three
	/// paths. At max level it shows a full slider and MAX. On a change of level it resets the
	/// slider and plays the level-up animation, leaving the labels for the next call. Otherwise it
	/// shows progress within the current level.
	/// </summary>
	private void UpdateExp() {
		int curMaxLevel = resultCardItem.CardData.nMaxLevel;
		int newLevel = GameData.levels.GetLevel(expNow, curMaxLevel);
		if(newLevel >= curMaxLevel) {
			this.expSlider.value = 1f;
			this.expPercentLabel.text = "MAX";
			// At max level this runs on every call during the fill; the level-up animation starts
			// only when the level first reaches max.
			if(prevLevel != newLevel) {
				StartCoroutine(showLevelUp());
			}
			prevLevel = newLevel;
			return;
		}
		else if(prevLevel != newLevel) {
			this.expSlider.value = 0f;
			StartCoroutine(showLevelUp());
		}
		else {
			// Takes the experience at which the next level starts, or at which the max level
			// starts. With the current level starting at 100, the next at 200 and expNow 150,
			// expPer is 0.5 and the label reads "50.00 %". The remain label shows the next
			// threshold (200), not the gap.
			int endOfNewLevel = (newLevel + 1) >= curMaxLevel ? GameData.levels.GetExp(curMaxLevel) : GameData.levels.GetExp(newLevel + 1);
			float expPer = (float)(expNow - GameData.levels.GetExp(newLevel)) / (float)(endOfNewLevel - GameData.levels.GetExp(newLevel));

			this.expSlider.value = expPer;
			this.expPercentLabel.text = string.Format("{0:0.00} %", expPer * 100f);
			this.expNowValueLabel.text = this.expNow.ToString();
			this.expRemainValueLabel.text = endOfNewLevel.ToString();
		}
		// The max-level path sets prevLevel itself before it returns.
		prevLevel = newLevel;
	}

	IEnumerator showLevelUp() {
		// If the animation is already playing, this waits only one frame before restarting it.
		if(levelUpAnim.animation.isPlaying) {
			yield return null;
		}

		levelUpAnim.SetActive(true);
		levelUpAnim.animation.Play();
		while(levelUpAnim.animation.isPlaying) {
			yield return null;
		}
		levelUpAnim.SetActive(false);	
	}

	public void OnClickConfirmBtn() {
		HidePopUp();
	}
}
