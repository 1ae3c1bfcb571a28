/*
 * Confirmation popup for one challenge stage. UpdateInfo fills it from the stage's MissionData and
 * MissionInfozData: the element icon, the user's best score, the boss name, HP and defence, and
 * distinct reward cards laid out in a centred row. OK is enabled only for the user's current
 * challenge stage. Clicking it hides the popup, then either reports a problem with today's
 * challenge info or opens the challenge deck panel. Show and Hide play the animation and set
 * IsShow.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeStagePopup : MonoBehaviour
{
	public Animation	anim;

	public UILabel		TitleLabel;
	public UILabel		StageLabel;
	public UISprite		ElementalSprite;
	public UITexture	BossTexture;
	public UILabel		RewardTitleLabel;
	public PlayingCardItem[] rewardCards;
	public UILabel		CancelBtnLabel;
	public UILabel		OKBtnLabel;

	public UILabel		BossNameLabel;
	public UILabel		BossHPLabel;

	public GameObject	OkBtnObj;

	private UIButton	OkBtn;

	public UILabel		ScoreLabel;

	// Use this for initialization
	void Start ()
	{
		TitleLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_Title_Label	);
		RewardTitleLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_RewardTitle_Label	);
		CancelBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_Cancel_Btn	);
		OKBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_Ok_Btn	);

		// Cached here because UpdateInfo reads its default and disabled colours, so Start must
		// have run before UpdateInfo.
		OkBtn = OkBtnObj.GetComponent<UIButton>();
	}
	
	public void UpdateInfo(int stageNum, MissionData mission, MissionInfozData missionInfozData)
	{
		StageLabel.text = string.Format(LanguageData.UIString(LanguageKey.ChallengePopup_Stage_Format), stageNum);

		ElementalSprite.spriteName = ElementalHelper.ElementalBallSpriteName(mission.Elemental);

		// Other stages can be viewed but not started: the OK collider is turned off and the label
		// takes the button's disabled colour.
		if(stageNum == UserData.Instance.ChallengeStage)
		{
			OkBtnObj.collider.enabled = true;
			OKBtnLabel.color = OkBtn.defaultColor;
		}
		else
		{
			OkBtnObj.collider.enabled = false;
			OKBtnLabel.color = OkBtn.disabledColor;
		}

		// Scores are stored from index 0, so stage 3 needs at least 3 entries and reads index 2. A
		// score of 0 shows no text.
		if(UserData.Instance.ChallengeScores.Count >= stageNum && UserData.Instance.ChallengeScores[stageNum - 1] > 0)
		{
			int	score = UserData.Instance.ChallengeScores[stageNum - 1];
			ScoreLabel.text = string.Format(LanguageData.UIString(LanguageKey.ChallengePopup_Score_Format), score);
		}
		else
			ScoreLabel.text = string.Empty;


		int	bossIdx = mission.BossIdx;
		int formationIdx = mission.BossFormationNum;
		if(bossIdx >= 0)
		{
			BossTexture.mainTexture = ResourceManager.Instance.BossPlaneTexture(bossIdx);

			// Pads to two digits: bossIdx 7 looks up "Boss07".
			string bossIdxName = string.Format("Boss{0:00}", bossIdx);

			EnemyInfozData enemy = GameData.enemies.GetEnemy(bossIdxName);
			int		missionNum = missionInfozData.nMissionNum;
			MissionValueInfozData missionValue = GameData.MissionValues.GetMissionValueChallenge(stageNum, missionNum, formationIdx);
			if(missionValue == null)
			{
				missionValue = GameData.MissionValues.GetMissionValueChallenge(stageNum, missionNum, formationIdx);
			}

			// Without a mission value, the enemy's base HP is used. With an fHpFactor of 1.5, an
			// nHp of 1000 shows as 1500, truncated to an int.
			float	hpFactor = missionValue != null ? missionValue.fHpFactor : 1.0f;
			
			string	bossName = LanguageData.EnemyName(bossIdxName);
			int		hp = (int)(enemy.nHp * hpFactor);
			int		defence = enemy.nDefence;
			
			BossNameLabel.text = bossName;
			BossNameLabel.gameObject.SetActive(true);
			BossHPLabel.text = string.Format("{0} : {1}, {2} : {3}", LanguageData.UIString(LanguageKey.Status_Hp), hp, LanguageData.UIString(LanguageKey.Status_Defence), defence);
			BossHPLabel.gameObject.SetActive(true);
		}
		else
		{
			BossTexture.mainTexture = null;
			BossNameLabel.gameObject.SetActive(false);
			BossHPLabel.gameObject.SetActive(false);
		}

		// There are six fixed reward slots. A slot is listed only when its probability is
		// positive, with -1 as the last RewardData argument.
		RewardInfozData reward = GameData.rewards.GetReward(missionInfozData.nRewardInfoIdx);
		List<RewardData>	rewardData = new List<RewardData>();
		if(reward.nProbability0 > 0)
		{
			rewardData.Add(new RewardData(reward.nIdxType0, reward.nIdx0, reward.nAmount0, -1));
		}
		if(reward.nProbability1 > 0)
		{
			rewardData.Add(new RewardData(reward.nIdxType1, reward.nIdx1, reward.nAmount1, -1));
		}
		if(reward.nProbability2 > 0)
		{
			rewardData.Add(new RewardData(reward.nIdxType2, reward.nIdx2, reward.nAmount2, -1));
		}
		if(reward.nProbability3 > 0)
		{
			rewardData.Add(new RewardData(reward.nIdxType3, reward.nIdx3, reward.nAmount3, -1));
		}
		if(reward.nProbability4 > 0)
		{
			rewardData.Add(new RewardData(reward.nIdxType4, reward.nIdx4, reward.nAmount4, -1));
		}
		if(reward.nProbability5 > 0)
		{
			rewardData.Add(new RewardData(reward.nIdxType5, reward.nIdx5, reward.nAmount5, -1));
		}

		List<int>	cards = new List<int>();

		// Type 1 rewards give a card index directly, and type 3 rewards give the card of the box's
		// first entry. Other types add nothing, and each card is kept once, in first-seen order.
		for(int i=0; i < rewardData.Count; ++i)
		{
			if(rewardData[i].type == 1)
			{
				int card = rewardData[i].idx;
				if(cards.Contains(card) == false)
					cards.Add(card);
			}
			else if(rewardData[i].type == 3)
			{
				List<RewardBoxInfozData> box = GameData.rewardBoxes.Box(rewardData[i].idx);
				if(box != null && box.Count > 0)
				{
					int card = box[0].nPlayingCardIdx;
					if(cards.Contains(card) == false)
						cards.Add(card);
				}
				
			}
		}

		// Cards beyond the number of rewardCards slots are dropped.
		int max = Mathf.Min(cards.Count, rewardCards.Length);

		const float PlayingCardGap = 120.0f;
		for(int i=0; i < max; ++i)
		{
			PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(cards[i]);
			rewardCards[i].Init(-1, card, 0, false);
			rewardCards[i].gameObject.SetActive(true);

			// Centres the row on x = 0: with 3 cards and a gap of 120, x is -120, 0 and 120, and a
			// single card sits at 0.
			rewardCards[i].transform.localPosition = new Vector3((max - 1) * -PlayingCardGap / 2.0f + i * PlayingCardGap, 0.0f, 0.0f);
		}
		// Slots with no card are hidden, so cards from an earlier UpdateInfo don't stay visible.
		for(int i=max; i < rewardCards.Length; ++i)
		{
			rewardCards[i].gameObject.SetActive(false);
		}


	
	}


	public bool IsShow { get; private set; }

	public void Show()
	{
		ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);

		IsShow = true;
	}

	public void Hide()
	{
		ActiveAnimation.Play(anim, AnimationOrTween.Direction.Reverse);

		IsShow = false;
	}

	public void OnClickedOKBtn()
	{
		Hide();
		
		// Hide runs first, so the popup closes whatever follows: a message when there is no info
		// for today, an error when saved challenge cards belong to a key other than today's, or
		// else the deck panel.
		_ChallengeInfo info = ChallengeInfoData.Instance.TodayInfo();
		if(info == null)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label), LanguageData.UIString(LanguageKey.Challenge_NoChallengeInfo_PopupDesc), null, null, false);
		}
		else if(UserData.Instance.ChallengeUserCards.Count > 0 && info.szKey != UserData.Instance.ChallengeInfoKey)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label), LanguageData.UIString(LanguageKey.Challenge_ChallengeInfoError_PopupDesc), null, null, false);
		}
		else
		{
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CHALLENGE_DECK);
		}
	}
	public void OnClickedCancelBtn()
	{
		Hide();
	}

}
