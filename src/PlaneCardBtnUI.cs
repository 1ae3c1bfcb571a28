/*
 * Drives one plane card button in the in-game squad bar. Init fills sprites and labels from
 * PlayerPlaneData, while SetLock and SetEmpty switch to the other two looks. A click switches to
 * the plane at Index, or calls the wingman for Index 5. RemainTime holds the cooldown; its setter
 * clamps it and mirrors it into BlackSprite's fill. Update counts it down unless the game is
 * paused or the plane is dead, then plays a glow. For favourite-girl cards, Update also plays a
 * frame animation every 3 or 4 seconds.
 */
using UnityEngine;
using System.Collections;
public class PlaneCardBtnUI : MonoBehaviour {
    #region Public Field

    public UISprite BackSprite;
    public UISprite GlowSprite;
    public UISprite BlackSprite;
    public UISprite RedSprite;
    public UISprite TweenSprite;
    public UISprite SpriteCharacter;
    public UISprite SpriteFrame;
    public UILabel LabelType;
    public UILabel LabelLevel;
    public UISprite ModelSprite;
    public UISprite ModelBackground;
    public UISprite weaponSprite;
    public UISprite subWeaponSprite;
    public UISpriteAnimation favGirlSpriteAnim;

    /// <summary>
    /// Slot position: 0 shows the leader label in Init, and 5 is treated as the wingman in
    /// OnBtnClicked.
    /// </summary>
    public int Index;
    
    public GameObject[] stars;
    public GameObject LeaderLabel;
    
    public GameObject MainObj;
    public GameObject LockObj;
    public GameObject EmptyObj;

    #endregion

    #region Private Field

    /// <summary>
    /// Seconds to wait before the next favourite-frame play; the int overload of Random.Range(3, 5)
    /// gives 3 or 4.
    /// </summary>
    private float favGirlFramePlayTime;
    private bool isPlayFavGirlFrameAnim = false;

    /// <summary>
    /// In these formats {0} is the upper-cased first letter of the Elemental value's name.
    /// </summary>
    private static readonly string backFormat         = "card_{0}_1";
    private static readonly string frameNormalFormat = "card_{0}_2";
    private static readonly string frameFavGirlFormat = "scard_{0}_2";
    private static readonly string levelFormat = "Lv. {0}";

    private static PlaneCardBtnUI instance;
    
    public static PlaneCardBtnUI Instance
    {
        get
        {
            return instance;
        }
        private set { }
    }

    public int SkillEnergy { get; set; }

    /// <summary>
    /// Cooldown seconds left; 0 means ready. Written only through the RemainTime setter.
    /// </summary>
    private float remainTime = 0f;	// second
    /// <summary>
    /// Replaced by planeData.CoolTime in Init; also the clamp ceiling and divisor in RemainTime's
    /// setter.
    /// </summary>
    private float CoolTime = 10;	// second 
    #endregion
    #region Public Method
    /// <summary>
    /// SetLock and SetEmpty each leave exactly one of the three root objects active, and
    /// OnBtnClicked reads those states.
    /// </summary>
    public void SetLock()
    {
        MainObj.SetActive(false);
        LockObj.SetActive(true);
        EmptyObj.SetActive(false);
    }

    public void SetEmpty()
    {
        MainObj.SetActive(false);
        LockObj.SetActive(false);
        EmptyObj.SetActive(true);
    }

