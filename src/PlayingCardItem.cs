/*
 * Drives one card slot in a card list UI, filling its sprites, labels, stars and overlays from a
 * PlayingCardInfozData record and reacting to taps. Init is the main entry: it stores the card,
 * picks elemental layer sprites, tweens, stars, weapon icons and tag text, then resets the
 * long-touch state. InitRemove instead turns the slot into an empty "remove" entry. Every frame
 * Update drives the radial fill effect on elemental layer 3, the periodic favourite-girl frame
 * animation, long-press detection and a hard-mission sortie overlay. Awake must run before Init so
 * the character and model sprites have their atlases.
 */
using UnityEngine;
using System;


public class PlayingCardItem : MonoBehaviour
{
	public UILabel LabelLevel;
    public UILabel leaderLabel;
	public UISprite sprite;
    public UISprite background;
    public GameObject activeObj;
    public GameObject removeObj;

    public UISprite selectSprite;
    public UISprite disableSprite;
    public UISprite halfDisableSprite;
    public UISprite deadSprite;

    /// <summary>
    /// Level label colours: yellow when the card is at its max level, white below it, green when
    /// the label shows a sort value instead of the level.
    /// </summary>
    Color maxLevelColor = Color.yellow;
    Color basicLevelColor = Color.white;
    Color VariableColor = Color.green;

    public UISprite[] ElementalSprites;
    public UISprite CharSprite;
    public UISprite PartySprite;
    public UISprite LockingSprite;
    public UISprite ModelSprite;
    public GameObject WeaponType;
    public GameObject StarObjects;
    public GameObject[] stars;
    public UISprite selectedNumSprite;
    public UILabel selectedNumLabel;

    public UISprite weaponSprite;
    public UISprite subWeaponSprite;

    public UISpriteAnimation favGirlSpriteAnim;

    /// <summary>
    /// Set by Init for favourite girls; Update only plays the frame animation while this is true,
    /// and favGirlFramePlayTime is the delay in seconds before the next play.
    /// </summary>
    bool isPlayFavGirlFrameAnim = false;
    float favGirlFramePlayTime = 0f;

    public UILabel NowExploreLabel;
    public UILabel TagLabel;

	int exp;
	int level;
	int key;
    bool locking;
    
    PlayingCardInfozData cardData;

	static readonly string levelFormat = "Lv.{0}";
	static readonly string strMax = "MAX";

    /// <summary>
    /// tickTime counts seconds toward favGirlFramePlayTime; prevAlpha is layer 3's alpha from the
    /// previous frame, used to tell whether it is rising or falling.
    /// </summary>
    float tickTime = 0f;
    float prevAlpha = 0f;

	/// <summary>
	/// Assigns the atlases once, so the spriteName values set later in Init resolve against them.
	/// </summary>
	void Awake()
	{
        // Char        
        if (CharSprite != null) {
            CharSprite.atlas = ResourceManager.Instance.LoadAtlas ("CardIcon");
		}

        if (ModelSprite != null) {
            ModelSprite.atlas = ResourceManager.Instance.LoadAtlas("ModelsIcon");
        }
	}

    /// <summary>
    /// Total pointer movement allowed during a press before long-press timing stops, in the units
    /// Input.mousePosition uses.
    /// </summary>
    static readonly float pressDistMax = 5f;

