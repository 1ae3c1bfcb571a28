/*
 * Gets a mission ready to launch, using the mission type and ids held in GlobalVariables.
 * ShowPanel looks up the mission or raid record to get the stamina cost, clear count and
 * missionNull flag, builds the title and the entry-restriction icons, and hooks the shared
 * formation list. Each formation change then runs OnChangeFormation, which rebuilds the set-deck
 * text and calls UpdateDifficultyLabel. OnClickedStartBtn reads the fields that ShowPanel filled,
 * so ShowPanel must run first; HidePanel clears them. After its checks pass, it writes six
 * parallel arrays into GlobalVariables and then either starts a PVP game or moves on to the friend
 * wingman screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pre-launch panel: shows mission cost, entry limits, difficulty and deck set bonuses, and
/// validates stamina, hangar space and deck before launch.
/// </summary>
public class FormationSelectPanel : BasePanel
{
    /// <summary>
    /// Static, so one value is shared by every instance; in this class it is only ever written, set
    /// to false on the PVP path of ShowPanel.
    /// </summary>
    public static bool hasFriend;

    public UILabel TitleLabel;
    public UILabel MissionInfoLabel;

    public UILabel ClearNumRewardBtnLabel;
    public UILabel DifficultyLabel;

    public UILabel FormationSettingBtnLabel;
    public UILabel StartBtnLabel;

    public UILabel SetDeckTitleLabel;
    public UILabel SetDeckDescLabel;

    /// <summary>
    /// Not owned by this panel: ShowPanel fetches it from MainMenuPanelManager each time, so it
    /// stays null until the first ShowPanel.
    /// </summary>
    private FormationListUI formationList;

    public GameObject FormationSettingBtn;
    public GameObject StartBtn;

    public UILabel labelConstraint;
    /// <summary>
    /// Parallel to spriteSubConstraint: slot i of both arrays makes up one restriction icon, a
    /// background or element sprite plus an optional overlay.
    /// </summary>
    public UISprite[] spriteConstraint;
    public UISprite[] spriteSubConstraint;

    /// <summary>
    /// Assigned only on the main, special, hard and Arbeit paths of ShowPanel; Raid, RVR and PVP
    /// leave whatever it held before, and UpdateDifficultyLabel reads it.
    /// </summary>
    MissionInfozData missionData;
    int needSTP;
    /// <summary>
    /// Holds the user's clear count for the mission's nIdx, or -1 for Raid and PVP.
    /// </summary>
    int clearCount;
    /// <summary>
    /// When true, OnClickedStartBtn refuses to launch and shows the mission-data error before
    /// running any other check.
    /// </summary>
    bool missionNull;

    /// <summary>
    /// Fills only the fixed captions; SetDeckDescLabel, DifficultyLabel, TitleLabel and
    /// MissionInfoLabel are set again on every show or formation change.
    /// </summary>
    protected override void Start()
    {
        ClearNumRewardBtnLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_ClearNumReward_Btn);
        FormationSettingBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Formation_Btn);
        StartBtnLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_Start_Btn);
        SetDeckTitleLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_SetDeck_Title);
    }
    public override void ShowPanel()
    {
        base.ShowPanel();

        // The list lives in MainMenuPanelManager and is shared, so this panel repositions,
        // activates and resets it on every show rather than owning it.
        formationList = MainMenuPanelManager.Instance.formationList;

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.FormationSelect_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        formationList.transform.parent.localPosition = new Vector3(0f, 58f, 0f);
        formationList.SetActive(true);
        formationList.Reset();

        string missionIdString = string.Empty;
        // Cleared on every show so the hard-mission admittance check only runs for a hard mission
        // opened now.
        GlobalVariables.Instance.stageInfozData = null;
        // The title key depends on the type: hard missions use the Piece key, special and Arbeit
        // missions share the SpecialMission key, and every other type, Raid, PVP and RVR included,
        // uses the Mission key, each formatted with stage id then mission id.
        if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
        {
            missionIdString = LanguageData.MissionNameString(string.Format(LanguageKey.Piece_x_y, GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId));
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            missionIdString = LanguageData.MissionNameString(string.Format(LanguageKey.SpecialMission_x_y, GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId));
        }
        else
        {
            missionIdString = LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y, GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId));
        }
        TitleLabel.text = string.Format(LanguageData.UIString(LanguageKey.FormationSelect_Title_Format), missionIdString);

        // Each mission branch reads the record from its own GameData table; a found record sets
        // needSTP and clearCount and clears missionNull, while a missing one only sets
        // missionNull.
        if (GlobalVariables.Instance.MissionType == MissionType.MainMission)
        {
            int stageId = GlobalVariables.Instance.StageId;
            int missionId = GlobalVariables.Instance.MissionId;
            missionData = GameData.missions.GetMission(stageId, missionId);
            if (missionData != null)
            {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            }
            else
            {
                missionNull = true;
            }
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
        {
            missionData = GameData.missions.GetSpecialMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
            if (missionData != null)
            {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            }
            else
            {
                missionNull = true;
            }
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
        {
            missionData = GameData.missions.GetHardMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
            if (missionData != null)
            {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            }
            else
            {
                missionNull = true;
            }
            // Hard missions keep their stage info for OnClickedStartBtn, which uses it to refuse
            // cards that cannot sally.
            GlobalVariables.Instance.stageInfozData = InfozHelper.Instance.GetStageInfo((int)MissionType.HardMission, GlobalVariables.Instance.StageId);
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            missionData = GameData.missions.GetArbeitMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
            if (missionData != null)
            {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            }
            else
            {
                missionNull = true;
            }
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
        {
            // Raids are looked up by RaidInfoIdx, not by stage and mission ids.
            int idx = GlobalVariables.Instance.RaidInfoIdx;
            RaidInfozData data = GameData.raids.GetRaid(idx);
            if (data != null)
            {
                needSTP = data.nNeedSTP;
                // Raid and PVP set clearCount to -1 since they have no per-mission clear record.
                clearCount = -1;
                missionNull = false;
            }
            else
            {
                missionNull = true;
            }
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.RVR)
        {
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.PVP)
        {
            clearCount = -1;
            // PVP always starts with no friend wingman.
            hasFriend = false;
        }
        else
        {
            // needSTP is zeroed here, but missionNull keeps its previous value.
            DebugEx.LogError("unknown mission type");
            needSTP = 0;
        }

        // The stage table is keyed by the mission type cast to int plus the stage id, the same
        // call the hard-mission branch uses with the type fixed.
        StageInfozData stageData = InfozHelper.Instance.GetStageInfo((int)GlobalVariables.Instance.MissionType, GlobalVariables.Instance.StageId);
        if (stageData != null)
        {
            // Example: with fire, water, light and dark set to 1 and wood set to 0, the element
            // block fills slots 0 to 3 and numCount ends at 4; if every weapon flag is 1, the
            // weapon block is skipped and slot 4 onward is hidden below.
            int numCount = 0;
            // Element icons are shown only when at least one element is barred; if all five are
            // allowed, none are listed.
            if (stageData.nEnterFire == 0 || stageData.nEnterWood == 0 || stageData.nEnterWater == 0 || stageData.nEnterLight == 0 || stageData.nEnterDark == 0) 
            {
                // numCount is shared by the element and weapon blocks, so the sprite arrays must
                // hold at least nine slots when every entry flag is 1 but at least one per group
                // is 0.
                if (stageData.nEnterFire == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "ability01";
                    spriteSubConstraint[numCount].gameObject.SetActive(false);
                    numCount++;
                }
                if (stageData.nEnterWood == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "ability03";
                    spriteSubConstraint[numCount].gameObject.SetActive(false);
                    numCount++;
                }
                if (stageData.nEnterWater == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "ability02";
                    spriteSubConstraint[numCount].gameObject.SetActive(false);
                    numCount++;
                }
                if (stageData.nEnterLight == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "ability05";
                    spriteSubConstraint[numCount].gameObject.SetActive(false);
                    numCount++;
                }
                if (stageData.nEnterDark == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "ability04";
                    spriteSubConstraint[numCount].gameObject.SetActive(false);
                    numCount++;
                }
            }
            // Weapon icons follow the same rule as the elements but share one background sprite,
            // and the weapon is shown by the overlay sprite, which is switched on for these slots
            // only.
            if (stageData.nEnterSF == 0 || stageData.nEnterNF == 0 || stageData.nEnterAC == 0 || stageData.nEnterDB == 0)
            {
                if (stageData.nEnterSF == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[numCount].gameObject.SetActive(true);
                    spriteSubConstraint[numCount].spriteName = "ms_icon_weapon0";
                    numCount++;
                }
                if (stageData.nEnterNF == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[numCount].gameObject.SetActive(true);
                    spriteSubConstraint[numCount].spriteName = "ms_icon_weapon1";
                    numCount++;
                }
                if (stageData.nEnterAC == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[numCount].gameObject.SetActive(true);
                    spriteSubConstraint[numCount].spriteName = "ms_icon_weapon3";
                    numCount++;
                }
                if (stageData.nEnterDB == 1)
                {
                    spriteConstraint[numCount].gameObject.SetActive(true);
                    spriteConstraint[numCount].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[numCount].gameObject.SetActive(true);
                    spriteSubConstraint[numCount].spriteName = "ms_icon_weapon6";
                    numCount++;
                }
            }
            if (numCount > 0)
            {
                // Only slots past the used count are hidden; when numCount is zero every sprite
                // and the label are hidden.
                for (int i = numCount; i < spriteConstraint.Length; i++)
                {
                    // Only the main sprites of unused slots are hidden; these loops do not touch
                    // spriteSubConstraint.
                    spriteConstraint[i].gameObject.SetActive(false);
                }
                labelConstraint.gameObject.SetActive(true);
                labelConstraint.text = LanguageData.UIString(LanguageKey.Admittance_Constraint);
            }
            else
            {
                for (int i = 0; i < spriteConstraint.Length; i++)
                {
                    spriteConstraint[i].gameObject.SetActive(false);
                }
                labelConstraint.gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < spriteConstraint.Length; i++)
            {
                spriteConstraint[i].gameObject.SetActive(false);
            }
            labelConstraint.gameObject.SetActive(false);
        }

        // needSTP keeps its previous value for RVR and for a missing mission or raid, since those
        // paths never assign it.
        MissionInfoLabel.text = string.Format(LanguageData.UIString(LanguageKey.FormationSelect_MissionInfo_Format), needSTP, 1);

        // Plain assignment replaces any callbacks another panel left on the shared list; HidePanel
        // sets them back to null.
        formationList.onChangeFormation = OnChangeFormation;
        formationList.onClickItem = OnClickFormationItem;

        // Runs once immediately so the set-deck and difficulty labels match the current formation
        // before any change event.
        OnChangeFormation(formationList.formations[formationList.SelectedFormation]);
    }

    public override void HidePanel()
    {
        base.HidePanel();

        // Hides the shared title that ShowPanel turned on.
        MainMenuPanelManager.Instance.CommonTitle.Show(false);

        // Callbacks are detached because the formation list is shared through MainMenuPanelManager
        // and other panels also hook it.
        formationList.onChangeFormation = null;
        formationList.onClickItem = null;
        formationList.SetActive(false);

        // Zeroing needSTP means that a start without a new ShowPanel would compare against a zero
        // cost, though missionNull blocks that start first.
        needSTP = 0;
        clearCount = 0;
        // Leaving missionNull true means a later start without ShowPanel shows the mission-data
        // error.
        missionNull = true;
    }

    /// <summary>
    /// Runs after the panel is shown and yields once; at most one tutorial prompt is queued, always
    /// pointing at StartBtn with the same 90-unit vertical offset.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess()
    {
        // Each tutorial step points at the start button only for its matching mission id.
        if (TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_4_1),
                                                             StartBtn, new Vector3(0f, 90f, 0f), null, null, false));
        }
        else if (TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 2)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_7_2),
                                                             StartBtn, new Vector3(0f, 90f, 0f), null, null, false));
        }
        else if (TutorialUI.TutorialStep == 4 && GlobalVariables.Instance.MissionId == 3)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_15_1),
                                                             StartBtn, new Vector3(0f, 90f, 0f), null, null, false));
        }
        else if (TutorialUI.TutorialStep == 6 && GlobalVariables.Instance.MissionId == 4)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_22_2),
                                                             StartBtn, new Vector3(0f, 90f, 0f), null, null, false));
        }
        else if (TutorialUI.TutorialStep == 6 && GlobalVariables.Instance.MissionId == 5)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_24_1),
                                                 StartBtn, new Vector3(0f, 90f, 0f), null, null, false));
        }
        // A single yield, so the coroutine ends one frame later whether or not a tutorial was
        // added.
        yield return null;
    }
    /// <summary>
    /// Difficulty takes the easiest rating over all cards, so one strong card is enough to lower
    /// it. Card level is base level plus current level minus one; against mission base 20, a card
    /// at 35 or more is Very Easy (1), 25 Easy (2), 18 Normal (3), 12 Hard (4), below that Very
    /// Hard (5).
    /// </summary>
    void UpdateDifficultyLabel(FormationUI formation)
    {
        // With no mission record, the label is left empty instead of rated.
        if (missionData != null)
        {
            int cardLevel = 1;
            // Starting at 5 means a formation with no card data rates Very Hard.
            int diffInt = 5;
            // Null slots and slots without card data are skipped, so they can neither lower nor
            // raise the rating.
            for (int i = 0; i < formation.cards.Length; i++)
            {
                if (formation.cards[i] == null) { continue; }
                if (formation.cards[i].CardData == null) { continue; }
                // Example: a card with base level 10 at current level 6 gives 10 + 6 - 1 = 15;
                // against a mission base of 20 that is below 18 but at least 12, so it rates 4,
                // Hard, unless another card rates lower.
                cardLevel = formation.cards[i].CardData.nBaseLevel + formation.cards[i].Level - 1;
                if (cardLevel >= missionData.nBaseLevel + 15)
                {
                    diffInt = Mathf.Min(diffInt, 1);
                }
                else if (cardLevel >= missionData.nBaseLevel + 5)
                {
                    diffInt = Mathf.Min(diffInt, 2);
                }
                else if (cardLevel >= missionData.nBaseLevel - 2)
                {
                    diffInt = Mathf.Min(diffInt, 3);
                }
                else if (cardLevel >= missionData.nBaseLevel - 8)
                {
                    diffInt = Mathf.Min(diffInt, 4);
                }
                else
                {
                    diffInt = Mathf.Min(diffInt, 5);
                }
            }
            switch (diffInt)
            {
                // The colour codes are NGUI inline colour tags, and each closes with [-] so the
                // colour does not carry over into later text.
                case 1: DifficultyLabel.text = "[00ff00]" + LanguageData.UIString(LanguageKey.VeryEasy) + "[-]"; break;
                case 2: DifficultyLabel.text = "[88ff00]" + LanguageData.UIString(LanguageKey.Easy) + "[-]"; break;
                case 3: DifficultyLabel.text = "[ffff00]" + LanguageData.UIString(LanguageKey.Normal) + "[-]"; break;
                case 4: DifficultyLabel.text = "[ff8800]" + LanguageData.UIString(LanguageKey.Hard) + "[-]"; break;
                case 5: DifficultyLabel.text = "[ff0000]" + LanguageData.UIString(LanguageKey.VeryHard) + "[-]"; break;
                default: DifficultyLabel.text = "[ffff00]" + LanguageData.UIString(LanguageKey.Normal) + "[-]"; break;
            }
        }
        else
        {
            DifficultyLabel.text = string.Empty;
        }
    }
    /// <summary>
    /// Only slots with card data react; the card's key, data and experience go to CardInfoPanel
    /// before the panel switch, so the info panel is already filled when it opens.
    /// </summary>
    void OnClickFormationItem(int formationIndex, int cardIndex, PlayingCardItem item)
    {
        if (item.CardData != null)
        {
            CardInfoPanel.UpdateInfo(item.Key, item.CardData, item.Exp, false);
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
        }
    }
    void OnChangeFormation(FormationUI formation)
    {
        // Slots beyond Cards.Length stay at the array default 0, not -1.
        int[] baseIndices = new int[GlobalVariables.CardCountInDeck];
        // Slots without card data are sent as -1 so set-deck matching skips them; baseIndices is
        // sized by CardCountInDeck, so Cards must not be longer.
        for (int i = 0; i < formation.Cards.Length; i++)
        {
            if (formation.cards[i].CardData != null)
            {
                baseIndices[i] = formation.cards[i].CardData.nBaseCardIdx;
            }
            else
            {
                baseIndices[i] = -1;
            }
        }

        // An empty result selects the localized "no set deck" text; otherwise each matched skill
        // index is resolved to its name and description.
        int[] skillIdxs = GameData.setDeckGameData.GetMatchedSkillIdxs(baseIndices);
        string desc = string.Empty;
        if (skillIdxs.Length == 0)
        {
            desc = LanguageData.UIString(LanguageKey.FormationSelect_SetDeck_None);
        }
        else
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < skillIdxs.Length; i++)
            {
                SetDeckGameData.SetDeckSkill skill = GameData.setDeckGameData.GetSetDeckSkill(skillIdxs[i]);
                // A skill index with no data is dropped silently instead of showing a placeholder
                // line.
                if (skill == null) { continue; }
                // The newline is decided by array position, so if the first skill is missing the
                // text starts with a blank line.
                if (i != 0) { builder.Append("\n"); }
                // Each line reads as the skill name in an orange tag, a dash, then its
                // description.
                builder.Append(string.Format("[ffaa00]{0}[-] - {1}", skill.GetNameString(), skill.GetDescString()));
            }
            desc = builder.ToString();
        }
        SetDeckDescLabel.text = desc;

        // Difficulty is recomputed after the set-deck text, so both labels follow the same
        // formation.
        UpdateDifficultyLabel(formation);
    }
    public void OnClickedFormationSettingBtn()
    {
        // The flag is set just before the panel change, the same pattern the non-PVP launch path
        // uses before the wingman screen.
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATIONFLIGHT);
    }

    public void OnClickedStartBtn()
    {
        // This check comes first because the stamina cost and mission record are only trusted when
        // ShowPanel found mission data.
        if (missionNull)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null, false);
            return;
        }
        // Each hard-mission card is checked against the stage's admittance rules; the first
        // refused card stops the launch.
        if (GlobalVariables.Instance.MissionType == MissionType.HardMission && GlobalVariables.Instance.stageInfozData != null)
        {
            // The loop walks the inventory indices of UserData's selected deck; negative indices,
            // missing cards and cards without playing-card data are skipped, so only resolvable
            // cards can block the launch.
            for (int i = 0; i < UserData.Instance.Formations[UserData.Instance.SelectedDeck].Length; i++)
            {
                int cardInvenIdx = UserData.Instance.Formations[UserData.Instance.SelectedDeck][i];
                if (cardInvenIdx < 0) { continue; }
                UserCardData uCard = UserData.Instance.GetCard(cardInvenIdx);
                if (uCard == null) { continue; }
                PlayingCardInfozData cardInfoz = GameData.playingCards.GetPlayingCard(uCard.cardInfoIdx);
                if (cardInfoz == null) { continue; }
                if (InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, cardInfoz) == false)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.No_Admittance), null, null, false);
                    return;
                }
            }
        }

        // Checks run in order: mission data, admittance, stamina, hangar space, leader slot; only
        // the first failure is reported.
        if (needSTP > UserData.Instance.StaminaNow)
        {
            CommonPopup.Instance.ShowInsufficientStaminaPopup();
            return;
        }
        // Strictly greater, so a hangar exactly at CardMax may still launch.
        if (UserData.Instance.Cards.Count > UserData.Instance.CardMax)
        {
            MainMenuPanelManager.Instance.HangarFullPopup.Show();
            return;
        }
        // The same deck array is used for the leader check and the arrays below, so the admittance
        // check and the launched deck come from one source.
        int[] cardIndices = UserData.Instance.Formations[UserData.Instance.SelectedDeck];
        int cardCount = GlobalVariables.CardCountInDeck;

        // Slot 0 is taken as the leader; if GetCard returns null for it, the launch stops with the
        // deck error even when other slots hold cards.
        UserCardData tCard = UserData.Instance.GetCard(cardIndices[0]);
        // Only the first deck slot decides whether the deck counts as empty.
        bool playerCardNull = (tCard == null);

        if (playerCardNull)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckTitle),
                                        LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckDesc), null, null, false);
        }
        else
        {
            // Arrays have one extra slot after the deck for the wingman, filled below.
            int[] baseCardIdxz = new int[cardCount + 1];
            int[] cardIdxz = new int[cardCount + 1];
            int[] levelz = new int[cardCount + 1];
            int[] luckz = new int[cardCount + 1];
            _CardWingman[] wingmanz = new _CardWingman[cardCount + 1];
            UserCardData[] cardArray = new UserCardData[cardCount + 1];
            // Example: with CardCountInDeck 5, CardInDeck 3 and slot 1 empty, baseCardIdxz becomes
            // [b0, -1, b2, -2, -2] followed by the wingman slot at index 5.
            for (int i = 0; i < cardCount; ++i)
            {
                if (i < UserData.Instance.CardInDeck)
                {
                    UserCardData invenCard = UserData.Instance.GetCard(cardIndices[i]);
                    if (invenCard == null)
                    {
                        // -1 marks an empty slot inside the unlocked deck size; -2 below marks a
                        // slot beyond CardInDeck.
                        baseCardIdxz[i] = -1;
                        cardIdxz[i] = -1;
                        levelz[i] = 0;
                        luckz[i] = 0;
                        wingmanz[i] = null;
                        cardArray[i] = null;
                    }
                    else
                    {
                        cardIdxz[i] = invenCard.cardInfoIdx;
                        // The card's level is derived from its stored experience, capped by the
                        // card's nMaxLevel, instead of being read from the inventory card.
                        PlayingCardInfozData cardInfo = GameData.playingCards.GetPlayingCard(invenCard.cardInfoIdx);
                        baseCardIdxz[i] = cardInfo.nBaseCardIdx;
                        levelz[i] = GameData.levels.GetLevel(invenCard.exp, cardInfo.nMaxLevel);
                        luckz[i] = invenCard.lucky; // 행운 레벨
                        wingmanz[i] = invenCard.wingman;
                        cardArray[i] = invenCard;
                    }
                }
                else
                {
                    baseCardIdxz[i] = -2;
                    cardIdxz[i] = -2;
                    levelz[i] = 0;
                    luckz[i] = 0;
                    wingmanz[i] = null;
                    cardArray[i] = null;
                }
            }
            if (GlobalVariables.Instance.MissionType == MissionType.PVP)
            {
                // PVP marks the wingman slot -2 and launches directly; other modes leave it -1 to
                // be filled on the friend wingman screen.
                baseCardIdxz[cardCount] = -2;
                cardIdxz[cardCount] = -2;
                levelz[cardCount] = 1;
                luckz[cardCount] = 0;
                wingmanz[cardCount] = null;
                cardArray[cardCount] = null;
            }
            else
            {
                // This slot keeps level 1 and no luck or wingman until the friend wingman screen
                // fills it in.
                baseCardIdxz[cardCount] = -1;
                cardIdxz[cardCount] = -1;
                levelz[cardCount] = 1;
                luckz[cardCount] = 0;
                wingmanz[cardCount] = null;
                cardArray[cardCount] = null;
            }

            // All six arrays have length cardCount + 1 and share the same indices, so slot i means
            // the same card in each, with the last index reserved for the wingman.
            GlobalVariables.Instance.BaseCardIdxz = baseCardIdxz;
            GlobalVariables.Instance.CardIdxz = cardIdxz;
            GlobalVariables.Instance.CardLevelz = levelz;
            GlobalVariables.Instance.CardLuckz = luckz;
            GlobalVariables.Instance.CardWingmanz = wingmanz;
            GlobalVariables.Instance.UserCards = cardArray;
            // The branch repeats the PVP test so that the arrays are stored before either path
            // goes on.
            if (GlobalVariables.Instance.MissionType == MissionType.PVP)
            {
                GlobalVariables.Instance.StartGame();
            }
            else
            {
                MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
                // Non-PVP launches end here; the game is started later, from the wingman step.
                MainMenuPanelManager.Instance.CheckFriendRecommendAndChangePanelToFriendWingman();
            }
        }
    }
}