    public void Init(int index, PlayerPlaneData planeData)
    {
        LockObj.SetActive(false);
        EmptyObj.SetActive(false);

        MainObj.SetActive(true);
        Index = index;

        // Must be set before RemainTime is assigned further down, because the setter clamps and
        // divides by it.
        CoolTime = planeData.CoolTime;

        SkillEnergy = 0;
        SpriteCharacter.spriteName = CharSpriteName(planeData.Idx);

        // 즐겨찾는 소녀인지 확인하여 프레임 애니매이션 표시
        PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(planeData.Idx);
        // The null check comes first, so cards missing from GameData never reach IsFavGirl.
        if (null != cardData && GameData.GirlListInfoz.IsFavGirl(cardData.nGirlIdx))
        {
            isPlayFavGirlFrameAnim = true;
        }

        SpriteFrame.spriteName = FrameSpriteName(planeData.Elemental, isPlayFavGirlFrameAnim);
        BackSprite.spriteName = BackSpriteName(planeData.Elemental);
        LabelType.text = PlayingCardGameData.TypeChar((PlaneType)planeData.PlaneType);
        // The first Star objects are shown, all with one sprite chosen by SubStar: 2 and 3 have
        // their own sprite, any other value uses the default. E.g. Star 3 with SubStar 2 shows
        // three card_star2 sprites and hides the rest.
        for (int i = 0; i < planeData.Star; i++)
        {
            switch (planeData.SubStar)
            {
                case 2:
                    stars[i].GetComponent<UISprite>().spriteName = "card_star2";
                    break;
                case 3:
                    stars[i].GetComponent<UISprite>().spriteName = "card_star3";
                    break;
                default:
                    stars[i].GetComponent<UISprite>().spriteName = "card_star";
                    break;
            }
            stars[i].SetActive(true);
        }

        for (int i = planeData.Star; i < stars.Length; i++)
            stars[i].SetActive(false);

        LabelLevel.text = string.Format(levelFormat, planeData.Level);
        ModelSprite.spriteName = ModelSpriteName(planeData.PlaneIdx);
        ModelBackground.spriteName = ModelBgName(planeData.Elemental);
        // Both weapon sprites are optional on the prefab, hence the null checks.
        if (weaponSprite != null)
            weaponSprite.spriteName = WeaponSpriteName(planeData.AttackType);
        if(subWeaponSprite != null)
            subWeaponSprite.spriteName = SubWeaponSpriteName(planeData.SubWeapon);

        RemainTime = 0f;
        // Glow starts fully transparent; GlowEffect makes it visible when a cooldown ends.
        GlowSprite.color = new Color(1, 1, 0.9f, 0);
        if (index == 0)
        {
            LeaderLabel.SetActive(true);
        }
        else
        {
            LeaderLabel.SetActive(false);
        }

        favGirlSpriteAnim.gameObject.SetActive(false);
        favGirlSpriteAnim.loop = false;
        // The first favourite play comes 3 or 4 seconds after Init.
        favGirlFramePlayTime = Random.Range(3, 5);

        StopTweenSprite();
        RedSprite.fillAmount = 0;
        BlackSprite.fillAmount = 0;
        isDie = false;
    }
    #endregion
    #region Private Method
    /// <summary>
    /// Returns an empty sprite name when the card is not found.
    /// </summary>
    private string CharSpriteName(int infoIdx)
    {
        PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(infoIdx);
        if(data ==null) return "";
        return string.Format("icon_{0}", data.szGirlTexture);
    }

    private string FrameSpriteName(Elemental elemental, bool favGirl)
    {
        if(favGirl)
            return string.Format(frameFavGirlFormat, elemental.ToString().ToUpper()[0]);
        else
            return string.Format(frameNormalFormat, elemental.ToString().ToUpper()[0]);
    }

    private string BackSpriteName(Elemental elemental)
    {
        return string.Format(backFormat, elemental.ToString().ToUpper()[0]);
    }

    /// <summary>
    /// Wraps the plane index in brackets, e.g. 12 gives "[12]".
    /// </summary>
    private string ModelSpriteName(int infoIdx)
    {
        return string.Format("[{0}]", infoIdx);
    }

    private string ModelBgName(Elemental elemental)
    {
        return string.Format("card_{0}_3", elemental.ToString().ToUpper()[0]);
    }

    private string WeaponSpriteName(int type)
    {
        return string.Format("ms_icon_weapon{0}", type);
    }

    private string SubWeaponSpriteName(int type)
    {
        return string.Format("ms_icon_sub_weapon{0}", type);
    }
    #endregion

    /// <summary>
    /// The setter clamps to 0..CoolTime and sets the dark overlay to the remaining share. With
    /// CoolTime 10, assigning 4 gives a fill of 0.4, and assigning -0.1 gives 0.
    /// </summary>
    public float RemainTime
    {
        get { return remainTime; }
        private set
        {
            remainTime = Mathf.Clamp(value, 0f, CoolTime);
            BlackSprite.fillAmount = remainTime / CoolTime;
        }
    }

    /// <summary>
    /// Full red overlay and a cleared cooldown; isDie stops the countdown in Update and blocks
    /// clicks.
    /// </summary>
    public void SetDie()
    {
        isDie = true;
        RedSprite.fillAmount = 1;
        RemainTime = 0f;
    }

    public void ResetDie() {
        isDie = false;
        RedSprite.fillAmount = 0;
        RemainTime = 0f;
    }

    /// <summary>
    /// Writes the overlay directly without touching remainTime, so the next RemainTime assignment
    /// overwrites it.
    /// </summary>
    public void SetBlack(float ratio) {
        BlackSprite.fillAmount = ratio;
    }