    /// <summary>
    /// Sprite name for elemental layer i (0 to 3), built from the first letter of the elemental's
    /// upper-cased name; None falls back to Purple, so layer 0 of a plain card gives "card_P_2".
    /// Secret cards use star-numbered frame and background names, for example star 2 gives
    /// "card_secret_frame_2". Any index above 3 gives an empty name.
    /// </summary>
    string ElementalSpriteName(int i, Elemental elemental, bool favGirl, int tag, int star, int subStar) {
        if (elemental == Elemental.None) elemental = Elemental.Purple;
        if(i == 0) {
            if( tag == (int)eCardTag.SECRET ) return string.Format("card_secret_frame_{0}", star);
            if( favGirl ) return string.Format("scard_{0}_2", elemental.ToString().ToUpper()[0]);
            return string.Format("card_{0}_2", elemental.ToString().ToUpper()[0]);
        }
        else if(i == 1) {
            if( tag == (int)eCardTag.SECRET ) return string.Format("card_secret_bg_{0}", star);;
            return string.Format("card_{0}_1", elemental.ToString().ToUpper()[0]);
        }
        else if(i == 2) {
            if( tag == (int)eCardTag.SECRET ) return string.Empty;
            return string.Format("card_{0}_3", elemental.ToString().ToUpper()[0]);
        }
        else if(i == 3) {
            if( tag == (int)eCardTag.SECRET ) return "card_secret_bg_eff_1";
            // Only tag 0 cards with a sub-star of 3 or more get this effect; Init applies the same
            // test when it hides layer 2 and fills layer 3.
            if( tag == 0 && subStar >= 3) return "card_power_bg_eff1";

            return string.Empty;
        }
        return string.Empty;        
    }

    /// <summary>
    /// Looks the card up again by index and returns an empty name when the lookup fails.
    /// </summary>
    string CharSpriteName( int infoIdx ) {
        PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(infoIdx);
        if(cardData == null) return string.Empty;
        return string.Format("icon_{0}", cardData.szGirlTexture);
    }

    /// <summary>
    /// The model sprite name is the index in brackets, for example 12 gives "[12]".
    /// </summary>
    string ModelSpriteName(int infoIdx)
	{
		return string.Format("[{0}]", infoIdx);
	}

    /// <summary>
    /// Type 3 gives "ms_icon_weapon3"; sub weapons use the "ms_icon_sub_weapon" prefix the same
    /// way.
    /// </summary>
    string WeaponSpriteName(int type)
    {
        return string.Format("ms_icon_weapon{0}", type);
    }

    string SubWeaponSpriteName(int type)
    {
        return string.Format("ms_icon_sub_weapon{0}", type);
    }

	public int Level 
	{
		get{
			return level;
		}
	}

	public int Key 
	{
		get{
			return key;
		}
	}

	public int Exp 
	{
		get {
			return exp;
		}
	}

    public bool Locking
    {
        get
        {
            return locking;
        }
    }

    public PlayingCardInfozData CardData
    {
        get
        {
            return cardData;
        }
    }

    /// <summary>
    /// Calculated on each read from the stored card index and current level; cardData must be set,
    /// so an empty or removed slot cannot be read.
    /// </summary>
    public int Damage
    {
        get
        {
            return GameData.playingCards.GetDamage(cardData.nIdx, level);
        }
    }

	/// <summary>
	/// Shows "Lv.MAX" in yellow once level reaches nMaxLevel and clamps the level field back to
	/// that max, for example level 55 with max 50 becomes 50. Below max it shows, say, "Lv.12" in
	/// white. Secret cards hide the label but still have its text set.
	/// </summary>
	public void SetLevelLabel()
	{
        if(cardData == null ) {
            LabelLevel.text = string.Empty;
            return;
        }
		if(cardData.nTag == (int)eCardTag.SECRET) {
            LabelLevel.gameObject.SetActive(false);
        } else {
            LabelLevel.gameObject.SetActive(true);
        }
        
        if(cardData.nMaxLevel <= level) {
			level =  cardData.nMaxLevel;
			LabelLevel.text = string.Format(levelFormat, strMax);
            LabelLevel.color = maxLevelColor;
		} else {
			LabelLevel.text = string.Format(levelFormat, level);
            LabelLevel.color = basicLevelColor;
		}
	}
    

