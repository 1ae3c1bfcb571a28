/*
 * Fills one mission row in a quest list and starts the mission when the row is tapped.
 * InitQuestDetail looks up the mission's info record for the global MissionType and passes it to
 * InitBasic. InitBasic sets the name, stamina, grade, element balls, background band and lock
 * state. InitQuestDetail then fills the friend card slots and the explore widgets. InitBasic
 * stores stageId, missionId and the record's nIdx in fields that OnClicked reads later, so a row
 * must be initialised before it is clicked. Update replays the tag sprite animation at random
 * intervals once InitQuestDetail has set timeTagItemAnimStart.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuestDetailItem : MonoBehaviour {
    public UILabel NameLabel;
    public UILabel StaminaLabel;
    public UISprite StaminaSprite;
    public UITexture BossTexture;
    public GameObject DisableObj;
    public GameObject ArrowObj;
    public UITexture BGTexture;
    public UISprite ColorOverLaySprite;
    public UISprite ClearSprite;
    public UISprite RankSprite;
	public PlayingCardItem[] FriendCards;
    public GameObject[] FriendNickLabelObjs;
    public UILabel[] FriendNickLabel;
    /// <summary>
    /// Sprite shown in element slots that lie beyond the mission's element count.
    /// </summary>
    static readonly String EmptyElementalSprite = "ability07";
    public UISprite[] ElementalSprites;

    static readonly string gradeSpriteNameFormat = "MissionGrade{0}";

	/// <summary>
	/// These three stay -1 until InitBasic sets them, and OnClicked reads all three.
	/// </summary>
	private int stageId = -1;
	private int missionId = -1;
    private int missionInfozIdx = -1;
    public UILabel labelEventDesc;
    public UISpriteAnimation spriteTagItem;
    /// <summary>
    /// Time.time at which Update next restarts the tag animation. Update does nothing while this is
    /// 0 or less, so the default keeps the tag still until InitQuestDetail sets it.
    /// </summary>
    public float timeTagItemAnimStart = 0.0f;
    
    /// <summary>
    /// stageId and missionId are stored before the null checks, so OnClicked still has them when a
    /// record is missing. missionInfozIdx is set only once infozData passes its check. A null
    /// missionData stops the method before any widget changes.
    /// </summary>
    void InitBasic(MissionInfozData infozData, MissionData missionData, string BGBundleName, int stageId, int missionId) {
        this.stageId = stageId;
        this.missionId = missionId;

        if (infozData == null) {
            DebugEx.LogError("null infozData : " + stageId + " " + missionId);
            return;
        }

        this.missionInfozIdx = infozData.nIdx;

        if (missionData == null) {
            DebugEx.LogError("null missionData : " + stageId + " " + missionId);
            return;
        }

        // The name key depends on the mission type. Hard missions use Piece, arbeit and special
        // missions share SpecialMission, and any other type uses Mission. For stage 3, mission 2,
        // the chosen format is filled with 3 and 2.
        if (GlobalVariables.Instance.MissionType == MissionType.HardMission) {
            NameLabel.text = LanguageData.MissionNameString(string.Format(LanguageKey.Piece_x_y, stageId, missionId));

        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit || GlobalVariables.Instance.MissionType == MissionType.SpecialMission) {
            NameLabel.text = LanguageData.MissionNameString(string.Format(LanguageKey.SpecialMission_x_y, stageId, missionId));

        }
        else {

            NameLabel.text = LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y, stageId, missionId));

        }

        StaminaLabel.text = infozData.nNeedSTP.ToString();

        if (BossTexture != null) {
            BossTexture.mainTexture = ResourceManager.Instance.BossPlaneTexture(missionData.BossIdx);
        }

		int grade = -1;
		grade =UserData.Instance.Grade (infozData.nIdx);

		// A grade below zero counts as not cleared, so the rank and clear sprites are both hidden.
		if (grade < 0) {
			RankSprite.gameObject.SetActive (false);
			ClearSprite.gameObject.SetActive (false);
		} else {
			RankSprite.spriteName = gradeSpriteName (grade);
			RankSprite.gameObject.SetActive (true);

            TweenScale tmpRankScale = RankSprite.GetComponent<TweenScale>();

            // A random duration of 0.45 to 0.55 s and a negative delay of up to 1 s keep the rank
            // badges on different rows from pulsing in step.
            tmpRankScale.duration = UnityEngine.Random.Range(0.45f, 0.55f);

            tmpRankScale.delay = UnityEngine.Random.Range(-1.0f, 0.0f);

			ClearSprite.gameObject.SetActive (true);
		}

        // Each slot with a matching mission element gets that element's ball sprite and a pulsing
        // tween. Extra slots get the empty sprite with the tween off. With three slots and two
        // elements, the third slot is empty. Elements beyond the slot count are not shown.
        for (int i=0; i<ElementalSprites.Length; ++i) {
            if (i < missionData.pattern.elementals.Count) {
                ElementalSprites[i].spriteName = ElementalHelper.ElementalBallSpriteName(missionData.pattern.elementals[i]);
                ElementalSprites[i].GetComponent<TweenScale>().enabled = true;
            }
            else {
                ElementalSprites[i].spriteName = EmptyElementalSprite;
                ElementalSprites[i].GetComponent<TweenScale>().enabled = false;
            }
        }

        Color shadowColor = Color.white;
        Rect uvRect = new Rect(1, 1, 1, 1);

        // The overlay follows the first element only. With no elements, or with a first element
        // outside the five handled, spriteName keeps whatever it held before. Green lowers the
        // overlay alpha to 0.25 and yellow to 0.5; the others stay opaque white.
        if (missionData.pattern.elementals.Count == 0) {
            shadowColor = Color.white;
        }
        else {
            Elemental firstElemental = missionData.pattern.elementals[0];

            if (firstElemental == Elemental.Red) {
                ColorOverLaySprite.spriteName = "bg_Ar";
            }
            else if (firstElemental == Elemental.Green) {
                ColorOverLaySprite.spriteName = "bg_Ag";
                shadowColor.a = 0.25f;
            }
            else if (firstElemental == Elemental.Blue) {
                ColorOverLaySprite.spriteName = "bg_Ab";
            }
            else if (firstElemental == Elemental.Purple) {
                ColorOverLaySprite.spriteName = "bg_Ap";
            }
            else if (firstElemental == Elemental.Yellow) {
                shadowColor.a = 0.5f;
                ColorOverLaySprite.spriteName = "bg_Ay";
            }
        }

        BGTexture.mainTexture = ResourceManager.Instance.LoadBGTexture(BGBundleName,missionData.BackgroundAssetName);

        // Shows a horizontal band of the background: full width, 0.12 of its height, starting at
        // the mission's fBgPosY in UV space. For example, fBgPosY 0.4 shows V 0.4 to 0.52.
        uvRect = new Rect(0, infozData.fBgPosY, 1, 0.12f);

        ColorOverLaySprite.color = shadowColor;
        BGTexture.uvRect = uvRect;

        // Only single missions lock. The row is enabled when the mission named by
        // nCheckOpenConditionIdx is cleared. Among enabled rows, the arrow and the row pulse mark
        // the one that matches the user's current StageId and MissionId. Every other mission type
        // is drawn enabled, with no arrow.
        if (GlobalVariables.Instance.MissionType == MissionType.SingleMission) {
            if (infozData != null) {
                if (UserData.Instance.IsClearedMission(infozData.nCheckOpenConditionIdx)) {
                    DisableObj.SetActive(false);

                    NameLabel.color = GlobalVariables.SelectColor;
                    StaminaLabel.color = GlobalVariables.SelectColor;
                    StaminaSprite.color = GlobalVariables.SelectColor;

                    if (UserData.Instance.StageId == this.stageId && UserData.Instance.MissionId == this.missionId) {
                        ArrowObj.SetActive(true);
                        gameObject.GetComponent<TweenScale>().enabled = true;
                    }  
                    else {
                        ArrowObj.SetActive(false);
                        gameObject.GetComponent<TweenScale>().enabled = false;
                    }
                }
                else {
                    DisableObj.SetActive(true);

                    NameLabel.color = GlobalVariables.DefaultColor;
                    StaminaLabel.color = GlobalVariables.DefaultColor;
                    StaminaSprite.color = GlobalVariables.DefaultColor;
                    ArrowObj.SetActive(false);
                    gameObject.GetComponent<TweenScale>().enabled = false;
                }
            }
        }
        else {
            DisableObj.SetActive(false);

            NameLabel.color = GlobalVariables.SelectColor;
            StaminaLabel.color = GlobalVariables.SelectColor;
            StaminaSprite.color = GlobalVariables.SelectColor;
            ArrowObj.SetActive(false);
            gameObject.GetComponent<TweenScale>().enabled = false;
        }

        // The event text and tag sprite come from a daily event entry for this mission's index.
        // Without an entry, the label is emptied and the tag is hidden.
        GlobalVariables.DailyEventQuest dailyEventQuestInfo = GlobalVariables.Instance.GetDailyEventQuestInfo(this.missionInfozIdx);

        if (dailyEventQuestInfo != null)
        {
            labelEventDesc.text = GlobalVariables.GetDailyEventDesc(dailyEventQuestInfo);
            spriteTagItem.gameObject.SetActive(true);
        }
        else
        {
            labelEventDesc.text = string.Empty;
            spriteTagItem.gameObject.SetActive(false);
        }
    }

    public UILabel ExploreStartLabel;
    public UILabel ExploreRewardLabel;
    public GameObject ExploreStartBtn;
    public PlayingCardItem ExploreCardItem;
    public GameObject RankObj;
    public GameObject ExploreObj;
    public GameObject ExploreRewardObj;
    public UILabel ClearNowCashValueLabel;
    public UILabel ExploreRemainTimeLabel;

    /// <summary>
    /// Any mission type other than the four handled returns before anything is drawn. When no
    /// record is found, InitBasic only stores the ids and logs the error, and this method stops
    /// right after it.
    /// </summary>
    public void InitQuestDetail(MissionData missionData, string BGBundleName, int stageId, int missionId) {
        MissionInfozData infozData = null;
        if (GlobalVariables.Instance.MissionType == MissionType.SingleMission)
            infozData = GameData.missions.GetMission(stageId, missionId);
        else if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
            infozData = GameData.missions.GetHardMission(stageId, missionId);
        else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
            infozData = GameData.missions.GetSpecialMission(stageId, missionId);
        else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit) {
            infozData = GameData.missions.GetArbeitMission(stageId, missionId);
        }
        else
            return;

        InitBasic(infozData, missionData, BGBundleName, stageId, missionId);

        // Stopping here keeps the later nIdx reads from failing on a missing record.
        if (infozData == null)
            return;

        if (GlobalVariables.Instance.MissionType == MissionType.SingleMission) {
            // The comparison b.rank - a.rank sorts friends by rank, highest first. Slot i shows
            // the i-th friend's leader card, experience and nickname, and slots past the friend
            // count are hidden.
            List<FriendData> friends = UserData.Instance.GetMissionFriends(infozData.nIdx);
            friends.Sort(delegate(FriendData a, FriendData b) {
                return b.rank - a.rank;
            });

            for (int i = 0; i < FriendCards.Length; ++i) {
                if (i < friends.Count) {
                    PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(friends[i].leaderCardIdx);
                    int cardExp = friends[i].leaderCardExp;

                    FriendCards[i].Init(-1, card,cardExp, false);
                    FriendCards[i].gameObject.SetActive(true);
                    FriendNickLabel[i].text = friends[i].nickName;
                    FriendNickLabelObjs[i].SetActive(true);
                }
                else {
                    FriendCards[i].gameObject.SetActive(false);
                    FriendNickLabelObjs[i].SetActive(false);
                }
            }

            // This branch runs when a single mission has no friends, and the branch below runs for
            // every other mission type. Both fill a random 0 to 3 slots (the int Range excludes 4)
            // with a random card index from 0 to 399 and a fixed nickname text.
            if (friends.Count == 0) {
                int rand = UnityEngine.Random.Range(0, 4);

                for (int i = 0; i < FriendCards.Length; ++i) {
                    if (i < rand) {
                        PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(UnityEngine.Random.Range(0, 400));


                        FriendCards[i].Init(-1, card, 0, false);
                        FriendCards[i].gameObject.SetActive(true);
                        FriendNickLabel[i].text = "Nickname";
                        FriendNickLabelObjs[i].SetActive(true);
                    }
                    else {
                        FriendCards[i].gameObject.SetActive(false);
                        FriendNickLabelObjs[i].SetActive(false);
                    }
                }
            }
        }
        else {
            int rand = UnityEngine.Random.Range(0, 4);

            for (int i = 0; i < FriendCards.Length; ++i) {
                if (i < rand) {
                    PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(UnityEngine.Random.Range(0, 400));

                    FriendCards[i].Init(-1, card, 0, false);
                    FriendCards[i].gameObject.SetActive(true);
                    FriendNickLabel[i].text = "Nickname";
                    FriendNickLabelObjs[i].SetActive(true);
                }
                else {
                    FriendCards[i].gameObject.SetActive(false);
                    FriendNickLabelObjs[i].SetActive(false);
                }
            }
        }

        // Arms Update to make its first restart of the tag animation 2 to 5 seconds from now.
        timeTagItemAnimStart = Time.time + UnityEngine.Random.Range(2.0f,5.0f);
        InitExploreInfo(infozData.nIdx);
    }

    /// <summary>
    /// Shows the rank area and hides every explore widget and the explore card.
    /// </summary>
    void InitExploreInfo(int missionIdx) {
        int grade = UserData.Instance.Grade(missionIdx);

        RankObj.SetActive(true);

        ExploreObj.SetActive(false);
        ExploreRewardObj.SetActive(false);
        ExploreCardItem.gameObject.SetActive(false);
    }

    static string gradeSpriteName(int grade) {
        return String.Format(gradeSpriteNameFormat, grade);
    }

    /// <summary>
    /// The entry checks run in order, and each one shows a popup and stops. They reject a locked
    /// single mission, a missing info record, too little stamina, and a card count above CardMax. A
    /// mission that passes has its ids stored in GlobalVariables and its friend helper cleared
    /// before the formation panel opens.
    /// </summary>
    public void OnClicked() {
        MissionInfozData missionInfozData = GameData.missions.GetMission(this.missionInfozIdx);

        if (GlobalVariables.Instance.MissionType == MissionType.SingleMission) {
            // A mission counts as locked when its stage is higher than the user's, or when the
            // stage is the same and the mission id is higher. For example, a user at 2-5 can't
            // open 2-6 or 3-1.
            if (UserData.Instance.StageId < stageId || (UserData.Instance.StageId == stageId && UserData.Instance.MissionId < missionId)) {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Quest_Disable_PopupTitle), LanguageData.UIString(LanguageKey.Quest_Disable_PopupDesc), null, null, false);
                return;
            }
        }

        if (missionInfozData == null) {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null, false);
            return;
        }

        if (missionInfozData.nNeedSTP > UserData.Instance.StaminaNow) {
            CommonPopup.Instance.ShowInsufficientStaminaPopup();
            return;
        }

        // Only a count strictly above CardMax blocks entry, so being exactly at the cap still lets
        // the mission start.
        if (UserData.Instance.Cards.Count > UserData.Instance.CardMax) {
            MainMenuPanelManager.Instance.HangarFullPopup.Show();
            return;
        }

        GlobalVariables.Instance.StageId = this.stageId;
        GlobalVariables.Instance.MissionId = this.missionId;
        GlobalVariables.Instance.FriendHelper = null;
        GlobalVariables.Instance.FriendHelperType = FriendHelperType.Friend;

        // Special, hard and arbeit missions also store their info index as SpecialMissionIdx.
        // Special and hard records are checked with the server in a callback, while this method
        // goes on to open the formation panel. If that check comes back negative, a popup appears
        // whose close returns to the previous panel. An arbeit mission with no PartTimeReset left
        // stops here and sends the user to the world panel.
        if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission || GlobalVariables.Instance.MissionType == MissionType.HardMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit) {
            GlobalVariables.Instance.SpecialMissionIdx = this.missionInfozIdx;

            MissionInfozData missionData = GameData.missions.GetMission(this.missionInfozIdx);
            
            if (missionData.nMissionType == (int)MissionType.MT_SPECIAL || missionData.nMissionType == (int)MissionType.MT_HARD) {
                LoadingSpinner.Instance.Show();

                NetworkManager.CheckSpecialMission(missionData, (p) => {
                    LoadingSpinner.Instance.Hide();

                    MSGSM_CheckSpecialMission res = p as MSGSM_CheckSpecialMission;

                    // A null or failed response only hides the spinner; no popup is shown.
                    if (res == null)
                        return;

                    if (!res.MSGHeader.bResult)
                        return;
                    
                    if (!res.m_Data.bCheck) {
                        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.SpecialQuest_Popup_Title), LanguageData.UIString(LanguageKey.SpecialQuest_Cannot_Entrance), null, () => {
                            MainMenuPanelManager.Instance.ChangePrevPanel();
                        }, false);
                            DebugEx.Log("Cannot enter quest.");
                        return;
                    }
                });
            }
            else if (missionData.nMissionType == (int)MissionType.MT_ARBEIT && UserData.Instance.PartTimeReset <= 0)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.SpecialQuest_Popup_Title), LanguageData.UIString(LanguageKey.SpecialQuest_Cannot_Entrance_Count), null, () =>
                {
                    MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_WORLD);
                }, false);
                DebugEx.Log("Cannot enter quest. (no try count)");
                return;
            }
        }

        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
    }

    /// <summary>
    /// Once the armed time passes, schedules the next run 2 to 5 seconds ahead, picks a frame rate
    /// of 30 to 44 (the int Range excludes 45), and restarts the tag animation from its first
    /// frame.
    /// </summary>
    void Update() {
        if(timeTagItemAnimStart > 0.0f && Time.time > timeTagItemAnimStart && spriteTagItem != null)
        {
            timeTagItemAnimStart = Time.time + UnityEngine.Random.Range(2.0f,5.0f);
            spriteTagItem.framesPerSecond = UnityEngine.Random.Range(30,45);
            spriteTagItem.ResetToBeginning();
        }
    }
}
