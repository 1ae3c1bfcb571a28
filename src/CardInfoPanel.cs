/*
 * Shows a detailed view of one card: girl portrait, plane model, level and stat bars, skills,
 * favour hearts, star row and lock toggle. A caller first stores the key, card data, exp and
 * optional luck through a static UpdateInfo overload. ShowPanel then runs Init to fill the widgets
 * from those statics and spawns a plane model from planeModelUIPrefab, which HidePanel destroys.
 * AnimPlay staggers the base animation, the model slide and the portrait slide, and may raise a
 * tutorial hint on entry. Update counts down the touch-voice cooldown and the random eye-glint
 * timer.
 */
using UnityEngine;
using System.Collections;

public class CardInfoPanel : BasePanel
{
    /// <summary>
    /// Static flags shared with other code. SkipBtnCheck is raised by the skip button before
    /// returning to the previous panel. When GachaResultCheck is set before Start runs, the skip
    /// button is shown.
    /// </summary>
    public static bool SkipBtnCheck = false;
    public static bool GachaResultCheck = false;
    public UITexture bgEffect1;
    public UITexture bgEffect2;
	public UITexture TextureGirl;
	public UILabel LabelPlaneName;
	public UILabel LabelGirlName;
	public UISlider LevelSlider;
	public UILabel LevelValueLabel;
	public UILabel LevelMaxLabel;
	
	public UISlider MainWeaponSlider;
	public UILabel MainWeaponValueLabel;
	public UISlider SubWeaponSlider;
	public UILabel SubWeaponValueLabel;
	public UILabel SubWeaponMaxLabel;
	
	public UISlider EvadeSkillSlider;
	public UILabel EvadeSkillValueLabel;
	public UILabel EvadeSkillMaxLabel;
	
	public UISlider WingmanSlider;
	public UILabel WingmanValueLabel;
	public UILabel WingmanMaxLabel;
	public GameObject WingmanEnableObj;
	public GameObject WingmanDisableObj;

	public UISprite MainWeaponSprite;
	public UISprite SubWeaponSprite;
	
	public UILabel ActiveSkillTitleLabel;
	public UILabel ActiveSkillDescLabel;
	public UILabel ActiveSkillLevelLabel;
	public UILabel PassiveSkillTitleLabel;
	public UILabel PassiveSkillDescLabel;

	public FavHeartAni PassiveFavHeart;
	public FavHeartAni FavHeart;
	public GameObject[] stars;

	private CardInfoPlaneModelSimpleUI planeModelUI = null;
	public Transform planeModelUIPrefab;

	public UISprite ElementalSprite;
	
    public GameObject GirlEyeLightObj;
    public Animation GirlEyeAnimation;
	private float eyeAnimTime = 0.0f;

    public Transform GirlTextureAnchor;

    private readonly string favorabilityOnSpriteName = "ms_love_bt4on";
    private readonly string favorabilityOffSpriteName = "ms_love_bt4off";
    /// <summary>
    /// For example, level 3 with max 5 gives "Lv. 3 (Max 5)".
    /// </summary>
    private readonly string ActiveSkillLevelStrFormat = "Lv. {0} (Max {1})";

    public GameObject titleBackBtnObj;

    public GameObject SkipBtnObj;

	//Lock
	public UIButton buttonLockingBtn;
	public UISprite spriteLockingBtn;

    /// <summary>
    /// Bounds in seconds for the random delay between eye-glint plays.
    /// </summary>
    private static readonly float EyeAnimMin = 5.0f;
    private static readonly float EyeAnimMax = 10.0f;
	/// <summary>
	/// These statics are written by UpdateInfo and read by Init. They persist between openings, so
	/// UpdateInfo must be called with the card to show before ShowPanel.
	/// </summary>
	private static int key = 0;
	private static PlayingCardInfozData cardData = null;
    /// <summary>
    /// Star count at the end of the card's evolve chain. Stars past nStar up to this count are
    /// drawn faded.
    /// </summary>
    private static int maxEvolveStar = 1;
	private static int exp = 0;
    private static int lucky = 0;
    private static bool checkTutorial;