	/// <summary>
	/// Rebuilds the slot for a card with the given key and exp; a null cardData leaves the active
	/// part hidden and the level text empty. The key, exp and locking fields are stored only at the
	/// end, after the visuals, and InitLongTouch then re-enables long-press.
	/// </summary>
	public void Init(int key, PlayingCardInfozData cardData, int exp = 0, bool aLocking = false)
	{
        this.cardData = cardData;
        isPlayFavGirlFrameAnim = false;

        if (removeObj != null) removeObj.SetActive(false);

        background.gameObject.SetActive(true);

        if (halfDisableSprite != null) halfDisableSprite.gameObject.SetActive(false);
        if (disableSprite != null) disableSprite.gameObject.SetActive(false);

        SetLocking(aLocking);

        if (cardData == null) {
            LabelLevel.text = string.Empty;
            activeObj.SetActive (false);
            selectSprite.gameObject.SetActive (false);
        } else {
            // The level comes from exp capped by the card's max level; SetLevelLabel later formats
            // it.
            level = GameData.levels.GetLevel(exp, cardData.nMaxLevel);
            activeObj.SetActive(true);

            if(GameData.GirlListInfoz.IsFavGirl(this.cardData.nGirlIdx)) {                
                isPlayFavGirlFrameAnim = true;
            }

            // All layers get a sprite name, but only layers 2 and 3 have their visibility and
            // tweens changed here. Layer 3 is the effect layer whose fill Update drives from its
            // alpha.
            for(int i = 0; i < ElementalSprites.Length; i++) {
                
                ElementalSprites[i].spriteName = ElementalSpriteName(i, (Elemental)cardData.nElementalType, isPlayFavGirlFrameAnim, cardData.nTag, cardData.nStar, cardData.nSubStar);
                if(i == 2) {
                    if(cardData.nTag == (int)eCardTag.SECRET) {
                        if(ElementalSprites[i] && ElementalSprites[i].gameObject) ElementalSprites[i].gameObject.SetActive(true);
                    } else if(cardData.nTag == 0 && cardData.nSubStar >= 3){
                        if(ElementalSprites[i] && ElementalSprites[i].gameObject) ElementalSprites[i].gameObject.SetActive(false);
                    } else {
                        if(ElementalSprites[i] && ElementalSprites[i].gameObject) ElementalSprites[i].gameObject.SetActive(true);
                    }
                } else if(i == 3) {
                    if(cardData.nTag == (int)eCardTag.SECRET) {
                        ElementalSprites[i].gameObject.SetActive(true);
                        ElementalSprites[i].type = UISprite.Type.Simple;
                        ElementalSprites[i].fillAmount = 1f;
                        TweenAlpha tweenAlpha = ElementalSprites[i].gameObject.GetComponent<TweenAlpha>();
                        if(tweenAlpha != null) {
                            // The alpha pulse range grows with star count: 1 star pulses 0.08 to
                            // 0.35, 2 stars 0.2 to 0.48, 3 or more 0.35 to 0.6. The random
                            // duration keeps neighbouring cards out of step.
                            if(cardData.nStar == 1) {
                                tweenAlpha.from = 0.08f;
                                tweenAlpha.to = 0.35f;
                            } else if(cardData.nStar == 2) {
                                tweenAlpha.from = 0.2f;
                                tweenAlpha.to = 0.48f;
                            } else {
                                tweenAlpha.from = 0.35f;
                                tweenAlpha.to = 0.6f;
                            }
                            tweenAlpha.duration = UnityEngine.Random.Range(0.75f, 1.24f);
                        }
                    } else if(cardData.nTag == 0 && cardData.nSubStar >= 3){
                        ElementalSprites[i].gameObject.SetActive(true);
                        // A Radial180 fill lets Update sweep the effect with fillAmount, which it
                        // copies from the 0 to 1 alpha tween.
                        ElementalSprites[i].type = UISprite.Type.Filled;
                        ElementalSprites[i].fillDirection = UISprite.FillDirection.Radial180;
                        TweenAlpha tweenAlpha = ElementalSprites[i].gameObject.GetComponent<TweenAlpha>();
                        if(tweenAlpha != null) {
                            tweenAlpha.from = 0;
                            tweenAlpha.to = 1f;
                            tweenAlpha.duration = 1f + UnityEngine.Random.Range(-0.2f,0.2f);
                        }                        
                    } else {
                        ElementalSprites[i].gameObject.SetActive(false);
                    }
                }
            }

            CharSprite.spriteName = CharSpriteName (cardData.nIdx);
            
            if (ModelSprite != null) {
                ModelSprite.spriteName = ModelSpriteName(cardData.nPlaneIdx);
                // Secret cards show a narrower model centred on the slot with a ping-pong swing of
                // -10 to 10 degrees on z; a TweenRotation is added if missing and restarted from
                // the beginning each Init.
                if(cardData.nTag == (int)eCardTag.SECRET) {
                    ModelSprite.width = 72;
                    ModelSprite.height = 104;
                    ModelSprite.gameObject.transform.localPosition = new Vector3(0,0,0);
                    TweenRotation tweenRotation = ModelSprite.gameObject.GetComponent<TweenRotation>();
                    if(tweenRotation == null) {
                        tweenRotation = ModelSprite.gameObject.AddComponent<TweenRotation>();
                    }
                    tweenRotation.from.z = -10;
                    tweenRotation.to.z = 10;
                    tweenRotation.duration = UnityEngine.Random.Range(0.75f, 1.24f);
                    tweenRotation.style = UITweener.Style.PingPong;
                    tweenRotation.ResetToBeginning();
                    tweenRotation.enabled = true;
                } else {
                    ModelSprite.width = 110;
                    ModelSprite.height = 86;
                    ModelSprite.gameObject.transform.localPosition = new Vector3(0,-24,0);
                    // Other cards use the wider model 24 units lower, and any swing left over from
                    // an earlier secret card is stopped.
                    TweenRotation tweenRotation = ModelSprite.gameObject.GetComponent<TweenRotation>();
                    if(tweenRotation != null) {
                        tweenRotation.enabled = false;
                    } 
                }
            }

            if(cardData.nTag == (int)eCardTag.SECRET) {
                if(WeaponType != null) WeaponType.SetActive(false);
            } else {
                if(WeaponType != null) WeaponType.SetActive(true);
                if(weaponSprite != null) weaponSprite.spriteName = WeaponSpriteName(cardData.nType);
                if(subWeaponSprite != null) subWeaponSprite.spriteName = SubWeaponSpriteName(cardData.nSubWeapon);
            }

            SetLevelLabel();

            // nStar must not exceed stars.Length. Star sprites depend on the tag: tag 0 picks by
            // sub-star (2 or 3 give card_star2 or card_star3, others card_star), tags 4 and 5
            // always use card_star2 and card_star3.
            for(int i = 0; i < cardData.nStar; i++)
            {
                stars[i].gameObject.SetActive(true);
                if(cardData.nTag == 0)
                {
                    switch(cardData.nSubStar) {
                        case 2:
                        {
                          stars[i].GetComponent<UISprite>().spriteName = "card_star2";
                          break;    
                        }
                        case 3:
                        {
                          stars[i].GetComponent<UISprite>().spriteName = "card_star3";
                          break;
                        }
                        default: {
                          stars[i].GetComponent<UISprite>().spriteName = "card_star";
                          break;
                        }
                    }
                }
                else if(cardData.nTag == 4)
                {
                    stars[i].GetComponent<UISprite>().spriteName = "card_star2";
                }
                else if(cardData.nTag == 5)
                {
                    stars[i].GetComponent<UISprite>().spriteName = "card_star3";
                }
                else {
                    stars[i].GetComponent<UISprite>().spriteName = "card_star";
                }
            }
            if(cardData.nTag == (int)eCardTag.SECRET) {
                if(StarObjects != null) StarObjects.SetActive(false);
            } else {
                if(StarObjects != null) StarObjects.SetActive(true);

                // Hides the stars past nStar, for example nStar 3 with 5 slots hides slots 3 and
                // 4; secret cards hide the whole star group instead.
                for(int i = cardData.nStar; i < stars.Length; i++)
                {
                    stars[i].gameObject.SetActive(false);
                }
            }

            if(selectedNumSprite != null) selectedNumSprite.gameObject.SetActive(false);
            
            // Uses the key parameter here because the key field is not updated until the end of
            // Init.
            SetParty(UserData.Instance.IsCardInFormation(key));

            if(favGirlSpriteAnim != null) {
                favGirlSpriteAnim.gameObject.SetActive(false);
                favGirlSpriteAnim.loop = false;
                // The int overload of Random.Range excludes its upper bound, so the first
                // animation waits 3 or 4 seconds.
                favGirlFramePlayTime = UnityEngine.Random.Range(3,5);
            }
             
            if (NowExploreLabel != null) {
                if(UserData.Instance.ExploreCards.Contains(key)) {
                    NowExploreLabel.text = LanguageData.UIString(LanguageKey.Card_ExploreNow_Label);
                    NowExploreLabel.gameObject.SetActive(true);
                } else {
                    NowExploreLabel.gameObject.SetActive(false);
                }
            }

            // Tags 1, 2, 4 and 5 map to a localized label; any other tag, secret cards included,
            // clears the text.
            if (TagLabel != null) {
                if(cardData.nTag == 1) {
                    TagLabel.text = LanguageData.UIString(LanguageKey.Card_ForUpgrade_Label);
                } else if ( cardData.nTag == 2 ) {
                    TagLabel.text = LanguageData.UIString(LanguageKey.Card_ForSale_Label);
                } else if ( cardData.nTag == 4 || cardData.nTag == 5) {
                    TagLabel.text = LanguageData.UIString(LanguageKey.Card_ForMaterial_Label);
                } else {
                    TagLabel.text = string.Empty;
                }
            }
        }

        this.key = key;
		this.exp = exp;
        locking = aLocking;

        InitLongTouch ();
	}

