/*
 * Runs a per-card special upgrade screen with three tracks: the card's active skill, its evade
 * skill and its wingman. The card is found through the static key set by SetKey. Init loads that
 * card and reopens the tab stored in the static upgradeType. Each Set* method fills the info
 * labels, records levelNow and maxLevel, and refreshes both prices through UpdateCost. Paying with
 * ghem (cost type 0) or cash (type 1) checks the balance, sends a network request and, on success,
 * reloads the card, plays ResultEffect and redraws the tab. StartDiceAnimator rolls a real and a
 * decoy die for GlobalVariables.UpgradeResult, then hands off to Update, which slides, scales and
 * fades the result and rank number and redraws the tab.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpecialUpgradePanel : BasePanel
{
	/// <summary>
	/// Selects which upgrade track the panel shows. Init, both cost lookups, OnClickUpgradeBtn and
	/// the reset in Update switch on it, and each logs an error for any value outside these three.
	/// </summary>
	public enum UpgradeType
	{
		ActiveSkill = 0,
		EvadeSkill = 1,
		Wingman = 2
	}

	public GameObject ResultEff;

	public UILabel FrameTitleLabel;

	public UILabel GhemUpgradeBtnLabel;

	public UILabel CashUpgradeBtnLabel;

	public PlayingCardItem cardItem;

	public UILabel InfoLevelNowLabel;

	public UILabel InfoLevelMaxLabel;

	public UILabel InfoNameLabel;

	public UILabel InfoDescLabel;

	public GameObject SelectActiveSkillObj;

	public GameObject SelectEvadeSkillObj;

	public GameObject SelectWingmanObj;

	public UILabel ActiveSkillLabel;

	public UILabel EvadeSkillLabel;

	public UILabel WingmanLabel;

	public UILabel Ghem_InfoLevelLabel;

	public UILabel GhemCostLabel;

	public UILabel Cash_InfoLevelLabel;

	public UILabel CashCostLabel;

	public UISpriteAnimation Cash_InfoLevelSpriteAnimation;

	public UISpriteAnimation PreDiceSpriteAnimation;

	public UISpriteAnimation PostDiceSpriteAnimation;

	public GameObject PreDiceObj;

	public GameObject PostDiceObj;

	public GameObject Result1Obj;

	public GameObject Result1Obj_L;

	public GameObject Dice_1Obj;

	public GameObject Dice_2Obj;

	public UISprite Dice_1Sprite;

	public UISprite Dice_2Sprite;

	public UISpriteAnimation Dice_1SpriteAnimation;

	public UISpriteAnimation Dice_2SpriteAnimation;

	public UISprite Result1Sprite;

	public GameObject Result2Obj;

	public GameObject Result2Obj_L;

	public UISprite Result2Sprite;

	public GameObject whiteEff;

	public GameObject RankNum01Obj;

	public GameObject RankNum10Obj;

	public UISprite RankNum01Sprite;

	public UISprite RankNum10Sprite;

	public GameObject DummyObj;

	public Collider GhemUpgradeBtnCollider;

	public GameObject GhemUpgradeBtnDisableObj;

	public Collider CashUpgradeBtnCollider;

	public GameObject CashUpgradeBtnDisableObj;

	public GameObject WingmanBtnObj;

	public GameObject DisableWingmanBtnObj;

	public Animation UpgradeAnim;

	/// <summary>
	/// Length in seconds of both eased phases in Update. The dice slide and the rank-number move
	/// each clamp their own timer to this value.
	/// </summary>
	private float lerpTime = 2.5f;

	private float lerpTime2 = 0.75f;

	/// <summary>
	/// Star count of the card, copied in Init from the card data. It is passed to both cost lookups
	/// and to the dice grade lookup.
	/// </summary>
	private int star;

	private Vector3 startPosition;

	private Vector3 startPosition2;

	private Vector3 endPosition;

	private Vector3 startScale;

	private Vector3 endScale;

	private Vector3 endScale2;

	private float currentLerpTime;

	private float currentLerpTime2;

	private float t;

	private float t2;

	private float tt;

	/// <summary>
	/// Level of the selected track just before the upgrade request. Update compares it with
	/// GlobalVariables.UpgradeResult to choose whether the rank number rises or drops.
	/// </summary>
	private int currentGrade;

	/// <summary>
	/// Index 0 holds the die that shows the real grade and index 1 the decoy. StartDiceAnimator
	/// fills both arrays, and Update animates them in that order.
	/// </summary>
	private GameObject[] resultObjs = new GameObject[2];

	private UISprite[] sprite = new UISprite[2];

	/// <summary>
	/// Static, so it keeps its value across panel instances until SetKey changes it. -1 is only the
	/// value before any SetKey call.
	/// </summary>
	private static int baseKey = -1;

	/// <summary>
	/// Static, so the tab chosen last survives HidePanel and is reopened by Init the next time the
	/// panel shows.
	/// </summary>
	private static UpgradeType upgradeType;

	/// <summary>
	/// 0 means the ghem price and 1 means the cash price. It is set by the two buy handlers and
	/// sent unchanged with the upgrade request.
	/// </summary>
	private int upgradeCostType;

	private int levelNow;

	private int maxLevel;

	private UserCardData userCardData;

	private PlayingCardInfozData cardInfozData;

	private int costCash;

	private int costGhem;

	private bool resultAnimPlaying;

	private static readonly string maxLevelFormat = "(Max {0})";

	private static readonly string LevelFormat = "Lv {0}";

	/// <summary>
	/// The ghem range ends at half the max level, and Cash_LevelFormat starts one level above that.
	/// </summary>
	private static readonly string Ghem_LevelFormat = "1 ~ {0}";

	private static readonly string Cash_LevelFormat = "{0} ~ {1}";

	public static int BaseKey => baseKey;

	/// <summary>
	/// Call this before ShowPanel. Init reads baseKey to fetch the card, and each upgrade callback
	/// reads it again to reload the card after the server replies.
	/// </summary>
	public static void SetKey(int key)
	{
		baseKey = key;
	}

	protected override void Start()
	{
		// Hides the result effect until an upgrade succeeds and sets the localized texts that
		// never change.
		ResultEff.SetActive(value: false);
		FrameTitleLabel.text = LanguageData.UIString(LanguageKey.SpecialUpgrade_InfoTitle_Label);
		GhemUpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.SpecialUpgrade_UpgradeStart_Btn);
		CashUpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.SpecialUpgrade_UpgradeStart_Btn);
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		// Sets the shared title before Init, so the title shows even when Init returns early on
		// missing card data.
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.SpecialUpgrade_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(enable: true);
		Init();
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(enable: false);
		// Clears the highlight for whichever result slot StartDiceAnimator turned on, so it does
		// not remain when the panel is shown again.
		Result1Obj_L.SetActive(value: false);
		Result2Obj_L.SetActive(value: false);
	}

	private void Init()
	{
		// Starts the endless cash-range label animation each time the panel is shown, before any
		// of the card checks below.
		StartCoroutine(StartBtnAnimator(2.5f));
		userCardData = UserData.Instance.GetCard(baseKey);
		// Returning here leaves every label as it was and sets no costs, so the buttons keep their
		// previous state.
		if (userCardData == null)
		{
			DebugEx.LogError("null user card data");
			return;
		}
		cardInfozData = GameData.playingCards.GetPlayingCard(userCardData.cardInfoIdx);
		if (cardInfozData == null)
		{
			DebugEx.LogError("null card infoz data");
			return;
		}
		cardItem.Init(baseKey, cardInfozData, userCardData.exp, false);
		bool hasWingman = false;
		// A wingman counts only when the object exists and nIdx is 0 or higher. Otherwise the tab
		// button is swapped for its disabled version.
		if (userCardData.wingman != null && userCardData.wingman.nIdx >= 0)
		{
			hasWingman = true;
			WingmanBtnObj.SetActive(value: true);
			DisableWingmanBtnObj.SetActive(value: false);
		}
		else
		{
			hasWingman = false;
			WingmanBtnObj.SetActive(value: false);
			DisableWingmanBtnObj.SetActive(value: true);
		}
		switch (upgradeType)
		{
		case UpgradeType.ActiveSkill:
			SetActiveSkill();
			break;
		case UpgradeType.EvadeSkill:
			SetEvadeSkill();
			break;
		case UpgradeType.Wingman:
			// A saved Wingman tab falls back to the active skill when this card has no wingman,
			// and SetActiveSkill then stores ActiveSkill as the new type.
			if (hasWingman)
			{
				SetWingman();
			}
			else
			{
				SetActiveSkill();
			}
			break;
		default:
			DebugEx.LogError("unknown upgrade type");
			return;
		}
		// The three tab labels are filled here so every tab shows its level, not only the tab set
		// by the switch.
		ActiveSkillLabel.text = string.Format(LevelFormat, userCardData.activeSkillLevel);
		EvadeSkillLabel.text = string.Format(LevelFormat, userCardData.evadeSkillLevel);
		WingmanLabel.text = string.Format(LevelFormat, userCardData.wingman.nLevel);
		// maxLevel was just set by the Set* call above, so the ranges match the open tab. Example:
		// a max of 15 gives "1 ~ 7" for ghem and "8 ~ 15" for cash, because of integer division.
		Ghem_InfoLevelLabel.text = string.Format(Ghem_LevelFormat, maxLevel / 2);
		Cash_InfoLevelLabel.text = string.Format(Cash_LevelFormat, maxLevel / 2 + 1, maxLevel);
		star = cardInfozData.nStar;
		// The Set* call above has already priced the tab. This call repeats it after star is
		// assigned from the card data.
		UpdateCost();
	}

	/// <summary>
	/// Prices the next level of the selected track in both currencies, shows them with thousands
	/// separators, and disables any button whose price is zero or below.
	/// </summary>
	private void UpdateCost()
	{
		costGhem = GetCostGhem(star);
		costCash = GetCostCash(star);
		GhemCostLabel.text = costGhem.ToString("n0");
		CashCostLabel.text = costCash.ToString("n0");
		if (costGhem <= 0)
		{
			DisableGhemUpgradeBtn();
		}
		else
		{
			EnableGhemUpgradeBtn();
		}
		if (costCash <= 0)
		{
			DisableCashUpgradeBtn();
		}
		else
		{
			EnableCashUpgradeBtn();
		}
	}

	/// <summary>
	/// Turns on DummyObj and the result effect, then checks at the end of every frame until the
	/// effect's animation stops, and hides both again.
	/// </summary>
	private IEnumerator ResultEffect()
	{
		DummyObj.SetActive(value: true);
		ResultEff.SetActive(value: true);
		ResultEff.animation.Play();
		while (ResultEff.animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
		ResultEff.SetActive(value: false);
		DummyObj.SetActive(value: false);
		yield return null;
	}

	/// <summary>
	/// Makes the active skill the current track. It reads the level and the max for the card's star
	/// count, and fills the name, description, level and max labels. It also moves the highlight
	/// and prices the next level.
	/// </summary>
	private void SetActiveSkill()
	{
		upgradeType = UpgradeType.ActiveSkill;
		levelNow = userCardData.activeSkillLevel;
		maxLevel = GameData.UpgradeActiveSkillCosts.MaxLevel(cardInfozData.nStar);
		InfoNameLabel.text = LanguageData.ActiveSkillNameString(cardInfozData.nActiveSkillIdx);
		// The skill level is divided by 4 to get the second argument. Example: level 2 passes 0.5.
		float damage = LAUtils.BaseDamageValue(cardInfozData.nBaseLevel, (float)userCardData.activeSkillLevel / 4f);
		InfoDescLabel.text = string.Format(LanguageData.ActiveSkillDescString(cardInfozData.nActiveSkillIdx), damage.ToString("0"));
		if (levelNow >= maxLevel)
		{
			InfoLevelNowLabel.text = "MAX";
		}
		else
		{
			// Shows the current level and the next level, with the next one in an orange color
			// tag. Example: level 3 shows "3   >   4". At or above the max, the label shows "MAX"
			// instead.
			InfoLevelNowLabel.text = $"{levelNow}   >   [ffaa00]{levelNow + 1}[-]";
		}
		ActiveSkillLabel.text = string.Format(LevelFormat, levelNow);
		InfoLevelMaxLabel.text = string.Format(maxLevelFormat, maxLevel);
		SelectActiveSkillObj.SetActive(value: true);
		SelectEvadeSkillObj.SetActive(value: false);
		SelectWingmanObj.SetActive(value: false);
		UpdateCost();
	}

	private void SetEvadeSkill()
	{
		upgradeType = UpgradeType.EvadeSkill;
		levelNow = userCardData.evadeSkillLevel;
		maxLevel = GameData.UpgradeEvadeSkillCosts.MaxLevel(cardInfozData.nStar);
		// The rate is the damage value at this level as a percentage of the value at 0.25, which
		// is the level-1 argument. So level 1 shows 100, and higher levels show more if the value
		// grows with its argument.
		float evadeRate = 100f * LAUtils.BaseDamageValue(cardInfozData.nBaseLevel, (float)userCardData.evadeSkillLevel / 4f) / LAUtils.BaseDamageValue(cardInfozData.nBaseLevel, 0.25f);
		InfoNameLabel.text = LanguageData.UIString(LanguageKey.SpecialUpgrade_EvadeSkill_Name);
		InfoDescLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialUpgrade_EvadeSkill_Desc), 5, evadeRate.ToString("0"));
		if (levelNow >= maxLevel)
		{
			InfoLevelNowLabel.text = "MAX";
		}
		else
		{
			InfoLevelNowLabel.text = $"{levelNow}   >   [ffaa00]{levelNow + 1}[-]";
		}
		EvadeSkillLabel.text = string.Format(LevelFormat, levelNow);
		InfoLevelMaxLabel.text = string.Format(maxLevelFormat, maxLevel);
		SelectActiveSkillObj.SetActive(value: false);
		SelectEvadeSkillObj.SetActive(value: true);
		SelectWingmanObj.SetActive(value: false);
		UpdateCost();
	}

	private void SetWingman()
	{
		// Looks up the wingman's static data by nIdx. The description uses its long delay, the
		// total bullet count (nBulletNum times nBulletRepeat) and a damage value scaled by the
		// wingman level over 4.
		WingmanInfozData wingman = GameData.wingmans.GetWingman(userCardData.wingman.nIdx);
		upgradeType = UpgradeType.Wingman;
		levelNow = userCardData.wingman.nLevel;
		maxLevel = GameData.UpgradeWingmanCosts.MaxLevel(cardInfozData.nStar);
		if (userCardData.wingman != null && userCardData.wingman.nIdx >= 0)
		{
			InfoNameLabel.text = LanguageData.WingmanNameString(userCardData.wingman.nIdx);
			InfoDescLabel.text = string.Format(LanguageData.WingmanDescString(userCardData.wingman.nIdx), wingman.fLongDelay, wingman.nBulletNum * wingman.nBulletRepeat, LAUtils.BaseDamageValue(cardInfozData.nBaseLevel, (float)userCardData.wingman.nLevel / 4f).ToString("0"));
		}
		else
		{
			InfoNameLabel.text = string.Empty;
			InfoDescLabel.text = string.Empty;
		}
		if (levelNow >= maxLevel)
		{
			InfoLevelNowLabel.text = "MAX";
		}
		else
		{
			InfoLevelNowLabel.text = $"{levelNow}   >   [ffaa00]{levelNow + 1}[-]";
		}
		WingmanLabel.text = string.Format(LevelFormat, userCardData.wingman.nLevel);
		InfoLevelMaxLabel.text = string.Format(maxLevelFormat, maxLevel);
		SelectActiveSkillObj.SetActive(value: false);
		SelectEvadeSkillObj.SetActive(value: false);
		SelectWingmanObj.SetActive(value: true);
		UpdateCost();
	}

	/// <summary>
	/// The four helpers below toggle the button collider together with its disabled overlay, so a
	/// disabled button both stops clicks and looks disabled.
	/// </summary>
	private void EnableGhemUpgradeBtn()
	{
		GhemUpgradeBtnCollider.enabled = true;
		GhemUpgradeBtnDisableObj.SetActive(value: false);
	}

	private void DisableGhemUpgradeBtn()
	{
		GhemUpgradeBtnCollider.enabled = false;
		GhemUpgradeBtnDisableObj.SetActive(value: true);
	}

	private void EnableCashUpgradeBtn()
	{
		CashUpgradeBtnCollider.enabled = true;
		CashUpgradeBtnDisableObj.SetActive(value: false);
	}

	private void DisableCashUpgradeBtn()
	{
		CashUpgradeBtnCollider.enabled = false;
		CashUpgradeBtnDisableObj.SetActive(value: true);
	}

	/// <summary>
	/// Each tab button redraws only when the tab changes, so clicking the open tab does nothing.
	/// </summary>
	public void OnClickActiveSkillBtn()
	{
		if (upgradeType != UpgradeType.ActiveSkill)
		{
			SetActiveSkill();
		}
	}

	public void OnClickEvadeSkillBtn()
	{
		if (upgradeType != UpgradeType.EvadeSkill)
		{
			SetEvadeSkill();
		}
	}

	public void OnClickWingmanBtn()
	{
		if (upgradeType != UpgradeType.Wingman)
		{
			SetWingman();
		}
	}

	/// <summary>
	/// Sets the cost type first because OnClickUpgradeBtn and the request read it. Only a balance
	/// that would go below zero opens the shortfall popup.
	/// </summary>
	public void OnClickedGhamUpgradeBtn()
	{
		upgradeCostType = 0;
		if (UserData.Instance.Money - costGhem < 0)
		{
			CommonPopup.Instance.ShowInsufficientGhemPopup();
		}
		else
		{
			OnClickUpgradeBtn();
		}
	}

	public void OnClickedCashUpgradeBtn()
	{
		upgradeCostType = 1;
		if (UserData.Instance.Cash - costCash < 0)
		{
			CommonPopup.Instance.ShowInsufficientCashPopup();
		}
		else
		{
			OnClickUpgradeBtn();
		}
	}

	/// <summary>
	/// Records the level before the request in currentGrade, because each upgrade callback reloads
	/// the card and replaces the old level.
	/// </summary>
	public void OnClickUpgradeBtn()
	{
		switch (upgradeType)
		{
		case UpgradeType.ActiveSkill:
			currentGrade = userCardData.activeSkillLevel;
			UpgradeActiveSkill();
			break;
		case UpgradeType.EvadeSkill:
			currentGrade = userCardData.evadeSkillLevel;
			UpgradeEvadeSkill();
			break;
		case UpgradeType.Wingman:
			currentGrade = userCardData.wingman.nLevel;
			UpgradeWingman();
			break;
		default:
			DebugEx.LogError("unknown upgrade type");
			break;
		}
	}

	/// <summary>
	/// Shows the spinner and sends the upgrade for this card's inventory slot with the chosen cost
	/// type. The callback hides the spinner on every reply.
	/// </summary>
	private void UpgradeActiveSkill()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.UpgradeActiveSkill(userCardData.invenIdx, upgradeCostType, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_UpgradeActiveSkill result = p as MSGSM_UpgradeActiveSkill;
			// Only a reply of the expected type with a true result flag counts as success. On
			// success the card is fetched again, so the levels shown are the ones now held by
			// UserData.
			if (result != null && result.MSGHeader.bResult)
			{
				userCardData = UserData.Instance.GetCard(baseKey);
				StartCoroutine(ResultEffect());
				SetActiveSkill();
				UpdateCost();
			}
		});
	}

	private void UpgradeEvadeSkill()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.UpgradeEvadeSkill(userCardData.invenIdx, upgradeCostType, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_UpgradeEvadeSkill result = p as MSGSM_UpgradeEvadeSkill;
			if (result != null && result.MSGHeader.bResult)
			{
				userCardData = UserData.Instance.GetCard(baseKey);
				StartCoroutine(ResultEffect());
				SetEvadeSkill();
				UpdateCost();
			}
		});
	}

	private void UpgradeWingman()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.UpgradeWingman(userCardData.invenIdx, upgradeCostType, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_UpgradeWingman result = p as MSGSM_UpgradeWingman;
			if (result != null && result.MSGHeader.bResult)
			{
				userCardData = UserData.Instance.GetCard(baseKey);
				StartCoroutine(ResultEffect());
				SetWingman();
				UpdateCost();
			}
		});
	}

	/// <summary>
	/// Prices the level after the current one. Example: an active skill at level 4 asks the table
	/// for level 5 at this star count. Any other type returns 0, and UpdateCost then disables the
	/// button.
	/// </summary>
	private int GetCostCash(int star)
	{
		switch (upgradeType)
		{
		case UpgradeType.ActiveSkill:
			return GameData.UpgradeActiveSkillCosts.GetCostCash(star, userCardData.activeSkillLevel + 1);
		case UpgradeType.EvadeSkill:
			return GameData.UpgradeEvadeSkillCosts.GetCostCash(star, userCardData.evadeSkillLevel + 1);
		case UpgradeType.Wingman:
			return GameData.UpgradeWingmanCosts.GetCostCash(star, userCardData.wingman.nLevel + 1);
		default:
			DebugEx.LogError("unknown upgrade type");
			return 0;
		}
	}

	private int GetCostGhem(int star)
	{
		switch (upgradeType)
		{
		case UpgradeType.ActiveSkill:
			return GameData.UpgradeActiveSkillCosts.GetCostGhem(star, userCardData.activeSkillLevel + 1);
		case UpgradeType.EvadeSkill:
			return GameData.UpgradeEvadeSkillCosts.GetCostGhem(star, userCardData.evadeSkillLevel + 1);
		case UpgradeType.Wingman:
			return GameData.UpgradeWingmanCosts.GetCostGhem(star, userCardData.wingman.nLevel + 1);
		default:
			DebugEx.LogError("unknown upgrade type");
			return 0;
		}
	}

	/// <summary>
	/// Loops for as long as the coroutine runs. Each pass plays the sprite animation once, rewinds
	/// and pauses it, then waits the given number of seconds.
	/// </summary>
	private IEnumerator StartBtnAnimator(float time)
	{
		while (true)
		{
			Cash_InfoLevelSpriteAnimation.Play();
			while (Cash_InfoLevelSpriteAnimation.isPlaying)
			{
				yield return null;
			}
			Cash_InfoLevelSpriteAnimation.ResetToBeginning();
			Cash_InfoLevelSpriteAnimation.Pause();
			yield return new WaitForSeconds(time);
		}
	}

	/// <summary>
	/// Plays the dice roll for the result held in GlobalVariables.UpgradeResult. The cost type
	/// picks the N or R sprite set, and the roll ends by setting resultAnimPlaying.
	/// </summary>
	private IEnumerator StartDiceAnimator(int upgradeCostType)
	{
		// grade indexes the six-entry name arrays below, so the lookup must return a value from 0
		// to 5.
		int grade = GlobalVariables.GetSpecialEnchantDiceGrade(star, GlobalVariables.UpgradeResult);
		SetRank(GlobalVariables.UpgradeResult);
		int trueObj = 0;
		if (upgradeCostType == 0)
		{
			Dice_1SpriteAnimation.namePrefix = "ms_wm_effdiceNFinish_";
			Dice_2SpriteAnimation.namePrefix = "ms_wm_effdiceNFinish_";
			PreDiceSpriteAnimation.namePrefix = "ms_wm_effdiceNPre_";
			PostDiceSpriteAnimation.namePrefix = "ms_wm_effdiceNPost_";
			string[] gradeName = new string[6]
			{
				"ms_wm_effdiceNFinish_11",
				"ms_wm_effdiceNFinish_9",
				"ms_wm_effdiceNFinish_7",
				"ms_wm_effdiceNFinish_5",
				"ms_wm_effdiceNFinish_3",
				"ms_wm_effdiceNFinish_1"
			};
			// A coin flip chooses which slot holds the real die. Both slots start at y -150, at x
			// -120 or 120, and both end at x 0. The real die grows from scale 2 to 4 while the
			// decoy shrinks to 1.
			if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
			{
				trueObj = 0;
				sprite[0] = Result1Sprite;
				sprite[1] = Result2Sprite;
				resultObjs[0] = Result1Obj;
				resultObjs[1] = Result2Obj;
				startPosition = new Vector3(-120f, -150f, 0f);
				startPosition2 = new Vector3(120f, -150f, 0f);
				Result1Obj_L.SetActive(value: true);
			}
			else
			{
				trueObj = 1;
				sprite[0] = Result2Sprite;
				sprite[1] = Result1Sprite;
				resultObjs[0] = Result2Obj;
				resultObjs[1] = Result1Obj;
				startPosition = new Vector3(120f, -150f, 0f);
				startPosition2 = new Vector3(-120f, -150f, 0f);
				Result2Obj_L.SetActive(value: true);
			}
			endPosition = new Vector3(0f, -150f, 0f);
			startScale = new Vector3(2f, 2f, 0f);
			endScale = new Vector3(4f, 4f, 0f);
			endScale2 = new Vector3(1f, 1f, 0f);
			// The decoy's face comes from a lower index than the real one, because the int
			// overload of Random.Range excludes its upper bound.
			int fakeGrade = UnityEngine.Random.Range(0, grade);
			sprite[0].spriteName = gradeName[grade];
			sprite[1].spriteName = gradeName[fakeGrade];
		}
		else
		{
			// Same layout as the ghem branch, but with the R sprite prefixes.
			Dice_1SpriteAnimation.namePrefix = "ms_wm_effdiceRFinish_";
			Dice_2SpriteAnimation.namePrefix = "ms_wm_effdiceRFinish_";
			PreDiceSpriteAnimation.namePrefix = "ms_wm_effdiceRPre_";
			PostDiceSpriteAnimation.namePrefix = "ms_wm_effdiceRPost_";
			string[] gradeName = new string[6]
			{
				"ms_wm_effdiceRFinish_11",
				"ms_wm_effdiceRFinish_9",
				"ms_wm_effdiceRFinish_7",
				"ms_wm_effdiceRFinish_5",
				"ms_wm_effdiceRFinish_3",
				"ms_wm_effdiceRFinish_1"
			};
			if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
			{
				sprite[0] = Result1Sprite;
				sprite[1] = Result2Sprite;
				resultObjs[0] = Result1Obj;
				resultObjs[1] = Result2Obj;
				startPosition = new Vector3(-120f, -150f, 0f);
				startPosition2 = new Vector3(120f, -150f, 0f);
				Result1Obj_L.SetActive(value: true);
			}
			else
			{
				sprite[0] = Result2Sprite;
				sprite[1] = Result1Sprite;
				resultObjs[0] = Result2Obj;
				resultObjs[1] = Result1Obj;
				startPosition = new Vector3(120f, -150f, 0f);
				startPosition2 = new Vector3(-120f, -150f, 0f);
				Result2Obj_L.SetActive(value: true);
			}
			endPosition = new Vector3(0f, -150f, 0f);
			startScale = new Vector3(2f, 2f, 0f);
			endScale = new Vector3(4f, 4f, 0f);
			endScale2 = new Vector3(1f, 1f, 0f);
			int fakeGrade = UnityEngine.Random.Range(0, grade);
			sprite[0].spriteName = gradeName[grade];
			sprite[1].spriteName = gradeName[fakeGrade];
		}
		// The pre-roll animation plays once to its end. Then the post-roll animation loops for
		// three waits of 0.3 seconds, 0.9 seconds in all.
		PreDiceObj.SetActive(value: true);
		PreDiceSpriteAnimation.Play();
		while (PreDiceSpriteAnimation.isPlaying)
		{
			yield return null;
		}
		PreDiceObj.SetActive(value: false);
		PreDiceSpriteAnimation.ResetToBeginning();
		PostDiceObj.SetActive(value: true);
		PostDiceSpriteAnimation.loop = true;
		PostDiceSpriteAnimation.Play();
		for (int i = 3; i > 0; i--)
		{
			yield return new WaitForSeconds(0.3f);
		}
		PostDiceObj.GetComponent<TweenAlpha>().enabled = true;
		PostDiceSpriteAnimation.Pause();
		PreDiceSpriteAnimation.ResetToBeginning();
		PostDiceObj.SetActive(value: false);
		string[] num_name = new string[6] { "11", "9", "7", "5", "3", "1" };
		Dice_1Obj.SetActive(value: true);
		Dice_2Obj.SetActive(value: true);
		Dice_1SpriteAnimation.Play();
		Dice_2SpriteAnimation.Play();
		Dice_1SpriteAnimation.loop = true;
		Dice_2SpriteAnimation.loop = true;
		// Slows both dice from 50 down to 1 frames per second, one step every 0.1 seconds, so the
		// spin lasts at least about 5 seconds. Die 2 always runs one frame per second faster.
		for (int j = 50; j > 0; j--)
		{
			Dice_1SpriteAnimation.framesPerSecond = j;
			Dice_2SpriteAnimation.framesPerSecond = j + 1;
			if (trueObj == 0)
			{
				// In the last ten steps, when the die picked by trueObj shows the grade face, one
				// extra frame is yielded before the 0.1-second wait.
				if (j <= 10 && Dice_1Sprite.spriteName == Dice_1SpriteAnimation.namePrefix + num_name[grade])
				{
					yield return null;
				}
			}
			else if (j <= 10 && Dice_2Sprite.spriteName == Dice_2SpriteAnimation.namePrefix + num_name[grade])
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.1f);
		}
		// The dice are paused, rewound and hidden while UpgradeAnim plays. The coroutine waits for
		// UpgradeAnim to finish before Update takes over.
		UpgradeAnim.Play();
		Dice_1SpriteAnimation.Pause();
		Dice_2SpriteAnimation.Pause();
		Dice_1SpriteAnimation.ResetToBeginning();
		Dice_2SpriteAnimation.ResetToBeginning();
		Dice_1Obj.SetActive(value: false);
		Dice_2Obj.SetActive(value: false);
		while (UpgradeAnim.isPlaying)
		{
			yield return null;
		}
		// Hands the rest of the result animation to Update, which runs only while resultAnimPlaying is set.
		resultAnimPlaying = true;
		yield return null;
	}

	/// <summary>
	/// Shows a rank with one or two digit sprites. Below 10, the ones digit sits at x 0 and the
	/// tens digit is hidden. From 10 up, the ones digit moves to x 50. Example: 12 shows
	/// "ms_rankup_t1" and "ms_rankup_t2".
	/// </summary>
	public void SetRank(int rank)
	{
		DebugEx.Log(rank);
		if (rank < 10)
		{
			RankNum01Sprite.transform.localPosition = new Vector3(0f, 5f, 0f);
			RankNum10Sprite.gameObject.SetActive(value: false);
			RankNum01Sprite.spriteName = "ms_rankup_t" + rank % 10;
		}
		else
		{
			RankNum01Sprite.transform.localPosition = new Vector3(50f, 5f, 0f);
			RankNum10Sprite.gameObject.SetActive(value: true);
			RankNum01Sprite.spriteName = "ms_rankup_t" + rank % 10;
			RankNum10Sprite.spriteName = "ms_rankup_t" + rank / 10;
		}
	}

	/// <summary>
	/// Does nothing unless the dice coroutine has set resultAnimPlaying. The phases run in order: the dice
	/// slide together, the real die fades, the rank number moves and fades in, then everything
	/// resets.
	/// </summary>
	protected override void Update()
	{
		if (!resultAnimPlaying)
		{
			return;
		}
		// The timer is clamped to lerpTime, so the eased value stops at its end value rather than
		// going past it.
		currentLerpTime += Time.deltaTime;
		if (currentLerpTime > lerpTime)
		{
			currentLerpTime = lerpTime;
		}
		t = currentLerpTime / lerpTime;
		// A sine ease-out that moves fast at first and slows near the end. Example: 1.25 of 2.5
		// seconds gives t = sin(π/4) ≈ 0.71.
		t = Mathf.Sin(t * (float)Math.PI * 0.5f);
		t2 = currentLerpTime / lerpTime2;
		t2 = Mathf.Sin(t * (float)Math.PI * 0.5f);
		// Depth 25 draws the real die above the decoy while they overlap. The reset below sets it
		// back to 24.
		sprite[0].depth = 25;
		resultObjs[0].transform.localPosition = Vector3.Lerp(startPosition, endPosition, t);
		resultObjs[1].transform.localPosition = Vector3.Lerp(startPosition2, endPosition, t);
		resultObjs[0].transform.localScale = Vector3.Lerp(startScale, endScale, t);
		resultObjs[1].transform.localScale = Vector3.Lerp(startScale, endScale2, t);
		resultObjs[1].GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, t2);
		// The second phase waits until the real die's x is exactly 0, that is, until the slide has
		// finished.
		if (resultObjs[0].transform.localPosition.x != 0f)
		{
			return;
		}
		// The second phase has its own timer, eased in the same way and clamped to the same 2.5
		// seconds.
		currentLerpTime2 += Time.deltaTime;
		if (currentLerpTime2 > lerpTime)
		{
			currentLerpTime2 = lerpTime;
		}
		tt = currentLerpTime2 / lerpTime;
		tt = Mathf.Sin(tt * (float)Math.PI * 0.5f);
		resultObjs[0].GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
		// Results of 10 or more use the x 50 layout from SetRank and also fade in the tens digit.
		if (GlobalVariables.UpgradeResult >= 10)
		{
			// A level higher than the recorded currentGrade moves the number up from -155 to 85.
			// Any other result moves it down from -95 to -495.
			if (currentGrade < GlobalVariables.UpgradeResult)
			{
				RankNum01Obj.transform.localPosition = Vector3.Lerp(new Vector3(50f, -155f, 0f), new Vector3(50f, 85f, 0f), tt);
				whiteEff.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
			}
			else
			{
				RankNum01Obj.transform.localPosition = Vector3.Lerp(new Vector3(50f, -95f, 0f), new Vector3(50f, -495f, 0f), tt);
				whiteEff.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
			}
			RankNum01Obj.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(0f, 1f, tt);
			RankNum10Obj.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(0f, 1f, tt);
		}
		else
		{
			if (currentGrade < GlobalVariables.UpgradeResult)
			{
				RankNum01Obj.transform.localPosition = Vector3.Lerp(new Vector3(0f, -155f, 0f), new Vector3(0f, 85f, 0f), tt);
				whiteEff.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
			}
			else
			{
				RankNum01Obj.transform.localPosition = Vector3.Lerp(new Vector3(0f, -95f, 0f), new Vector3(0f, -495f, 0f), tt);
				whiteEff.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
			}
			RankNum01Obj.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(0f, 1f, tt);
		}
		// The number stays on screen until it is fully faded in. At that point tt is about 1, so
		// the Lerp(1, 0, tt) calls below set its alpha to about 0.
		if (!(RankNum01Obj.GetComponentInChildren<AnimatedAlpha>().alpha == 1f))
		{
			return;
		}
		if (GlobalVariables.UpgradeResult > 10)
		{
			RankNum01Obj.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
			RankNum10Obj.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
		}
		else
		{
			RankNum01Obj.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
		}
		RankNum01Obj.GetComponentInChildren<AnimatedAlpha>().alpha = Mathf.Lerp(1f, 0f, tt);
		// The reset below happens once, when whiteEff has faded to 0. After that, resultAnimPlaying stops
		// further frames from running until the next roll.
		if (!(whiteEff.GetComponentInChildren<AnimatedAlpha>().alpha == 0f))
		{
			return;
		}
		resultAnimPlaying = false;
		// startPosition shows which side the real die came from, so each die goes back to its own
		// starting slot.
		if (startPosition.x == -120f)
		{
			resultObjs[0].transform.localPosition = new Vector3(-120f, -150f, 0f);
			resultObjs[1].transform.localPosition = new Vector3(120f, -150f, 0f);
		}
		else
		{
			resultObjs[0].transform.localPosition = new Vector3(120f, -150f, 0f);
			resultObjs[1].transform.localPosition = new Vector3(-120f, -150f, 0f);
		}
		resultObjs[0].transform.localScale = new Vector3(2f, 2f, 0f);
		resultObjs[1].transform.localScale = new Vector3(2f, 2f, 0f);
		currentLerpTime = 0f;
		currentLerpTime2 = 0f;
		sprite[0].depth = 24;
		// Redraws the open tab so the labels and prices match the level after the upgrade.
		switch (upgradeType)
		{
		case UpgradeType.ActiveSkill:
			SetActiveSkill();
			break;
		case UpgradeType.EvadeSkill:
			SetEvadeSkill();
			break;
		case UpgradeType.Wingman:
			SetWingman();
			break;
		default:
			DebugEx.LogError("unknown upgrade type");
			return;
		}
		DummyObj.SetActive(value: false);
		Result1Obj_L.SetActive(value: false);
		Result2Obj_L.SetActive(value: false);
	}
}