	/// <summary>
	/// The touch voice may play only once this goes below zero. Its initial 0 turns negative on the
	/// first Update, and each play resets it to voiceSoundDelay.
	/// </summary>
	private float voiceRemainTime = 0.0f;
	private float voiceSoundDelay = 0.75f;
	
	protected override void Start()
	{
        if (GachaResultCheck) {
            SkipBtnObj.SetActive(true);
        }
	}

	/// <summary>
	/// On entry the base animation starts, the model slide follows 0.05 s later and the portrait
	/// slide 0.1 s after that; all three are awaited before the optional tutorial hint. On exit the
	/// order is mirrored, so the portrait leaves first. Both paths use planeModelUI, which exists
	/// only between ShowPanel and HidePanel.
	/// </summary>
	protected override IEnumerator AnimPlay(bool forward)
	{
		if(forward)
		{
			Coroutine c1 = StartCoroutine(AnimPlayCopy(forward));
			yield return new WaitForSeconds(0.05f);
			Coroutine c2 = StartCoroutine(planeModelUI.ShowAnim());
			yield return new WaitForSeconds(0.1f);
			Coroutine c3 = StartCoroutine(ShowGirlTextureAnim());
			yield return c1;
			yield return c2;
			yield return c3;
            if (checkTutorial) {
			    CheckTutorial();
            }
		}
		else
		{
			Coroutine c3 = StartCoroutine(HideGirlTextureAnim());
			yield return new WaitForSeconds(0.1f);
			Coroutine c2 = StartCoroutine(planeModelUI.HideAnim());
			yield return new WaitForSeconds(0.05f);
			Coroutine c1 = StartCoroutine(AnimPlayCopy(forward));
			yield return c3;
			yield return c2;
			yield return c1;
		}
	}

	private IEnumerator ShowGirlTextureAnim()
	{
		// The portrait starts 400 units to the right and fully transparent, then tweens to the
		// anchor origin and full alpha over 0.15 s.
		GirlTextureAnchor.localPosition = new Vector3(400.0f, 0.0f, 0.0f);
		TextureGirl.alpha = 0.0f;
		TweenPosition.Begin(GirlTextureAnchor.gameObject, 0.15f, Vector3.zero);
		TweenAlpha.Begin(TextureGirl.gameObject, 0.15f, 1.0f);
		yield return new WaitForSeconds(0.15f);
	}

	private IEnumerator HideGirlTextureAnim()
	{
		TweenPosition.Begin(GirlTextureAnchor.gameObject, 0.15f, new Vector3(400.0f, 0.0f, 0.0f));
		TweenAlpha.Begin(TextureGirl.gameObject, 0.15f, 0.0f);
		yield return new WaitForSeconds(0.15f);
	}
	
	public override void ShowPanel()
	{
		base.ShowPanel();
		
		Init();

        MainMenuPanelManager.Instance.EnableTabBtns(false);

		// Each showing gets a new model UI instance; HidePanel destroys it and nulls the field.
		planeModelUI = ((Transform)Instantiate(planeModelUIPrefab)).GetComponent<CardInfoPlaneModelSimpleUI>();
		planeModelUI.gameObject.SetActive(true);
		planeModelUI.Show(cardData.nPlaneIdx);		
	}

	public override void HidePanel()
    {
        SkipBtnObj.SetActive(false);
		base.HidePanel();

		MainMenuPanelManager.Instance.EnableTabBtns(true);

		planeModelUI.Hide();

		planeModelUI.gameObject.SetActive(false);
		Destroy(planeModelUI.gameObject);
		planeModelUI = null;
	}

	public override IEnumerator ShowPanelPostProcess()
	{
		yield return null;
	}

