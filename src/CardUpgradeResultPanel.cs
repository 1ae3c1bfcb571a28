/*
 * Shows the result of a card upgrade. SetInfo stores the base card, the material slots, the exp
 * range, the success value and the luck gain in a static holder, and ShowPanel passes them to
 * InitInfo. InitInfo resets the view to step 1 and fills the material slots and the result labels.
 * Anim then plays the material effect, switches to step 2, plays the success effect and counts exp
 * up from startExp to endExp. UpdateExp redraws the slider on each frame and starts showLevelUp
 * whenever the level changes. HidePanel clears the material slots on CardUpgradePanel.Instance and
 * re-enables the tab buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardUpgradeResultPanel : BasePanel
{
	/// <summary>
	/// Holds the SetInfo arguments until the panel is shown. materials keeps a reference to the
	/// caller's array, so later changes to those slot objects are visible here.
	/// </summary>
	private class UpgradeInfo
	{
		public PlayingCardItem item;
		public PlayingCardItem[] materials;
		public int startExp;
		public int endExp;
		public float success;
		public int lucky;
		
		public UpgradeInfo(PlayingCardItem item,
		                   PlayingCardItem[] materials,
		                   int startExp,
		                   int endExp,
		                   float success,
		                   int lucky)
		{
			this.item = item;
			this.materials = materials;
			this.startExp = startExp;
			this.endExp = endExp;
			this.success = success;
			this.lucky = lucky;
		}
	}
	
	/// <summary>
	/// Static so the data set by SetInfo survives until this panel is shown. ShowPanel needs
	/// SetInfo to have run first.
	/// </summary>
	static UpgradeInfo upgradeInfo = null;
	
	public GameObject step1;
	public GameObject step2;
	
	public GameObject materialCardsEffect;
	public BigPlayingCardItem upgradeCard;
	public GameObject[] materialsEffect;
	
	public PlayingCardItem[] cardItems;

	public AudioClipName sound1;
	public AudioClip resultSound;

	public UILabel ModelNameLabel;
	public PlayingCardItem UpgradeCardItem;
	public UILabel[] LevelLabel;
	public UILabel[] AttackLabel;
	public UILabel[] LuckyLabel;
	public UILabel[] ExpNowLabel;
	public UILabel[] ExpRemainLabel;
	public UISlider ExpSlider;
	public UILabel ExpPercentLabel;
	
	public GameObject LevelUpAnim, BigSuccessAnim;
	
	public GameObject OKButton;
	public UILabel OKButtonLabel;

	/// <summary>
	/// startExp and endExp bound the count-up, and expNow is the value being animated between them.
	/// </summary>
	int startExp;
	int endExp;
	int expNow;
	/// <summary>
	/// The level seen by the previous UpdateExp call. Comparing against it is how a level-up is
	/// detected.
	/// </summary>
	int prevLevel;
	
	/// <summary>
	/// Set by InitInfo. UpdateExp reads its nMaxLevel, so InitInfo must run before any UpdateExp
	/// call.
	/// </summary>
	PlayingCardInfozData cardData;
	
	public static CardUpgradeResultPanel Instance
	{
		get;
		private set;
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		Instance = this;
	}
	
	protected override void Start()
	{
		LevelLabel[0].text = LanguageData.UIString(LanguageKey.Status_Level);
		AttackLabel[0].text = LanguageData.UIString(LanguageKey.Status_Attack);
		LuckyLabel[0].text = LanguageData.UIString(LanguageKey.Status_Lucky);
		
		ExpNowLabel[0].text = LanguageData.UIString(LanguageKey.Upgrade_ExpNow_Label);
		ExpRemainLabel[0].text = LanguageData.UIString(LanguageKey.Upgrade_ExpRemain_Label);
		OKButtonLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
	}
	
	/// <summary>
	/// The empty override does not call base.Update, so this panel does no per-frame work of its
	/// own. All timing runs in coroutines.
	/// </summary>
	protected override void Update()
	{
	}
	
	public override void ShowPanel()
	{
		base.ShowPanel();
		
		// Uses whatever SetInfo stored most recently.
		InitInfo(upgradeInfo.item, upgradeInfo.materials,
		         upgradeInfo.startExp, upgradeInfo.endExp,
		         upgradeInfo.success, upgradeInfo.lucky);
		
		MainMenuPanelManager.Instance.EnableTabBtns(false);

		// The animation runs only when InitInfo has reset to step 1. OK and back navigation stay
		// disabled until it finishes.
		if (step1.gameObject.activeSelf)
		{
			OKButton.SetActive(false);
			MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
			StartCoroutine(Anim());
		}
	}
	
	public override void HidePanel()
	{
		base.HidePanel();
		
		// Needs CardUpgradePanel.Instance to exist, because its slots are emptied as this panel
		// closes.
		CardUpgradePanel.Instance.ResetMaterials();
		
		MainMenuPanelManager.Instance.EnableTabBtns(true);
	}
	
	void Init()
	{
	}
	
	IEnumerator Anim()
	{
		AudioManager.Instance.playSoundEffect(sound1.clipName);
		
		materialCardsEffect.SetActive(true);
		materialCardsEffect.animation.Play();
		
		while (materialCardsEffect.animation.isPlaying)
		{
			yield return null;
		}
		
		step1.SetActive(false);
		step2.SetActive(true);
		
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, false);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		
		// A short pause after switching to step 2, before the success effect starts.
		yield return new WaitForSeconds(0.3f);
		
		BigSuccessAnim.SetActive(true);
		BigSuccessAnim.animation.Play();
		
		while (BigSuccessAnim.animation.isPlaying)
		{
			yield return null;
		}
		
		// The exp count-up starts only after the success effect ends.
		ExpSlider.value = 0;
		
		float duration = 2.0f;
		float time = 0.0f;
		expNow = startExp;
		
		// Linear count-up over 2 seconds. For example, start 100, end 500 and 1 second elapsed
		// give 300. The final assignment lands exactly on endExp despite frame timing.
		while (time < duration)
		{
			time += Time.deltaTime;
			expNow = (int)(startExp + ((endExp - startExp) * (time / duration)));
			
			UpdateExp();
			
			yield return null;
		}
		
		expNow = endExp;
		UpdateExp();
		
		AudioManager.Instance.playSoundEffect(resultSound);
		
		// In tutorial step 4, a prompt is placed on the OK button, and clicking it goes to the
		// main panel instead of back.
		if (TutorialUI.TutorialStep == 4)
		{
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true,
				                                   LanguageData.TutorialString(LanguageKey.Tutor_12_5), OKButton,
			                                       new Vector3(0, -200, 0),
				                                   delegate() { MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN); }));
		}
		
		// Long touch and back navigation come back only after the exp count-up has landed on
		// endExp.
		UpgradeCardItem.IsLongTouch(true);
		MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		
		// During a tutorial the OK button stays hidden, and the tutorial's own prompt on OKButton
		// handles leaving.
		if (TutorialUI.TutorialNow())
		{
			yield break;
		}
		
		OKButton.SetActive(true);
	}
	
	public static void SetInfo(PlayingCardItem item,
	                           PlayingCardItem[] materials,
	                           int startExp,
	                           int endExp,
	                           float success,
	                           int lucky)
	{
		// Replaces any earlier result. Each call to ShowPanel shows the latest one.
		upgradeInfo = new UpgradeInfo(item, materials, startExp, endExp, success, lucky);
	}
	
	void InitInfo(
		PlayingCardItem item,
		PlayingCardItem[] materials,
		int startExp,
		int endExp,
		float success,
		int lucky)
	{
		// Returning to step 1 is what makes ShowPanel start Anim.
		step1.SetActive(true);
		step2.SetActive(false);
		
		cardData = item.CardData;
		
		// The big card starts at startExp, while UpgradeCardItem below is built with endExp. Its
		// Damage is therefore the post-upgrade value, and item.Damage is the pre-upgrade value.
		upgradeCard.Init(item.Key, item.CardData, startExp);
		upgradeCard.showStar();
		upgradeCard.IsLongTouch(false);
		
		this.startExp = startExp;
		this.endExp = endExp;
		expNow = startExp;
		prevLevel = GameData.levels.GetLevel(expNow);
		
		for (int i = 0; i < materialsEffect.Length; i++)
		{
			materialsEffect[i].SetActive(false);
		}
		
		for (int i = 0; i < cardItems.Length; i++)
		{
			cardItems[i].gameObject.SetActive(false);
		}
		
		// Fills only as many slots as both arrays allow. For example, 5 materials and 4 cardItems
		// show 4. materialsEffect uses the same index.
		for (int i = 0, end = Mathf.Min(materials.Length, cardItems.Length); i < end; i++)
		{
			cardItems[i].Init(materials[i].Key, materials[i].CardData, materials[i].Exp, false);
			cardItems[i].gameObject.SetActive(true);
			cardItems[i].IsLongTouch(false);
			
			materialsEffect[i].gameObject.SetActive(true);
		}

		UpgradeCardItem.Init(item.Key, item.CardData, endExp, false);
		UpgradeCardItem.IsLongTouch(false);
		
		ModelNameLabel.text = LanguageData.CardName(item.CardData.nName_Idx);
		
		// 현재 레벨
		int level = (GameData.levels.GetLevel(endExp) >= item.CardData.nMaxLevel)
						? item.CardData.nMaxLevel : GameData.levels.GetLevel(endExp);
		// The shown level is capped at the card's max level.
		LevelLabel[1].text = level.ToString();
		// The gain uses uncapped levels. For example, a start level of 3 and an end level of 7
		// give "+ 4".
		LevelLabel[2].text = string.Format("+ {0}",
		                                   (GameData.levels.GetLevel(endExp) - GameData.levels.GetLevel(startExp)));
		
		// 현재 레벨에 해당하는 damage값
		AttackLabel[1].text = UpgradeCardItem.Damage.ToString();
		AttackLabel[2].text = string.Format("+ {0}",
		                                    (UpgradeCardItem.Damage - item.Damage));
		
		// 현재 카드 행운
		LuckyLabel[1].text = UserData.Instance.GetCard(item.Key).lucky.ToString();
		LuckyLabel[2].text = string.Format("+ {0}", lucky);
		
		ExpNowLabel[1].text = startExp.ToString();
		// These two values stay only when startExp is already at max level. Otherwise the
		// UpdateExp call below overwrites both with the current exp and the next level's exp.
		ExpRemainLabel[1].text = endExp.ToString();
		
		// prevLevel was just seeded from expNow, so no level-up effect fires here.
		UpdateExp();
	}
	
	void UpdateExp()
	{
		// 현재 카드의 최대 레벨을 가져온다.
		int maxLevel = cardData.nMaxLevel;
		// Leveling is detected by comparing against prevLevel, which InitInfo seeds from startExp.
		// Each level crossed during the count-up starts a level-up effect.
		int level = GameData.levels.GetLevel(expNow, maxLevel);
		
		// 현재 레벨이 최대 레벨 이상이면
		if (level >= maxLevel)
		{
			// At max level, the exp labels are left as they were, and only the bar and "MAX"
			// change.
			ExpSlider.value = 1.0f;
			ExpPercentLabel.text = "MAX";
			
			if (prevLevel != level)
			{
				StartCoroutine(showLevelUp());
			}
		}
		else
		{
			if (prevLevel != level)
			{
				ExpSlider.value = 0.0f;
				StartCoroutine(showLevelUp());
			}
			
			// At the last level before max, the upper bound is the max level's exp.
			int levelExp = ((level + 1) >= maxLevel) ?
							GameData.levels.GetExp(maxLevel) : GameData.levels.GetExp(level + 1);
			// Fraction through the current level. For example, GetExp(level)=100, levelExp=300 and
			// expNow=250 give 0.75, which shows as "75.00 %".
			float value = (float)(expNow - GameData.levels.GetExp(level)) / (float)(levelExp - GameData.levels.GetExp(level));
			
			// 슬라이더 값 세팅.
			ExpSlider.value = value;
			ExpPercentLabel.text = string.Format("{0:0.00} %", value * 100);
			
			ExpNowLabel[1].text = expNow.ToString();
			ExpRemainLabel[1].text = levelExp.ToString();
		}
		
		// Updated after the comparison, so each change fires one effect. A jump of two levels in a
		// single frame also starts only one.
		prevLevel = level;
	}
	
	IEnumerator showLevelUp()
	{
		// Waits a single frame if an effect is already running, and then restarts it.
		if (LevelUpAnim.animation.isPlaying)
		{
			yield return null;
		}
		
		LevelUpAnim.SetActive(true);
		LevelUpAnim.animation.Play();
		
		while (LevelUpAnim.animation.isPlaying)
		{
			yield return null;
		}
		
		// Hides the effect once its clip ends, so it can be activated and played again.
		LevelUpAnim.SetActive(false);
	}
	
	public void OnClickButton()
	{
		// Leaves through the menu manager's back navigation, which Anim re-enabled when it
		// finished.
		MainMenuPanelManager.Instance.ChangePrevPanel();
	}
}