	/// <summary>
	/// Turns the slot into the empty "remove" entry: no card, key -1, exp 0, card visuals hidden
	/// and removeObj shown. Update's long-press check returns at once while cardData is null.
	/// </summary>
	public void InitRemove()
	{
        cardData = null;
        isPlayFavGirlFrameAnim = false;
		key = -1;
		exp = 0;

		activeObj.SetActive (false);
        background.gameObject.SetActive (false);
        selectSprite.gameObject.SetActive (false);

        if (removeObj != null) removeObj.SetActive (true);
	}

    /// <summary>
    /// True only while removeObj exists and is active, that is, after InitRemove and before the
    /// next Init.
    /// </summary>
    public bool IsRemove {
        get { return removeObj != null ? removeObj.activeSelf : false; }
    }

    public void SetParty(bool party)
    {
        if (PartySprite != null) {
            PartySprite.gameObject.SetActive(party);
        }
    }

	/// <summary>
	/// Takes the level from GameData.levels.GetLevel(exp) without a max argument; SetLevelLabel
	/// then clamps it to nMaxLevel when it reaches that max.
	/// </summary>
	public void SetExp (int exp)
	{
		level = GameData.levels.GetLevel (exp);
		this.exp = exp;

        SetLevelLabel();
	}

	/// <summary>
	/// Swaps the level label for the value the list is sorted by, in green: damage, resale price or
	/// enchant exp. Any other sort type restores the level label. Empty slots are left untouched
	/// and not activated.
	/// </summary>
	public void SetSortType (PlayingCardSortType sortType)
	{
		if (cardData == null)
			return;
		
		if (sortType == PlayingCardSortType.Attack) {
			LabelLevel.text = Damage.ToString ();
			LabelLevel.color = VariableColor;
		} 
		else if (sortType == PlayingCardSortType.SalePrice) {
			LabelLevel.text = cardData.nResalePrice.ToString ();
			LabelLevel.color = VariableColor;
		}
        else if (sortType == PlayingCardSortType.EnchantExp)
        {
            LabelLevel.text = cardData.nExp.ToString();
            LabelLevel.color = VariableColor;
        }
		else {
			SetLevelLabel();
		}

		gameObject.SetActive (true);
	}