    /// <summary>
    /// Follows nEvolveIdx links from the current card until it reaches a card with no evolution and
    /// takes that card's nStar. For example, a 3-star card that evolves to a 4-star and then a
    /// 5-star with nEvolveIdx -1 yields 5. The walk stops after 20 steps. If a lookup returns null
    /// or the cap is hit, maxEvolveStar keeps its previous static value.
    /// </summary>
    private static void __FindMaxEvolvStar()
    {
        PlayingCardInfozData mycardData = cardData;
        int count = 0;
        while (mycardData != null && count < 20)
        {
            ++count;
            if (mycardData.nEvolveIdx > -1)
            {
                mycardData = GameData.playingCards.GetPlayingCard(mycardData.nEvolveIdx);
            }
            else
            {
                maxEvolveStar = mycardData.nStar;
                break;
            }
        }
    }

	/// <summary>
	/// This overload resets lucky to 0, so Init falls back to the owned card's luck or the card's
	/// initial luck. The other overload passes luck that Init shows when it is positive.
	/// </summary>
	public static void UpdateInfo(int _key, PlayingCardInfozData _cardData, int _exp, bool _checkTutorial = false)
	{
		key = _key;
		cardData = _cardData;
		exp = _exp;
        checkTutorial = _checkTutorial;
        lucky = 0;
        __FindMaxEvolvStar();
	}
    public static void UpdateInfo(int _key, PlayingCardInfozData _cardData, int _exp, int lucky, bool _checkTutorial = false)
    {
        key = _key;
        cardData = _cardData;
        exp = _exp;
        checkTutorial = _checkTutorial;
        CardInfoPanel.lucky = lucky;
        __FindMaxEvolvStar();
    }

