/*
 * Shows the result of a finished exploration for one card. ShowPopUp fills the level, attack and
 * luck summaries from the start and end experience. A coroutine then plays the open animation and
 * a sound, followed by a two-second count-up of experience. UpdateExp redraws the bar on each step
 * and triggers the level-up effect whenever the level changes, with prevLevel as the state shared
 * between calls. The close and gift buttons appear only after the count-up ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExploreResultPopup : MonoBehaviour {
	public AudioClip resultAudioClip;
	
	public PlayingCardItem resultCardItem;

	public UILabel popupTitleNameLabel;
	
	public UILabel titleLevelLabel;
	public UILabel descLevelLabel;
	public UILabel upLevelLabel;

	public UILabel titleAttackLabel,descAttackLabel,upAttackLabel;

	public UILabel titleLuckyLabel,descLuckyLabel,upLuckyLabel;

	public UILabel expNowNameLabel;
	public UILabel expNowValueLabel;
	public UILabel expRemainNameLabel;
	public UILabel expRemainValueLabel;
	public UILabel confirmBtnLabel;
	public UILabel cancelBtnLabel;
	public UILabel descLabel;
	
	public UILabel expPercentLabel;
	public UISlider expSlider;
	
	public GameObject levelUpAnim;
	
	public GameObject confirmBtn;
	public GameObject cancelBtn;
	
	private int startExp;
	private int endExp;
	private int expNow;
	private int prevLevel;
	private float success;
	
	public void Start() {
		titleLevelLabel.text				= LanguageData.UIString(LanguageKey.Status_Level);
		titleAttackLabel.text				= LanguageData.UIString(LanguageKey.Status_Attack);
		titleLuckyLabel.text				= LanguageData.UIString(LanguageKey.Status_Lucky);
		expNowNameLabel.text 				= LanguageData.UIString(LanguageKey.Upgrade_ExpNow_Label);
		expRemainNameLabel.text 			= LanguageData.UIString(LanguageKey.Upgrade_ExpRemain_Label);

		confirmBtnLabel.text				= LanguageData.UIString(LanguageKey.Explore_ToGift_Btn);
		cancelBtnLabel.text					= LanguageData.UIString(LanguageKey.Common_Close_Btn);
		descLabel.text						= LanguageData.UIString(LanguageKey.Explore_RewardPopup_Desc);
	}
	
	public void HidePopUp () {
		ActiveAnimation.Play(animation, AnimationOrTween.Direction.Reverse);
	}
	
	public void ShowPopUp (PlayingCardItem item, int startExp, int endExp) {
		this.startExp = startExp;
		this.endExp = endExp;
		this.expNow = startExp;
		// prevLevel starts at the level for startExp, so the first UpdateExp does not trigger a
		// level-up.
		this.prevLevel = GameData.levels.GetLevel(expNow, item.CardData.nMaxLevel);
		
		// The displayed card is built at endExp, so its Damage is the post-exploration value that
		// is compared against the incoming item below.
		resultCardItem.Init(item.Key, item.CardData, endExp, false);
		resultCardItem.IsLongTouch(false);
		
		popupTitleNameLabel.text = LanguageData.CardName(item.CardData.nName_Idx);
		
		// The end level is capped at the card's max level; the start level used in the gain is
		// not.
		int nLevel = GameData.levels.GetLevel(endExp) >= item.CardData.nMaxLevel ? item.CardData.nMaxLevel : GameData.levels.GetLevel(endExp);
		
		descLevelLabel.text = nLevel.ToString();
		upLevelLabel.text = string.Format("+ {0}",( nLevel - GameData.levels.GetLevel(startExp)));

		descAttackLabel.text	= resultCardItem.Damage.ToString();
		// Attack gain is the damage at endExp minus the item's current damage.
		upAttackLabel.text		= string.Format("+ {0}",(resultCardItem.Damage - item.Damage));

		descLuckyLabel.text		= UserData.Instance.GetCard(item.Key).lucky.ToString();
		upLuckyLabel.text		= string.Format("+ {0}",0);
		
		expNowValueLabel.text = startExp.ToString();
		expRemainValueLabel.text = endExp.ToString();
		UpdateExp();
		
		StartCoroutine(ShowEnumerator());
	}
	
	IEnumerator ShowEnumerator() {
		confirmBtn.SetActive(false);
		cancelBtn.SetActive(false);
		descLabel.gameObject.SetActive(false);
		
		ActiveAnimation activeAnimation = ActiveAnimation.Play(animation, AnimationOrTween.Direction.Forward);
		
		while(activeAnimation.isPlaying) {
			yield return null;
		}
		
		AudioManager.Instance.playSoundEffect(resultAudioClip, 1.0f);
		
		yield return new WaitForSeconds(0.2f);
		
		expSlider.value = 0.0f;
		float duration = 2.0f;
		float time = 0.0f;
		
		expNow = startExp;
		
		while(time < duration) {
			time += Time.deltaTime;
			
			// Linear count-up: with startExp 100, endExp 300 and time 1.0 s, expNow is 200.
			expNow = (int)(startExp + (endExp - startExp)*time/duration);
			
			UpdateExp();
			
			yield return null;
		}
		
		// The last frame can stop short of duration or pass it, so the final value is set exactly
		// here.
		expNow = endExp;
		UpdateExp();
		
		// The gift button and its description appear only in the KR area; the close button is
		// always shown.
		if(GlobalVariables.areaCode == AreaCode.KR) {
			descLabel.gameObject.SetActive(true);
			confirmBtn.SetActive(true);
		}
		
		cancelBtn.SetActive(true);
	}
		
	private void UpdateExp() {
		int maxLevel = resultCardItem.CardData.nMaxLevel;
		
		// 처리 순서 중요
		// 각각의 경우에 대해 한번씩만 호출해줘야한다.
		
		int expLevel = GameData.levels.GetLevel(expNow, maxLevel);
		
		// At max level the level-up effect starts only when the level first reaches max.
		if(expLevel >= maxLevel) {	// 최고 레벨을 초과했다. 최고치
			expSlider.value = 1.0f;
			expPercentLabel.text = "MAX";
			// The prevLevel check makes the effect start only on the step that first reaches max,
			// not on every later step.
			if(prevLevel != expLevel)
				StartCoroutine(showLevelUp());
			prevLevel = expLevel;
			return;
		}
		
		else if(prevLevel != expLevel) {	// 다음레벨에 도달하서 레벨업.
			// On a level change the bar snaps to empty, and the labels wait for the next step to
			// refresh.
			expSlider.value = 0.0f;
			StartCoroutine(showLevelUp());
		}
		
		else { // 다음레벨에 도달하지 못했다. 나머지 경우
			int nextExp = expLevel+1 >= maxLevel ? GameData.levels.GetExp(maxLevel) : GameData.levels.GetExp(expLevel+1);
			// Fraction of the current level: level start 100, next level 200 and expNow 150 give
			// 0.5, shown as "50.00 %".
			float percent = (float)(expNow - GameData.levels.GetExp(expLevel))/(float)(nextExp - GameData.levels.GetExp(expLevel));
			expSlider.value = percent;
			expPercentLabel.text = string.Format("{0:0.00} %", percent*100.0f);
			
			expNowValueLabel.text 	= expNow.ToString();
			// This label shows the total experience needed for the next level, not the amount
			// still missing.
			expRemainValueLabel.text = nextExp.ToString();
		}
		
		prevLevel = expLevel;
	}
	
	IEnumerator showLevelUp() {
		// If the effect is already playing, this waits a single frame and then restarts it.
		if(levelUpAnim.animation.isPlaying)
			yield return null;
		
		levelUpAnim.SetActive(true);
		levelUpAnim.animation.Play();
		
		while(levelUpAnim.animation.isPlaying)
			yield return null;
		
		levelUpAnim.SetActive(false);
	}

	public void OnClickConfirmBtn() {
		// send gift 
		
		HidePopUp();
		
		// Confirm closes the popup and opens the gift panel.
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIFT);
	}
	
	public void OnClickedCancelBtn() {
		HidePopUp();
	}
}
