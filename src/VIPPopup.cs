/*
 * Shows a VIP level popup that pages between levels and lists what each level adds over level 0.
 * Show plays the opening animation and sound and resets the view to the user's current level
 * through Init. The left and right buttons step levelNow down or up within 0 to
 * GameData.globals.MaxVIPLevel, and each step redraws through SetInfo. SetInfo fills in the level
 * number and the required points, then either the level-0 description or up to DetailLabels.Length
 * perk lines, and hides the arrow that would leave the range.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPPopup : MonoBehaviour {
    public AudioClip popupShowClip;

    public UILabel titleLabel;
    public UILabel confirmLabel;
    public UILabel VIPLevelLabel;
    public UILabel DescLabel;
    public UILabel[] DetailLabels;
    public UILabel VIPPointLabel;
    public UILabel VIPPointValueLabel;
    public GameObject LeftBtnObj;
    public GameObject RightBtnobj;

    /// <summary>
    /// Backing flag for isShow, set only by Show and Hide; it changes as soon as the animation
    /// starts, not when it finishes.
    /// </summary>
    private bool __isShow;
    public bool isShow {
        get { return __isShow; }
    }

    /// <summary>
    /// Level currently displayed, which can differ from the user's own level after paging; SetInfo
    /// updates it only when data for the level exists.
    /// </summary>
    int levelNow = 0;

    void Start() {
        titleLabel.text = "VIP";
        confirmLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);

        VIPPointLabel.text = LanguageData.UIString(LanguageKey.VIPPopup_NeedPoint_Label);
    }

    /// <summary>
    /// Resets the view to the user's own VIP level, discarding any earlier paging.
    /// </summary>
    public void Init() {
        SetInfo(UserData.Instance.VIPLevel);
    }

    private void SetInfo(int level) {
        var info = GameData.VIPLevels.GetVIPLevel(level);

        // For an unknown level it logs and returns before levelNow changes, so the popup keeps
        // showing the previous level's contents.
        if(info == null) {
            DebugEx.LogError("null infoz data");
            return;
        }

        levelNow = level;

        // Level 0 values are the baseline: a perk line appears only when this level's value is
        // strictly greater.
        var baseInfoz = GameData.VIPLevels.GetVIPLevel(0);
        var preInfoz = GameData.VIPLevels.GetVIPLevel(level - 1);

        int vipLevel = info.nVIPLevel;
        VIPLevelLabel.text = vipLevel.ToString();
        VIPLevelLabel.color = LAUtils.VIPLevelColor(vipLevel);

        int vipPoint = GameData.VIPLevels.GetVIPPointForLevel(level);
        VIPPointValueLabel.text = vipPoint.ToString();

        if(levelNow == 0) {
            // 등급 0 설명문.. 
            DescLabel.text = LanguageData.UIString(LanguageKey.VIPPopup_Desc_Label);
            DescLabel.gameObject.SetActive(true);
            for(int i=0; i < DetailLabels.Length; ++i) {
                DetailLabels[i].gameObject.SetActive(false);
            }
        } else {
            DescLabel.gameObject.SetActive(false);

            List<string> listDesc = new List<string>();

            // Perk lines are added in this fixed order, so a level with a higher ghem bonus and a
            // higher max STP fills the first two detail labels in that order.
            if(info.nGhemBonus > baseInfoz.nGhemBonus) {
                listDesc.Add(string.Format(LanguageData.UIString(LanguageKey.VIPPopup_GhemBonus_Format), info.nGhemBonus));
            }
            if(info.nUpgradeGhem > baseInfoz.nUpgradeGhem) {
                listDesc.Add(string.Format(LanguageData.UIString(LanguageKey.VIPPopup_UpgradeGhem_Format), info.nUpgradeGhem));
            }
            if(info.nCashBonus > baseInfoz.nCashBonus) {
                listDesc.Add(string.Format(LanguageData.UIString(LanguageKey.VIPPopup_CashBonus_Format), info.nCashBonus));
            }
            if(info.nMaxSTP > baseInfoz.nMaxSTP) {
                listDesc.Add(string.Format(LanguageData.UIString(LanguageKey.VIPPopup_MaxSTP_Format), info.nMaxSTP));
            }
            if(info.nSpecialMissionSTP > baseInfoz.nSpecialMissionSTP) {
                listDesc.Add(string.Format(LanguageData.UIString(LanguageKey.VIPPopup_SpecialMissionSTP_Format), info.nSpecialMissionSTP));
            }
            if (info.nDailyCashGacha > baseInfoz.nDailyCashGacha) {
                listDesc.Add(string.Format(LanguageData.UIString(LanguageKey.VIPPopup_DailyCashGacha_Format), info.nDailyCashGacha));
            }
            if (info.nRaidCashReset > baseInfoz.nRaidCashReset) {
                listDesc.Add(string.Format(LanguageData.UIString(LanguageKey.VIPPopup_RaidCashReset_Format), info.nRaidCashReset));
            }
            // Shop and gacha unlocks have no number to show, so their lines use the localized text
            // unchanged.
            if (info.nSpecialShop > baseInfoz.nSpecialShop) {
                listDesc.Add(LanguageData.UIString(LanguageKey.VIPPopup_SpecialShop_Format));
            }
            if (info.nSpecialGacha > baseInfoz.nSpecialGacha) {
                listDesc.Add(LanguageData.UIString(LanguageKey.VIPPopup_SpecialGacha_Format));
            }

            // Lines beyond the number of detail labels are dropped, and unused labels are hidden
            // so text from a previously shown level cannot remain.
            for(int i=0; i<DetailLabels.Length; ++i) {
                if(i < listDesc.Count) {
                    DetailLabels[i].text = listDesc[i];
                    DetailLabels[i].gameObject.SetActive(true);
                } else {
                    DetailLabels[i].gameObject.SetActive(false);
                }
            }
        }
        

        // Arrow visibility follows the level's range: the left arrow hides at 0 and the right at
        // MaxVIPLevel or above, matching the bounds checked in the click handlers.
        if(level == 0) {
            LeftBtnObj.SetActive(false);
            RightBtnobj.SetActive(true);
        }
        else if(level >= GameData.globals.MaxVIPLevel) {
            LeftBtnObj.SetActive(true);
            RightBtnobj.SetActive(false);
        } else {
            LeftBtnObj.SetActive(true);
            RightBtnobj.SetActive(true);
        }
    }

    public void Show() {
        __isShow = true;

        // The opening animation and sound start first, then Init fills in the contents for the
        // user's current level.
        var ani = ActiveAnimation.Play(animation, AnimationOrTween.Direction.Forward);
        AudioManager.Instance.playSoundEffect(popupShowClip, 1f);
        Init();
    }

    public void Hide() {
        __isShow = false;

        // Plays the show animation in reverse; the displayed level is kept, and the next Show
        // resets it anyway.
        ActiveAnimation.Play(animation, AnimationOrTween.Direction.Reverse);
    }

    // popup button event
    public void onClickConfirmBtn() {
        Hide();
    }

    public void onClickLeftBtn() {
        // Paging stays within 0 to MaxVIPLevel; if SetInfo finds no data for the target level,
        // levelNow does not move and the same click can be repeated.
        if(levelNow > 0) {
            SetInfo(levelNow - 1);
        }
    }

    public void onClickRightBtn() {
        if(levelNow < GameData.globals.MaxVIPLevel) {
            SetInfo(levelNow + 1);
        }
    }
}
