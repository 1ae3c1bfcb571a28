/*
 * Fills in and shows a PVP result popup. Two ShowPopup overloads fill in the player's score and
 * leader card and the enemy's details, taking them either from global PVP state or from a passed
 * PVPMissionData record. Each then activates the object, plays the forward animation and a sound,
 * and sets IsShow. HidePopup undoes this, and both close buttons go through it. IsShow is the only
 * state the methods share, so each show runs once per open and each hide once per close.
 */
using UnityEngine;

public class PVPResultPopup : MonoBehaviour
{
    public Animation anim;
    public AudioClip popupShowClip;

    public UILabel TitleLabel;

    public UILabel MyScoreLabel;
    public UILabel MyPointLabel;
    public UILabel MyResultLabel;
    public PlayingCardItem MyPlayingCardItem;

    public UILabel EnemyNickNameLabel;
    public UILabel EnemyScoreLabel;
    public UILabel EnemyPointLabel;
    public UILabel EnemyResultLabel;
    public PlayingCardItem EnemyPlayingCardItem;

    public UILabel CloseBtnLabel;

    public UISprite QuestionMark;

    public static PVPResultPopup Instance
    {
        // Goes through PVPPanel, so it throws while no PVP panel has started.
        get { return PVPPanel.Instance.ResultPopup; }
    }

    public bool IsShow { get; private set; }

    /// <summary>
    /// Only the labels whose text never changes are set here, once. Score, result and nickname
    /// labels are filled on every show.
    /// </summary>
    void Start()
    {
        TitleLabel.text = LanguageData.UIString(LanguageKey.PVP_Result_Label);
        MyPointLabel.text = LanguageData.UIString(LanguageKey.PVP_Popup_Point_Label);
        EnemyPointLabel.text = LanguageData.UIString(LanguageKey.PVP_Popup_Point_Label);
        CloseBtnLabel.text = LanguageData.UIString(LanguageKey.PVP_Popup_Close_Btn);
    }
    /// <summary>
    /// Reads GlobalVariables.PVPMission and pvpinfo. It does not write the result labels or the
    /// enemy score label, so they keep whatever text they had before.
    /// </summary>
    public void ShowPopup()
    {
        // Each show method ignores calls while the popup is already open, so one call cannot
        // overwrite the other's contents.
        if (IsShow) return;

        //Score 설정
        MyScoreLabel.text = GlobalVariables.PVPMission.nScore.ToString("#,##0");

        //Card 설정
        PlayingCardInfozData leaderCardInfoz = GameData.playingCards.GetPlayingCard(UserData.Instance.LeaderCard.cardInfoIdx);
        MyPlayingCardItem.Init(-1, leaderCardInfoz, UserData.Instance.LeaderCard.exp, false);

        //익명 상대 설정
        if (GlobalVariables.pvpinfo.nPVPType == 1)
        {
            // When nPVPType is 1 the opponent stays anonymous: the question mark takes the place
            // of the enemy card.
            EnemyNickNameLabel.text = LanguageData.UIString(LanguageKey.PVP_AnonymousEnemy_Label);
            QuestionMark.gameObject.SetActive(true);
            EnemyPlayingCardItem.gameObject.SetActive(false);
        }
        else
        {
            // Both active flags are set here because an earlier anonymous show may have left the
            // question mark on and the card off.
            PlayingCardInfozData enemyLeaderCard = GameData.playingCards.GetPlayingCard(GlobalVariables.pvpinfo.nleaderCardIdx);
            EnemyPlayingCardItem.Init(-1, enemyLeaderCard, GlobalVariables.pvpinfo.nleaderCardExp, false);
            EnemyNickNameLabel.text = GlobalVariables.pvpinfo.szNickName;
            QuestionMark.gameObject.SetActive(false);
            EnemyPlayingCardItem.gameObject.SetActive(true);
        }

		gameObject.SetActive(true);
		ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);

		AudioManager.Instance.playSoundEffect(popupShowClip, 1f);

        IsShow = true;
    }

    /// <summary>
    /// Takes everything from the result record, including the enemy's score and leader card. It
    /// leaves the active state of QuestionMark and the enemy card as they are.
    /// </summary>
    public void ShowPopup(PVPMissionData pvpResult)
    {
        if (IsShow) return;

        
        //Score 설정
        MyScoreLabel.text = pvpResult.score.ToString("#,##0");
        //Card 설정
        PlayingCardInfozData leaderCardInfoz = GameData.playingCards.GetPlayingCard(UserData.Instance.LeaderCard.cardInfoIdx);
        MyPlayingCardItem.Init(-1, leaderCardInfoz, UserData.Instance.LeaderCard.exp, false);

        //결과 설정		
        if (pvpResult.resultType == 0)
        {
            // resultType 0 is a loss, 1 a win and 2 a draw, and the enemy gets the opposite label.
            // For example, resultType 1 puts the win label plus "!" on my side and the lose label
            // plus "!" on the enemy's.
            MyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Lose_Label) + "!";
            EnemyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Win_Label) + "!";
        }
        else if (pvpResult.resultType == 1)
        {
            MyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Win_Label) + "!";
            EnemyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Lose_Label) + "!";
        }
        else if (pvpResult.resultType == 2)
        {
            MyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Draw_Label) + "!";
            EnemyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Draw_Label) + "!";
        }
        else
		{
			// Any other value, such as 3 or -1, shows the draw label with "!!" for me and the
			// reject label for the enemy.
			MyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Draw_Label) + "!!";
			EnemyResultLabel.text = LanguageData.UIString(LanguageKey.PVP_Reject_Label) + "!";
		}

        //적 설정
        EnemyNickNameLabel.text = pvpResult.nickName;
        // The "#,##0" format groups thousands, so 1234567 becomes "1,234,567" under a culture that
        // uses commas, and 0 shows as "0".
        EnemyScoreLabel.text = pvpResult.buddyScore.ToString("#,##0");
        PlayingCardInfozData enemyLeaderCard = GameData.playingCards.GetPlayingCard(pvpResult.LeaderCard.nPlayerCardInfoIdx);
        EnemyPlayingCardItem.Init(-1, enemyLeaderCard, pvpResult.LeaderCard.nExp, false);

        gameObject.SetActive(true);
		ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);

		AudioManager.Instance.playSoundEffect(popupShowClip, 1f);

        IsShow = true;
    }

	public void HidePopup()
    {
        // Deactivating first means the reverse animation plays on an inactive object.
        if (!IsShow) return;

        gameObject.SetActive(false);
		ActiveAnimation.Play(anim, AnimationOrTween.Direction.Reverse);

		// The same clip plays on hide as on show.
		AudioManager.Instance.playSoundEffect(popupShowClip, 1f);

        IsShow = false;
    }

    public void OnClickedCloseBtn()
    {
        HidePopup();
        // Closing on the results tab reloads the result list so the row just seen is refreshed;
        // on the matchmaking tab its friend list stays.
        if (PVPPanel.SelectedTab == PVPPanel.Tab.RESULT)
            GetComponentInParent<PVPPanel>().SetPVPResult();
    }
    // 인게임판에 쓰는 거임.
    public void OnClickedCloseBtn2()
    {
        // Only hides the popup and reloads no result list, unlike OnClickedCloseBtn.
        HidePopup();
    }
}