    /// <summary>
    /// Scaled by ItemManager's CoolTimeReduce, e.g. 10 s * 0.8 gives 8 s and a fill of 0.8. The
    /// setter caps the result at CoolTime.
    /// </summary>
    public void StartCoolTime()
    {
        RemainTime = CoolTime * ItemManager.Instance.CoolTimeReduce;
    }

    public void ResetCoolTime()
    {
        RemainTime = 0f;
    }

    public bool isDie = false;

    float tickTime = 0;
    /// <summary>
    /// The countdown freezes while paused or dead. When it reaches zero, the cooldown is cleared
    /// and the glow plays once.
    /// </summary>
    void Update()
    {
        if (remainTime > 0f && !Player.Instance.NowPause && !isDie)
        {
            RemainTime -= Time.deltaTime;
            if (remainTime <= 0f)
            {
                ResetCoolTime();
                StartCoroutine(GlowEffect());
            }
        }

        // 즐겨찾는 소녀일 경우의 프렘
        tickTime += Time.deltaTime;
        // After the wait, a hidden animation object is shown and played. On later frames, once
        // play has stopped, it is rewound, paused and hidden, and tickTime and the wait are reset.
        // Non-favourite cards never pass this check.
        if (tickTime >= favGirlFramePlayTime && isPlayFavGirlFrameAnim == true)
        {
            if (favGirlSpriteAnim.gameObject.activeSelf)
            {
                if (!favGirlSpriteAnim.isPlaying)
                {
                    // play가 끝나면 스프라이트를 비활성화 한다 (뒷편에 보이므로)
                    favGirlSpriteAnim.ResetToBeginning();
                    favGirlSpriteAnim.Pause();
                    favGirlSpriteAnim.gameObject.SetActive(false);
                    tickTime = 0;
                    favGirlFramePlayTime = Random.Range(3, 5);
                }
            }
            else
            {
                favGirlSpriteAnim.gameObject.SetActive(true);
                favGirlSpriteAnim.Play();
            }
        }
    }

    /// <summary>
    /// Checks run in this order: an empty slot ignores the click, and a locked slot plays the lock
    /// object's animation. A cooling or dead plane ignores it. Otherwise Index 5 uses the wingman
    /// and any other index switches planes.
    /// </summary>
    public void OnBtnClicked()
    {
        if (EmptyObj.activeSelf) return;

        if (LockObj.activeSelf)
        {
            LockObj.animation.Play();
            return;
        }

        if (remainTime > 0f)
        {
            return;
        }

        if(isDie)
        {
            return;
        }

        if (Index == 5)
        {
            if (!isDie)
            {
                PlayerPlanes.Instance.UseWingman();
            }
        }
        else
        {
            PlayerPlanes.Instance.Change(Index);
        }
    }

    #region Coroutine

    /// <summary>
    /// Makes the glow fully opaque, then tweens its alpha to 0 over 0.8 s; the coroutine itself
    /// ends after one frame.
    /// </summary>
    IEnumerator GlowEffect()
    {
        GlowSprite.color = new Color(1, 1, 0.9f, 1f);
        TweenColor.Begin(GlowSprite.gameObject, 0.8f, new Color(1, 1, 0.9f, 0));
        yield return null;
    }

    public void StartTweenSprite()
    {
        TweenSprite.gameObject.SetActive(true);
    }

    public void StopTweenSprite()
    {
        TweenSprite.gameObject.SetActive(false);
    }


    // 즐겨찾는 소녀일 경우의 프렘
    IEnumerator ShowFavGirlAnimator(int idx)
    {
        // For a favourite card this loops until stopped: wait 3 or 4 s, play, wait for play to
        // end, then rewind and hide. For other cards or missing data it ends at once.
        bool isPlay = false;
        PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(idx);
        if (null == cardData) yield break;
        if (null == favGirlSpriteAnim) yield break;

        if (GameData.GirlListInfoz.IsFavGirl(cardData.nGirlIdx))
            isPlay = true;


        favGirlSpriteAnim.gameObject.SetActive(false);
        favGirlSpriteAnim.loop = false;
        while (isPlay)
        {
            yield return new WaitForSeconds(Random.Range(3, 5));
            favGirlSpriteAnim.gameObject.SetActive(true);
            favGirlSpriteAnim.Play();
            // 재생이 끝날 때 까지 대기
            while (favGirlSpriteAnim.isPlaying) yield return null;

            // play가 끝나면 스프라이트를 비활성화 한다 (뒷편에 보이므로)
            favGirlSpriteAnim.ResetToBeginning();
            favGirlSpriteAnim.Pause();
            favGirlSpriteAnim.gameObject.SetActive(false);
        }
    }

    #endregion

}