	private void Init()
	{
		// Starts the voice download here so the touch voice can be loaded later.
		ResourceManager.Instance.DownloadVoice(GameData.girls.voiceFileName(cardData.nGirlIdx));
		
		TextureGirl.mainTexture = null;
		TextureGirl.mainTexture = ResourceManager.Instance.LoadGirlTexture(cardData.szGirlTexture);

		GirlTextureInfozData texInfoData = GameData.girlTextures.GetGirlTexture(cardData.szGirlTexture);
		if(texInfoData == null)
		{
			GirlEyeLightObj.SetActive(false);
		}
		else
		{
			int eyeX = texInfoData.nEye_X;
			int eyeY = texInfoData.nEye_Y;
			// An eye position of (0,0) means no glint. Otherwise Y is negated to place the glint
			// in local UI space, and eyeAnimTime 2 makes the first glint play about 2 s after
			// opening.
			if(eyeX == 0 && eyeY == 0)
			{
				GirlEyeLightObj.SetActive(false);
			}
			else
			{
				GirlEyeLightObj.transform.localPosition = new Vector3(eyeX, -eyeY, 0.0f);
				GirlEyeLightObj.SetActive(true);
				eyeAnimTime = 2.0f;
			}
		}

		// The level comes from exp and is capped by nMaxLevel; level 30 of 60 gives a slider value
		// of 0.5.
		int level = GameData.levels.GetLevel(exp, cardData.nMaxLevel);

		LevelValueLabel.text = level.ToString();
		LevelSlider.value = (float)level / (float)cardData.nMaxLevel;
		LevelMaxLabel.text = string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), cardData.nMaxLevel);

		// The bar shows current damage over damage at max level; 150 of 300 gives 0.5.
		int mainWeaponValue = GameData.playingCards.GetDamage(cardData.nIdx, level);
		int mainWeaponMaxValue = GameData.playingCards.GetDamage(cardData.nIdx, cardData.nMaxLevel);
		float mainWeaponSliderValue = (float) mainWeaponValue / (float)mainWeaponMaxValue;
		MainWeaponSlider.value = mainWeaponSliderValue;
		MainWeaponValueLabel.text = mainWeaponValue.ToString();
		
        // Luck priority: an explicit lucky above 0, then the owned card's luck, then the card's
        // initial luck. userCard is null when key has no owned card.
        UserCardData userCard = UserData.Instance.GetCard(key);
        int subWeaponValue = lucky;
        if (subWeaponValue <= 0)
            subWeaponValue = userCard != null ? userCard.lucky : GameData.playingCards.GetInitLucky(cardData.nIdx);
		
		if(userCard != null)
		{
			LockCard(userCard.locking);
		}
		else
		{
			LockCard(false);
		}

        SubWeaponValueLabel.text = subWeaponValue.ToString();
        SubWeaponSlider.value = (float)subWeaponValue / (float)cardData.nMaxLuck;
        SubWeaponMaxLabel.text = string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), cardData.nMaxLuck);

        // A card with no owned entry shows evade level 1; the max level depends on the card's star
        // count.
        int evadeSkillLevel = userCard != null ? userCard.evadeSkillLevel : 1;
        int evadeSkillMaxLevel = GameData.UpgradeEvadeSkillCosts.MaxLevel(cardData.nStar);
        EvadeSkillSlider.value = (float)evadeSkillLevel / (float)evadeSkillMaxLevel;
        EvadeSkillValueLabel.text = evadeSkillLevel.ToString();
        EvadeSkillMaxLabel.text = string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), evadeSkillMaxLevel);

        // The wingman bar is filled only for an owned card whose wingman has nIdx >= 0. Otherwise
        // the labels are blanked and the disabled object is shown.
        if (userCard != null && userCard.wingman != null && userCard.wingman.nIdx >= 0)
        {
            int wingmanLevel = userCard.wingman.nLevel;
            int wingmanMaxLevel = GameData.UpgradeWingmanCosts.MaxLevel(cardData.nStar);
            WingmanSlider.value = (float)wingmanLevel / (float)wingmanMaxLevel;
            WingmanValueLabel.text = wingmanLevel.ToString();
            WingmanMaxLabel.text = string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), wingmanMaxLevel);
            WingmanEnableObj.SetActive(true);
            WingmanDisableObj.SetActive(false);
        }
        else
        {
            WingmanSlider.value = 0f;
            WingmanValueLabel.text = string.Empty;
            WingmanMaxLabel.text = string.Empty;
            WingmanEnableObj.SetActive(false);
            WingmanDisableObj.SetActive(true);
        }

		MainWeaponSprite.spriteName = string.Format("ms_icon_weapon{0}", cardData.nType);
		SubWeaponSprite.spriteName = string.Format("ms_icon_sub_weapon{0}", cardData.nSubWeapon);
		
		LabelPlaneName.text = LanguageData.CardName(cardData.nName_Idx);
		LabelGirlName.text = LanguageData.GirlName(cardData.nGirlIdx);
		
		// 스킬 정보를 출력해준다.
		ActiveSkillInfozData activeSkillData = GameData.activeSkills.GetActiveSkill(cardData.nActiveSkillIdx);
		if(activeSkillData != null)
		{
			ActiveSkillTitleLabel.text = 
				string.Format(LanguageData.UIString(LanguageKey.CardInfo_ActiveSkillTitle_Format), 
				LanguageData.ActiveSkillNameString(activeSkillData.nIdx));
			
			int damage = (int) GameData.activeSkills.GetDamage(activeSkillData.nIdx,
				cardData.nBaseLevel, level);
			string activeSkillDesc = LanguageData.ActiveSkillDescString(activeSkillData.nIdx);
            // Only the first line of the active skill description is shown.
            ActiveSkillDescLabel.text = activeSkillDesc.Split('\n')[0];

            int activeSkillLevel = userCard != null ? userCard.activeSkillLevel : 1;
            int activeSkillMaxLevel = GameData.UpgradeActiveSkillCosts.MaxLevel(cardData.nStar);
            ActiveSkillLevelLabel.text = string.Format(ActiveSkillLevelStrFormat, activeSkillLevel, activeSkillMaxLevel);
		}
		else
		{
			ActiveSkillTitleLabel.text = 
				string.Format(LanguageData.UIString(LanguageKey.CardInfo_ActiveSkillTitle_Format), 
				LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None));
			ActiveSkillDescLabel.text = LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None);
            ActiveSkillLevelLabel.text = string.Empty;
		}
		
        // Passive skill text and hearts appear only for girls listed in AvailableGirls. Other
        // girls get greyed "none" text and both hearts hidden.
        bool girlFavor = GameData.girlEvents.AvailableGirls.Contains(cardData.nGirlIdx);
        PassiveSkillInfozData passiveSkillData = GameData.passiveSkillInfoz.GetPassiveSkill(cardData.nPassiveSkillIdx1);
		if(girlFavor)
		{
			if(passiveSkillData != null)
			{
				PassiveSkillTitleLabel.text = 
					string.Format(LanguageData.UIString(LanguageKey.CardInfo_PassiveSkillTitle_Format), 
					LanguageData.PassiveSkillNameString(passiveSkillData.nStringIdx));
				PassiveSkillDescLabel.text = LanguageData.PassiveSkillDescString(passiveSkillData.nStringIdx);
			}
			else
			{
				PassiveSkillTitleLabel.text = 
					string.Format(LanguageData.UIString(LanguageKey.CardInfo_PassiveSkillTitle_Format), 
					LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None));
				PassiveSkillDescLabel.text = LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None);
			}
			
			// The grade stays 0 when the player has no entry for the girl. The passive is lit only
			// at grade 4 or more, and PassiveFavHeart always shows 4 as the required level.
			int favGrade = 0;
			int maxFavGrade = 4;
			if(UserData.Instance.Girls.ContainsKey(cardData.nGirlIdx))
			{
				favGrade = GameData.girlFavorabilties.GetGrade(UserData.Instance.Girls[cardData.nGirlIdx].nFavor);
			}
			if(favGrade >= maxFavGrade)
			{
				PassiveSkillDescLabel.color = Color.white;
				PassiveSkillTitleLabel.color = new Color(1.0f, 1.0f, 0.36f);
				PassiveFavHeart.Enable();
			}
			else
			{
				PassiveSkillDescLabel.color = Color.gray;
				PassiveSkillTitleLabel.color = new Color(0.5f, 0.5f, 0.18f);
				PassiveFavHeart.Disable();
			}
			
			FavHeart.SetLevel(favGrade);
			FavHeart.gameObject.SetActive(true);
			
			PassiveFavHeart.SetLevel(maxFavGrade);
			PassiveFavHeart.gameObject.SetActive(true);
		}
		else
		{
			PassiveSkillTitleLabel.text = 
				string.Format(LanguageData.UIString(LanguageKey.CardInfo_PassiveSkillTitle_Format), 
				LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None));
			PassiveSkillDescLabel.text = LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None);
			
			PassiveSkillDescLabel.color = Color.gray;
			PassiveSkillTitleLabel.color = new Color(0.5f, 0.5f, 0.18f);
			FavHeart.gameObject.SetActive(false);
			PassiveFavHeart.gameObject.SetActive(false);
		}
		
		// Stars are shown up to max(nStar, maxEvolveStar), and the rest are hidden. Sprite: tag 0
		// picks by nSubStar (2 gives star3, 3 gives star4, anything else star2), tag 4 gives
		// star3, tag 5 gives star4, and other tags give star2. For example, nStar 3 with
		// maxEvolveStar 5 shows 3 opaque stars and 2 at alpha 0.3.
		for (int i = 0; i < stars.Length; i++)
		{
            if (i < Mathf.Max(cardData.nStar, maxEvolveStar))
			{
                if (cardData.nTag == 0) {
                    switch (cardData.nSubStar) {
                        case 2:
                            stars[i].GetComponent<UISprite>().spriteName = "star3";
                            break;
                        case 3:
                            stars[i].GetComponent<UISprite>().spriteName = "star4";
                            break;
                        default:
                            stars[i].GetComponent<UISprite>().spriteName = "star2";
                            break;
                    }
                }
                else if (cardData.nTag == 4) {
                    stars[i].GetComponent<UISprite>().spriteName = "star3";
                }
                else if (cardData.nTag == 5) {
                    stars[i].GetComponent<UISprite>().spriteName = "star4";
                }
                else {
                    stars[i].GetComponent<UISprite>().spriteName = "star2";
                }
                if (i < cardData.nStar)
                    stars[i].GetComponent<UISprite>().alpha = 1f;
                else
                    stars[i].GetComponent<UISprite>().alpha = 0.3f;
				stars[i].SetActive(true);
			}
			else
			{
				stars[i].SetActive(false);
			}
		}
		
		ElementalSprite.spriteName = ElementalHelper.ElementalBallSpriteName((Elemental)cardData.nElementalType);

        // The background effects are shown only for tag 0 cards with nSubStar of 3 or more.
        if (cardData.nTag == 0 && cardData.nSubStar >= 3) {
            bgEffect1.gameObject.SetActive(true);
            bgEffect2.gameObject.SetActive(true);
        } else {
            bgEffect1.gameObject.SetActive(false);
            bgEffect2.gameObject.SetActive(false);
        }
	}
	
	public void PlayGirlTouchVoiceSound()
	{
		if (cardData == null) return;
		
		// Plays only after the cooldown has expired, then restarts the 0.75 s cooldown.
		if(voiceRemainTime < 0.0f)
		{
			AudioClip clip = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(cardData.nGirlIdx), AudioManager.TouchVoicePostFix());
			AudioManager.Instance.playVoiceSound(clip, 2.0f);
			
			voiceRemainTime = voiceSoundDelay;
		}
	}
	
	protected override void Update()
	{
		// Each timer counts down only while it is non-negative.
		if(voiceRemainTime >= 0.0f)
		{
			voiceRemainTime -= Time.deltaTime;
		}
		
		if (eyeAnimTime >= 0.0f)
		{
			eyeAnimTime -= Time.deltaTime;
			// The eye timer fires when it drops below zero while the glint is active, then rearms
			// for 5–10 s. If the glint is inactive at that moment, the timer stays negative and
			// stops until Init sets it again.
			if (eyeAnimTime < 0.0f && GirlEyeLightObj.activeSelf)
			{
				GirlEyeAnimation.Play();
				eyeAnimTime = Random.Range(EyeAnimMin, EyeAnimMax);
			}
		}
	}

	public void CheckTutorial()
	{
		// Only on tutorial step 2 during mission 1, and it points at the title back button without
		// a callback.
		if(TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1)
		{
			TutorialUI.Instance.AddTutorial(
					new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_6_2),
									 titleBackBtnObj, new Vector3(0.0f, 80.0f, 0.0f), null));
		}
    }

    public void OnClickedPrevBtn() {
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

    public void OnClickedSkipBtn() {
        SkipBtnCheck = true;
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

	#region Locking
	/// <summary>
	/// The lock state flips locally and the icon updates before the request is sent. On a
	/// successful reply whose nIdx matches the card's invenIdx, the server's bLocking is adopted.
	/// On failure, or when the reply is not a MSGSM_CardLocking, the local flip is reversed. A key
	/// with no owned card does nothing.
	/// </summary>
	public void OnClickedLocking()
	{
		UserCardData userCard = UserData.Instance.GetCard(key);
		if(userCard == null)
			return;
		if(userCard.locking)
			userCard.locking = false;
		else
			userCard.locking = true;
		
		LockCard(userCard.locking);
		
		NetworkManager.CardLocking(key, userCard.locking, 
			delegate(Protocol p) {
				MSGSM_CardLocking msg = p as MSGSM_CardLocking;
				if(msg != null && msg.MSGHeader.bResult)
				{
					if(msg.m_Data.nIdx == userCard.invenIdx)
					{
						userCard.locking = msg.m_Data.bLocking;
						LockCard(userCard.locking);
					}
				}
				else
				{
					userCard.locking = !userCard.locking;
					LockCard(userCard.locking);
				}
			});
	}
	
	public void LockCard(bool locking)
	{
		// lock_00 marks a locked card and lock_01 an unlocked one; both the button's normal sprite
		// and the separate sprite are set.
		if(locking)
		{
			buttonLockingBtn.normalSprite = "lock_00";//locking
			spriteLockingBtn.spriteName = "lock_00";
		}
		else
		{
			buttonLockingBtn.normalSprite = "lock_01";//unlock
			spriteLockingBtn.spriteName = "lock_01";
		}
	}
	#endregion
}