    /// <summary>
    /// Runs each frame: layer 3 fill, favourite-girl animation timing, long-press detection, then
    /// the hard-mission sortie overlay.
    /// </summary>
    void Update()
    {
        if (ElementalSprites.Length > 3 && ElementalSprites[3].gameObject.activeSelf) {
            // While the alpha tween rises the fill is inverted, so the radial sweep runs one way
            // going up and the other going down; for example alpha 0.3 then 0.4 sets invert true.
            // fillAmount then follows alpha.
            if(prevAlpha < ElementalSprites[3].alpha) {
                ElementalSprites[3].invert = true;                
            } else {
                ElementalSprites[3].invert = false;
            }
            prevAlpha = ElementalSprites[3].alpha;
            ElementalSprites[3].fillAmount = ElementalSprites[3].alpha;
        }

        tickTime += Time.deltaTime;
        // Once the wait is over the animation is shown and played. Because loop is off it stops by
        // itself; the next frame that sees it stopped rewinds and hides it, resets the timer and
        // picks a new 3 or 4 second wait.
        if(tickTime >= favGirlFramePlayTime && isPlayFavGirlFrameAnim && favGirlSpriteAnim != null) {
            if(favGirlSpriteAnim.gameObject.activeSelf) {
                if(!favGirlSpriteAnim.isPlaying) {
                    favGirlSpriteAnim.ResetToBeginning();
                    favGirlSpriteAnim.Pause();
                    favGirlSpriteAnim.gameObject.SetActive(false);
                    tickTime = 0;
                    favGirlFramePlayTime = UnityEngine.Random.Range(3,5);
                }
            } else {
                favGirlSpriteAnim.gameObject.SetActive(true);
                favGirlSpriteAnim.Play();
            }
        }

        UpdateLongTouch();
        // Only while the next panel is one of the formation or wingman panels in a hard mission
        // with stage data: cards that cannot sortie get the full disable overlay, or the half one
        // when disableSprite is unassigned. This is checked again each frame, so it overrides
        // SetEnable overlays there.
        if (MainMenuPanelManager.Instance.NextPanel == PanelNames.PANEL_FORMATION_SELECT
            || MainMenuPanelManager.Instance.NextPanel == PanelNames.PANEL_FORMATIONFLIGHT
            || MainMenuPanelManager.Instance.NextPanel == PanelNames.PANEL_FRIENDS_WINGMAN_LIST)
        {
            if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
            {
                if (GlobalVariables.Instance.stageInfozData != null)
                {
                    if (!InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, cardData))
                    {
                        if (disableSprite != null) disableSprite.gameObject.SetActive(true);
                        else if (halfDisableSprite != null) halfDisableSprite.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (disableSprite != null) disableSprite.gameObject.SetActive(false);
                        if (halfDisableSprite != null) halfDisableSprite.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

	public void SetSelected( bool selected )
	{
        if (selectSprite != null) {
            selectSprite.gameObject.SetActive (selected);
        }
    }

    public void SetDead( bool dead )
    {
        if (deadSprite != null) {
            deadSprite.gameObject.SetActive (dead);
        }
    }

	/// <summary>
	/// Clears any half-disabled overlay, shows the disable overlay when not enabled, and turns the
	/// collider on or off so taps match.
	/// </summary>
	public void SetEnable( bool enable )
	{
        if (halfDisableSprite != null) halfDisableSprite.gameObject.SetActive(false);

        if (disableSprite != null) {
            disableSprite.gameObject.SetActive(!enable);
        }

        this.collider.enabled = enable;
    }

    /// <summary>
    /// State 1 enables the card, -1 shows the half-disabled overlay, and any other value shows the
    /// full disable overlay; both non-1 states turn off the collider.
    /// </summary>
    public void SetEnableTriState(int state)
    {
        switch (state)
        {
            case -1:
                {
                    if (halfDisableSprite != null) halfDisableSprite.gameObject.SetActive(true);
                    if (disableSprite != null) disableSprite.gameObject.SetActive(false);
                    this.collider.enabled = false;
                    break;
                }
            case 1:
                {
                    if (halfDisableSprite != null) halfDisableSprite.gameObject.SetActive(false);
                    if (disableSprite != null) disableSprite.gameObject.SetActive(false);
                    this.collider.enabled = true;
                    break;
                }
            default:
                {
                    if (halfDisableSprite != null) halfDisableSprite.gameObject.SetActive(false);
                    if (disableSprite != null) disableSprite.gameObject.SetActive(true);
                    this.collider.enabled = false;
                    break;
                }
        }
    }

    public void SetLeader(bool isLeader)
    {
        leaderLabel.gameObject.SetActive(isLeader);
    }

	// item에 onClick에서 사용
	public delegate void OnClickDel( PlayingCardItem item );
	public OnClickDel onClickDel;
	/// <summary>
	/// Passes this item to the registered delegate, if any; nothing happens with no listener.
	/// </summary>
	public void OnClickCard()
	{
        if (onClickDel != null) {
            onClickDel(this);
        }
	}
    /// <summary>
    /// Press tracking for long-press: last pointer position, whether a press is under way, seconds
    /// held and total movement.
    /// </summary>
    Vector3 pressPos = Vector3.zero;
    bool nowPress = false;
    float pressTime = 0f;
    float pressDist = 0f;

    /// <summary>
    /// Starts timing a press from the current pointer position; UpdateLongTouch does the rest each
    /// frame.
    /// </summary>
    public void OnPressBtn()
    {
        pressPos = Input.mousePosition;
        nowPress = true;
        pressDist = 0f;
        pressTime = 0f;
    }

    public void OnReleaseBtn()
    {
        nowPress = false;
        pressTime = 0f;
        pressDist = 0f;
    }

    /// <summary>
    /// Long-press is on by default; IsLongTouch(false) turns it off only until the next Init,
    /// because InitLongTouch sets it back to true.
    /// </summary>
    bool isLongTouch = true;

    void InitLongTouch()
    {
        pressPos = Vector3.zero;
        nowPress = false;
        isLongTouch = true;
        pressTime = 0f;
        pressDist = 0f;
    }

    public void IsLongTouch(bool value)
    {
        isLongTouch = value;
    }

    /// <summary>
    /// While pressed, adds up time and pointer movement. Once movement reaches pressDistMax, timing
    /// stops for that press, so moves of 2 and then 3.5 (5.5 in total) cancel it as a drag.
    /// </summary>
    void UpdateLongTouch()
    {
        if (cardData == null) return;
        if (!isLongTouch) return;

        if (nowPress && pressDist < pressDistMax)
        {
            pressTime += Time.deltaTime;
            pressDist += Vector3.Distance(pressPos, Input.mousePosition);
            pressPos = Input.mousePosition;
            // Past LongTapTime the card info is always refreshed, but only non-secret cards switch
            // to the info panel. Clearing nowPress makes it fire once per press.
            if (pressTime > GlobalVariables.LongTapTime)
            {
                CardInfoPanel.UpdateInfo(key, cardData, exp, false);

                if(cardData.nTag == (int)eCardTag.SECRET) {
                } else {                
                    MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
                    MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
                }
                
                nowPress = false;
            }
        }
    }

    /// <summary>
    /// Both selected-number fields must be assigned, and the label text is set even when the badge
    /// is hidden.
    /// </summary>
    public void setSelectedNum(int idx, bool active)
    {
        selectedNumSprite.gameObject.SetActive(active);
        selectedNumLabel.text = idx.ToString();
    }

    public void SetLocking(bool aLocking) {
        if(LockingSprite != null) {
            LockingSprite.gameObject.SetActive(aLocking);
        }
    }
}
