/*
 * Shows the end-of-match result screens for four modes (challenge, raid, PVP and quest) as
 * coroutines that reveal panels and labels one step at a time, with most waits multiplied by
 * skipTime. Each Show coroutine first calls its Init method, which fills the localized texts and
 * marks that mode as active. Update then lets any left mouse press drop skipTime to 0.01 so that
 * the remaining steps run almost at once. Challenge and quest clears call NetworkManager.RewardBox
 * and fill card widgets in its callback. The quest reward is split into a pre-step and a post-step
 * that runs when a box is picked, and Redraw asks the server for a retry. Button handlers set
 * GlobalVariables.Instance.MainMenuPanelName, sometimes raise a static flag, and then call
 * GameUI.Instance.LoadMainMenu, while Start clears those flags and resets totalReward to 6.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity calls Start once and Update every frame. The Show coroutines are meant to be run with
/// StartCoroutine, and the OnClicked handlers are button targets.
/// </summary>
public class GameResultUI : MonoBehaviour {

	//Languages//
	public UILabel MainLabel_Challenge;
	public UILabel MainLabel_Raid;
	public UILabel MainLabel_PVP;
	public UILabel MainLabel_Quest;
	
	//Panels//
	public GameObject Challenge_ResultObj;
	public GameObject Raid_ResultObj;
	public GameObject PVP_ResultObj;
	public GameObject Quest_ResultObj;

	//Variables//
	private int cash = 0;
	private int totalDamage = 0;
	/// <summary>
	/// Set to true by the matching Init method and never set back to false here. Update acts on
	/// clicks only while at least one is true, so a click before any result screen starts does not
	/// shorten the waits.
	/// </summary>
	private bool inChallengeCheck = false;
	private bool inRaidCheck = false;
	private bool inPVPCheck = false;
	private bool inQuestCheck = false;
	
	/// <summary>
	/// Stored by the quest coroutines and passed by Redraw to RewardBoxRetry. ShowDeafeatQuest
	/// stores missionIdx and grade but leaves clearCount unchanged, and all three start at -1.
	/// </summary>
	private int missionIdx = -1;
	private int grade = -1;
	private int clearCount = -1;
	
	/// <summary>
	/// Static so they outlive this component when LoadMainMenu changes screens. Whatever loads next
	/// can then tell a restart, a next stage or an upgrade trip apart. A new instance's Start sets
	/// all five back to false.
	/// </summary>
	public static bool reStartCheck = false;
	public static bool reStartCheck_Raid = false;
	public static bool nextStageCheck = false;
	public static bool challengeCheck = false;
	public static bool questCheck = false;
	
	/// <summary>
	/// Copied from the quest coroutine arguments. Each one chooses between the check sprite and the
	/// X sprite for its row.
	/// </summary>
	private bool bKillAll = false;
	private bool bNoChage = false;
	private bool bBossTime = false;
	
	// Animation //
	float skipTime = 0.33f; //1.0 = no skip//
	float value = 0;

	/// <summary>
	/// Clears the static flags left by a previous result screen before any coroutine runs.
	/// </summary>
	void Start () {
		reStartCheck = false;
		reStartCheck_Raid = false;
		nextStageCheck = false;
		challengeCheck = false;
		questCheck = false;
		// Redraw lowers the static slot count, so it has to be restored to 6 for each new result
		// screen.
		totalReward = 6;
	}
	
	
	#region Challenge
	// Variable //
	public GameObject SparkEffectObj_Challenge;
	
	public UISprite ResultSprite_Challenge;
	
	public GameObject ResultLabelObj_Challenge;
	public UILabel ResultLabel_Challenge;
	
	public UILabel BestRecordLabel_Challenge;
	public GameObject BestRecordLabelInLabelObj_Challenge;
	public UILabel BestRecordLabelInLabel_Challenge;
	
	public GameObject ObtainGhemLabelInLabelObj_Challenge;
	public UILabel ObtainGhemLabel_Challenge;
	public UILabel ObtainGhemLabelInLabel_Challenge;
	
	public GameObject TotallScoreLabelObj_Challenge;
	public UILabel TotallScoreLabel_Challenge;
	
	
	// Btn //
	public GameObject ShopBtn_Challenge;
	public UILabel ShopBtnLabel_Challenge;

	public GameObject BuildUpBtn_Challenge;
	public UILabel BuildUpBtnLabel_Challenge;

	public GameObject GachaBtn_Challenge;
	public UILabel GachaBtnLabel_Challenge;

	public GameObject ConfirmBtn_Challenge;
	public UILabel ConfirmBtnLabel_Challenge;
	
	public GameObject ReTryBtn_Challenge;
	public UILabel ReTryBtnLabel_Challenge;
	
	public GameObject ConfirmBtn2_Challenge;
	public UILabel ConfirmBtnLabel2_Challenge;
		
	// CardItem //
	public GameObject CardItem_Challenge;
	/// <summary>
	/// Card widget filled from the RewardBox reply on a challenge clear and sorted by GetTime.
	/// </summary>
	public DictionaryCardItem dictionaryCardItem;
	
	/// <summary>
	/// Called at the start of both challenge coroutines. It turns on click-to-skip and fills the
	/// fixed label and button texts, so it must run before any of those labels become visible.
	/// </summary>
	public void InitChalllenge()
	{
		inChallengeCheck = true;

		MainLabel_Challenge.text = LanguageData.UIString(LanguageKey.Challenge_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
		MainLabel_Challenge.color = new Color(1f, 0.96f, 0.63f, 1f);
        BestRecordLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResultUI_BestRecord);
		ObtainGhemLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);

		ShopBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.Shop_Title_Label);
		BuildUpBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.Upgrade_Title_Label);
		GachaBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.Gacha_Title_Label);
		ConfirmBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
		ConfirmBtnLabel2_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
	}

	/// <summary>
	/// Reveals, in order, the score, the best-record line, the gained ghem and the total, then asks
	/// the server for a reward box. Both the callback and this coroutine's final step activate
	/// ConfirmBtn2_Challenge, so the button can appear before the server replies. Clicking it leads
	/// to ShowClearChallengePostStep.
	/// </summary>
	public IEnumerator ShowClearChallengePreStep(int totalScore, int gainGhem, int missionIdx, int grade)
	{
		InitChalllenge();
		
		yield return new WaitForSeconds(0.3f * skipTime);
		ResultSprite_Challenge.spriteName = "ms_result_bg2";
		Challenge_ResultObj.SetActive(true);
		SparkEffectObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ResultLabel_Challenge.text = totalScore.ToString("#,##0");
		ResultLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		// missionIdx is read as 1-based here, so mission 1 is compared with BestScores[0]. A
		// strictly higher score shows "NEW!!!" in the highlight colour, while an equal score falls
		// to the else branch.
		if (totalScore > UserData.Instance.PCInfo.m_ChallengeMission.BestScores[missionIdx - 1])
		{
			BestRecordLabelInLabel_Challenge.color = new Color(1f, 0.96f, 0.63f, 1f);
			BestRecordLabelInLabel_Challenge.text = "NEW!!!";
		}
		else
		{
			// This branch shows UserData.Instance.ChallengeBestScore rather than the per-mission
			// BestScores entry used in the comparison above.
			BestRecordLabelInLabel_Challenge.text = UserData.Instance.ChallengeBestScore.ToString("#,##0");
		}
		BestRecordLabelInLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ObtainGhemLabelInLabel_Challenge.text = gainGhem.ToString("#,##0");
		ObtainGhemLabelInLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		TotallScoreLabel_Challenge.text = totalScore.ToString("#,##0") + " " + LanguageData.UIString(LanguageKey.PVP_Popup_Point_Label);
		TotallScoreLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);

		LoadingSpinner.Instance.Show();
		// Sends the mission, the clear count taken from UserData and the grade. The callback hides
		// the spinner and shows the confirm button before checking the reply, so a null or failed
		// reply still leaves the screen usable, just without a card.
		NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, delegate(Protocol p)
		{	
			LoadingSpinner.Instance.Hide();

			ConfirmBtn2_Challenge.SetActive(true);

			MSGSM_RewardBox msg = p as MSGSM_RewardBox;
			if (msg == null || !msg.MSGHeader.bResult)
				return;

			int playingCardID = msg.m_Data.Card.nPlayerCardInfoIdx;

			// The reward card is looked up by the nPlayerCardInfoIdx from the reply and shown only
			// after it is initialized.
			dictionaryCardItem.Init(GameData.playingCards.GetPlayingCard(playingCardID));
			dictionaryCardItem.SetSortType(PlayingCardSortType.GetTime);
			dictionaryCardItem.SetEnable(true);
			CardItem_Challenge.SetActive(true);
		});		
		
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ConfirmBtn2_Challenge.SetActive(true);
		
		yield return null;
	}

	/// <summary>
	/// Started by OnClickedConfirmBtn2_Challenge. It hides the card and the intermediate button and
	/// shows the navigation buttons. Its first wait does not use skipTime, so it always lasts 0.5
	/// s.
	/// </summary>
	public IEnumerator ShowClearChallengePostStep()
	{
		yield return new WaitForSeconds(0.5f);
		
		CardItem_Challenge.SetActive(false);
		
		ConfirmBtn2_Challenge.SetActive(false);

		ShopBtn_Challenge.SetActive(true);
		BuildUpBtn_Challenge.SetActive(true);
		GachaBtn_Challenge.SetActive(true);
		
		ConfirmBtn_Challenge.SetActive(true);
		// Below the last stage, the retry button is relabelled as "next challenge".
		// OnClickedReTryBtn_Challenge tells next from restart by this text. On the last stage the
		// button stays hidden and confirm moves to the centre at (0, -350).
		if (GlobalVariables.Instance.ChallengeStageIdx < ReadOnlyValues.MaxChallengeStage)
		{
			ReTryBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Next_Challenge_Btn);
			ReTryBtn_Challenge.SetActive(true);
		}
		else
		{
			ConfirmBtn_Challenge.transform.localPosition = new Vector3(0, -350, 0);
			ReTryBtn_Challenge.SetActive(false);
		}
			
		yield return null;
	}


	/// <summary>
	/// Loss path: the same reveal order with the defeat background and ghem fixed at "0". It makes
	/// no network call and goes straight to the navigation buttons.
	/// </summary>
	public IEnumerator ShowDefeatChallenge(int totalScore)
	{		
		InitChalllenge();
		
		ResultSprite_Challenge.spriteName = "ms_result_bg3";
		yield return new WaitForSeconds(0.5f * skipTime);
		Challenge_ResultObj.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ResultLabel_Challenge.text = totalScore.ToString("#,##0");
		ResultLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		BestRecordLabelInLabel_Challenge.text = UserData.Instance.ChallengeBestScore.ToString("#,##0");
		BestRecordLabelInLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ObtainGhemLabelInLabel_Challenge.text = "0";
		ObtainGhemLabelInLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		TotallScoreLabel_Challenge.text = totalScore.ToString("#,##0") + " " + LanguageData.UIString(LanguageKey.PVP_Popup_Point_Label);
		TotallScoreLabelObj_Challenge.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		
		CardItem_Challenge.SetActive(false);
		
		ConfirmBtn2_Challenge.SetActive(false);
		
		ShopBtn_Challenge.SetActive(true);
		BuildUpBtn_Challenge.SetActive(true);
		GachaBtn_Challenge.SetActive(true);
		
		ConfirmBtn_Challenge.SetActive(true);
		
		// This label text is what OnClickedReTryBtn_Challenge compares against to choose a restart
		// over the next stage.
		ReTryBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
		ReTryBtn_Challenge.SetActive(true);
		yield return null;
	}

	#endregion
	
	
	
	#region Raid
	// Variable //
	public GameObject[] UserObj = new GameObject[5];
	public UILabel[] UserNameLabel = new UILabel[5];
	public UILabel[] UserScoreLabel = new UILabel[5];
	public GameObject BossHPSpriteObj_Raid;
	public UISprite BossHPSprite_Raid;
	public GameObject BossHPLabelObj_Raid;
	public UILabel BossHPLabel_Raid;
	public GameObject BossClearObj_Raid;

	public GameObject SparkEffectObj_Raid;
	
	public GameObject ResultLabelObj_Raid;
	public UILabel ResultLabel_Raid;
	
	public GameObject ObtainGhemLableInLabelObj_Raid;
	public UILabel ObtainGhemLabel_Raid;
	public UILabel ObtainGhemLabelInLabel_Raid;
	
	// Btn //
	public GameObject ConfirmBtn_Raid;
	public UILabel ConfirmBtnLabel_Raid;
	
	public GameObject ConfirmBtn2_Raid;
	public UILabel ConfirmBtnLabel2_Raid;
	
	public GameObject ReTryBtn_Raid;
	public UILabel ReTryBtnLabel_Raid;
	
	
	// Func //
	public void InitRaid()
	{
		inRaidCheck = true;
		reStartCheck_Raid = false;
		
		MainLabel_Raid.text = LanguageData.UIString(LanguageKey.RaidPanel_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
		MainLabel_Raid.color = new Color(1f, 0.96f, 0.63f, 1f);
		ObtainGhemLabel_Raid.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);

		ConfirmBtnLabel_Raid.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
		ConfirmBtnLabel2_Raid.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
		ReTryBtnLabel_Raid.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
	}
	
	/// <summary>
	/// Copies the room's players, sorts them by damage, and writes each name and a shortened score
	/// into its rank row. The row whose nickname matches the local user also sets the main result
	/// label from RaidManager's current score. The panel, effect, label, rows, ghem and boss-clear
	/// mark are then revealed in turn.
	/// </summary>
	public IEnumerator ShowClearRaid(int totalScore, int gainGhem)
	{
		InitRaid();
		
		_RaidRoom raidRoom = RaidManager.Instance.RaidRoom;
		int hpMax = RaidManager.Instance.MaxHP;
		float hpNow = RaidManager.Instance.CurHP;
		
		List<_RaidFriend> playerList = new List<_RaidFriend>();
		playerList.AddRange(raidRoom.PCInfoz.Values);
		// Comparing b against a gives descending order. For example, a at 300 and b at 500 returns
		// 200, so b comes first. List.Sort is not stable, so players with equal damage can come
		// out in either order.
		playerList.Sort((_RaidFriend a, _RaidFriend b)=>{return b.nDamage - a.nDamage;});
		
		for (int i = 0; i < playerList.Count; ++i)
		{
			UserNameLabel[i].text = playerList[i].szNickName;
			// The local player is found by nickname equality, so another player with the same
			// nickname would also take this branch.
			if (playerList[i].szNickName == UserData.Instance.Nickname)
			{
				// Shortening rule: below 100,000 the full number is shown with separators; below
				// 100,000,000 it is divided by 1,000 and gets "K"; otherwise it is divided by
				// 1,000,000 and gets "M". Integer division drops the remainder, so 2,345,678 shows
				// as "2,345K" and 150,000,000 as "150M".
				if (RaidManager.Instance.GetCurrentScore() < 100000)
				{
					ResultLabel_Raid.text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
				}
				else if (RaidManager.Instance.GetCurrentScore() < 100000000)
				{
					ResultLabel_Raid.text = string.Format("{0}K", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000 ) ).ToString("#,##0") );
				}
				else
				{
					ResultLabel_Raid.text = string.Format("{0}M", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000000 ) ).ToString("#,##0") );
				}
					
				// For the local row, the larger of the recorded damage and the current score is
				// shown. The current score is used when the damage is lower, and the damage
				// otherwise.
				if (playerList[i].nDamage < RaidManager.Instance.GetCurrentScore())
				{
					if (RaidManager.Instance.GetCurrentScore() < 100000)
					{
						UserScoreLabel[i].text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
					}
					else if (RaidManager.Instance.GetCurrentScore() < 100000000)
					{
						UserScoreLabel[i].text = string.Format("{0}K", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000 ) ).ToString("#,##0") );
					}
					else
					{
						UserScoreLabel[i].text = string.Format("{0}M", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000000 ) ).ToString("#,##0") );
					}
				}
				else if (playerList[i].nDamage < 100000)
				{
					UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
				}
				else if (playerList[i].nDamage < 100000000)
				{
					UserScoreLabel[i].text = string.Format("{0}K", ( playerList[i].nDamage / 1000 ).ToString("#,##0") );
				}
				else
				{
					UserScoreLabel[i].text = string.Format("{0}M", ( playerList[i].nDamage / 1000000 ).ToString("#,##0") );
				}
			}
			else if (playerList[i].nDamage < 100000)
			{
				UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
			}
			else if (playerList[i].nDamage < 100000000)
			{
				UserScoreLabel[i].text = string.Format("{0}K", ( playerList[i].nDamage / 1000 ).ToString("#,##0") );
			}
			else
			{
				UserScoreLabel[i].text = string.Format("{0}M", ( playerList[i].nDamage / 1000000 ).ToString("#,##0") );
			}
			
			totalDamage += playerList[i].nDamage;
		}
		
		yield return new WaitForSeconds(0.5f * skipTime);
		Raid_ResultObj.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		SparkEffectObj_Raid.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ResultLabelObj_Raid.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		// Only the first playerList.Count rows are activated; the remaining rows are left as they
		// were.
		for (int i = 0; i < playerList.Count; ++i)
		{
			UserObj[i].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.5f * skipTime);
		
		// Unlike the other amounts, the ghem count is shown without thousands separators.
		ObtainGhemLabelInLabel_Raid.text = gainGhem.ToString();
		ObtainGhemLableInLabelObj_Raid.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		BossClearObj_Raid.SetActive(true);
		
		ConfirmBtn_Raid.SetActive(true);
		
		yield return null;
	}
	
	/// <summary>
	/// Loss path: the same ranked table with ghem fixed at "0", followed by the boss HP bar and
	/// label and then the confirm and retry buttons. Unlike ShowClearRaid, it does not add to
	/// totalDamage and does not show the spark or boss-clear objects.
	/// </summary>
	public IEnumerator ShowDefeatRaid(int totalScore)
	{
		InitRaid();
		
		DebugEx.Log("222");
		_RaidRoom raidRoom = RaidManager.Instance.RaidRoom;
		int hpMax = RaidManager.Instance.MaxHP;
		float hpNow = RaidManager.Instance.CurHP;
		
		List<_RaidFriend> playerList = new List<_RaidFriend>();
		playerList.AddRange(raidRoom.PCInfoz.Values);
		playerList.Sort((_RaidFriend a, _RaidFriend b)=>{return b.nDamage - a.nDamage;});
		
		for (int i = 0; i < playerList.Count; ++i)
		{
			UserNameLabel[i].text = playerList[i].szNickName;
			if (playerList[i].szNickName == UserData.Instance.Nickname)
			{
				if (RaidManager.Instance.GetCurrentScore() < 100000)
				{
					ResultLabel_Raid.text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
				}
				else if (RaidManager.Instance.GetCurrentScore() < 100000000)
				{
					ResultLabel_Raid.text = string.Format("{0}K", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000 ) ).ToString("#,##0") );
				}
				else
				{
					ResultLabel_Raid.text = string.Format("{0}M", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000000 ) ).ToString("#,##0") );
				}
					
				if (playerList[i].nDamage < RaidManager.Instance.GetCurrentScore())
				{
					if (RaidManager.Instance.GetCurrentScore() < 100000)
					{
						UserScoreLabel[i].text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
					}
					else if (RaidManager.Instance.GetCurrentScore() < 100000000)
					{
						UserScoreLabel[i].text = string.Format("{0}K", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000 ) ).ToString("#,##0") );
					}
					else
					{
						UserScoreLabel[i].text = string.Format("{0}M", ( (int)( RaidManager.Instance.GetCurrentScore() / 1000000 ) ).ToString("#,##0") );
					}
				}
				else if (playerList[i].nDamage < 100000)
				{
					UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
				}
				else if (playerList[i].nDamage < 100000000)
				{
					UserScoreLabel[i].text = string.Format("{0}K", ( playerList[i].nDamage / 1000 ).ToString("#,##0") );
				}
				else
				{
					UserScoreLabel[i].text = string.Format("{0}M", ( playerList[i].nDamage / 1000000 ).ToString("#,##0") );
				}
			}
			else if (playerList[i].nDamage < 100000)
			{
				UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
			}
			else if (playerList[i].nDamage < 100000000)
			{
				UserScoreLabel[i].text = string.Format("{0}K", ( playerList[i].nDamage / 1000 ).ToString("#,##0") );
			}
			else
			{
				UserScoreLabel[i].text = string.Format("{0}M", ( playerList[i].nDamage / 1000000 ).ToString("#,##0") );
			}
		}
		
		yield return new WaitForSeconds(0.5f * skipTime);
		Raid_ResultObj.SetActive(true);		yield return new WaitForSeconds(0.5f * skipTime);
		
		ResultLabelObj_Raid.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		for (int i = 0; i < playerList.Count; ++i)
		{
			UserObj[i].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ObtainGhemLabelInLabel_Raid.text = "0";
		ObtainGhemLableInLabelObj_Raid.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		// The bar is scaled from its current width. A 400-wide sprite with 2,500 of 10,000 HP left
		// becomes 100 wide, so the width set in the scene is taken as full health.
		float HPBar = (BossHPSprite_Raid.width * hpNow) / (float)hpMax;
		BossHPSprite_Raid.width = (int)HPBar;
		BossHPSpriteObj_Raid.SetActive(true);
		
		// The unit is chosen from hpMax alone, so both numbers share it. Rounding is up: hpNow
		// 1,200 with hpMax 50,000,000 shows "2K / 50000K". Below 100,000, hpNow is printed as a
		// raw float.
		if (hpMax < 100000)
		{
			BossHPLabel_Raid.text = string.Format("{0} / {1}", hpNow, hpMax);
		}
		else if (hpMax < 100000000)
		{
			BossHPLabel_Raid.text = string.Format("{0}K / {1}K", Mathf.CeilToInt(hpNow / 1000f), Mathf.CeilToInt(hpMax / 1000f));
		}
		else
		{
			BossHPLabel_Raid.text = string.Format("{0}M / {1}M", Mathf.CeilToInt(hpNow / 1000000f), Mathf.CeilToInt(hpMax / 1000000f));
		}
		// This wait does not use skipTime, so the buttons appear at least 0.3 s after the HP
		// label.
		BossHPLabelObj_Raid.SetActive(true);	yield return new WaitForSeconds(0.3f);
		
		ConfirmBtn2_Raid.SetActive(true);
		ReTryBtn_Raid.SetActive(true);
		
		yield return null;
	}
	#endregion
	

	
	#region PVP
	// Variable //
	public GameObject ResultLabelObj_PVP;
	public UILabel ResultLabel_PVP;
	
	public UILabel BestRecordLabel_PVP;
	public GameObject BestRecordLabelInLabelObj_PVP;
	public UILabel BestRecordLabelInLabel_PVP;
	
	public UILabel PlayTimeLabel_PVP;
	public GameObject PlayTimeLableInLabelObj_PVP;
	public UILabel PlayTimeLabelInLabel_PVP;
	
	public UILabel ObtainEXPLabel_PVP;
	public GameObject ObtainEXPLableInLabelObj_PVP;
	public UILabel ObtainEXPLabelInLabel_PVP;
	
	public UILabel ObtainGhemLabel_PVP;
	public GameObject ObtainGhemLableInLabelObj_PVP;
	
	public UILabel ObtainGhemLabelInLabel_PVP;
	
	// Btn //
	public GameObject ConfirmBtn_PVP;
	public UILabel ConfirmBtnLabel_PVP;
	
	// Func //
	public void InitPVP()
	{
		inPVPCheck = true;

		MainLabel_PVP.text = LanguageData.UIString(LanguageKey.PVP_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
		MainLabel_PVP.color = new Color(1f, 0.96f, 0.63f, 1f);
		BestRecordLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResultUI_BestRecord);
		PlayTimeLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResultUI_PlayTime);
		ObtainEXPLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResult_GainExp_Label);
		ObtainGhemLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);
		
		ConfirmBtnLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
	}
	
	/// <summary>
	/// Reveals the score, the best-record line and the play time, then the confirm button. exp and
	/// ghem are not written to any label here.
	/// </summary>
	public IEnumerator ShowResultPVP(int totalScore, int playTime_hour, float playTime_minute, int exp, int ghem)
	{
		InitPVP();
		
		yield return new WaitForSeconds(0.5f * skipTime);
		PVP_ResultObj.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);

		ResultLabel_PVP.text = totalScore.ToString("#,##0");
		ResultLabelObj_PVP.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		// Any positive score is shown as "NEW" in the highlight colour, and zero or below shows
		// "0". No stored best score is consulted.
		if(totalScore > 0)
		{
			BestRecordLabelInLabel_PVP.color = new Color(1f, 0.96f, 0.63f, 1f);
			BestRecordLabelInLabel_PVP.text = "NEW";
		}
		else
		{
			BestRecordLabelInLabel_PVP.text = 0.ToString();
		}
		BestRecordLabelInLabelObj_PVP.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		// Minutes are truncated and padded to two digits, so hour 1 with 7.9 minutes shows "1:07".
		// Hours are not padded.
		PlayTimeLabelInLabel_PVP.text = playTime_hour.ToString() + ":" + ((int)playTime_minute).ToString("0#");
		PlayTimeLableInLabelObj_PVP.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime);
		
		ConfirmBtn_PVP.SetActive(true);
		
		yield return null;
	}
	#endregion
	
	#region Quest
	// Variable //
	public GameObject ResultSpriteObj_Quest;
	public UISprite ResultSprite_Quest;
	public GameObject SparkEffectObj_Quest;
	
	public GameObject RankSprite_QuestOBj;
	public UISprite RankSprite_Quest;
	
	public GameObject FailSprite_QuestOBj;
	public UISprite FailSprite_Quest;
	
	public GameObject DefeatEnemyLabelObj_Quest;
	public UILabel DefeatEnemyLabel_Quest;
	public GameObject DefeatEnemySpriteObj_Quest;
	public UISprite DefeatEnemySprite_Quest;
	
	public GameObject ObtainStarLabelObj_Quest;
	public UILabel ObtainStarLabel_Quest;
	public GameObject ObtainStarSpriteObj_Quest;
	public UISprite ObtainStarSprite_Quest;
	
	public GameObject DefeatBossLabelObj_Quest;
	public UILabel DefeatBossLabel_Quest;
	public GameObject DefeatBossSpriteObj_Quest;
	public UISprite DefeatBossSprite_Quest;
	
	public GameObject PlayTimeLabelObj_Quest;
	public UILabel PlayTimeLabel_Quest;
	public UILabel PlayTimeLabelInLabel_Quest;
	
	public GameObject ObtainEXPLabelObj_Quest;
	public UILabel ObtainEXPLabel_Quest;
	public UILabel ObtainEXPLabelInLabel_Quest;
	
	public GameObject ObtainGhemLabelObj_Quest;
	public UILabel ObtainGhemLabel_Quest;
	public UILabel ObtainGhemLabelInLabel_Quest;
	
	public GameObject TreasureBoxs_Quest;
	public GameObject TreasureBoxSelected_Quest;
	/// <summary>
	/// Sized from totalReward's value when the component is constructed. Serialized values set in
	/// the scene replace these arrays.
	/// </summary>
	public GameObject[] CardItems_Quest = new GameObject[totalReward];
	public GameObject CardItemSelected_Quest;
	public DictionaryCardItem[] dictionaryCardItems = new DictionaryCardItem[totalReward];
	public DictionaryCardItem dictionaryCardItem_F;

	/// <summary>
	/// Used only for hard missions. They hold an animation showing the card piece won and its
	/// count.
	/// </summary>
	public GameObject CardPieceAnim;
	public DictionaryCardItem Card4Piece;
	public UILabel labelNumPiece;
	
	
	// Btn //
	public GameObject ReDrawBtn_Quest;
	public UILabel ReDrawBtnLabel_Quest;
	public GameObject ReDrawPriceOBj_Quest;
	public UILabel ReDrawPriceLabel_Quest;
	
	public GameObject ConfirmBtn_Quest;
	public UILabel ConfirmLabel_Quest;
	
	public GameObject ReTryBtn_Quest;
	public UILabel ReTryBtnLabel_Quest;
	
	public GameObject NextBtn_Quest;
	public UILabel NextBtnLabel_Quest;

	public GameObject ShopBtn_Quest;
	public UILabel ShopBtnLabel_Quest;

	public GameObject BuildUpBtn_Quest;
	public UILabel BuildUpLabel_Quest;

	public GameObject GachaBtn_Quest;
	public UILabel GachaBtnLabel_Quest;

	public GameObject ConfirmBtn2_Quest;
	public UILabel ConfirmBtn2Label_Quest;
	
	public GameObject ReTryBtn2_Quest;
	public UILabel ReTryBtnLabel2_Quest;
	
	// Func //
	public void InitQuest()
	{
		inQuestCheck = true;

		MainLabel_Quest.text = LanguageData.UIString(LanguageKey.Quest_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
		MainLabel_Quest.color = new Color(1f, 0.96f, 0.63f, 1f);
		DefeatEnemyLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_DefeatEnemy);
		ObtainStarLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ObtainStar);
		DefeatBossLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_DefeatBoss);
		PlayTimeLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_PlayTime);
		ObtainEXPLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ObtainEXP);
		ObtainGhemLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ObtainGhem);
		
		ReDrawBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ReDraw);
		ConfirmLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
		ReTryBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
		NextBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Next_Btn);
		ShopBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.Shop_Title_Label);
		BuildUpLabel_Quest.text = LanguageData.UIString(LanguageKey.Upgrade_Title_Label);
		GachaBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.Gacha_Title_Label);
		ConfirmBtn2Label_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
		ReTryBtnLabel2_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
	}
	
	/// <summary>
	/// Stores the arguments for Redraw and then reveals the rank, the three check rows, the play
	/// time, the exp and the ghem. Hard missions play the card-piece animation and start the
	/// post-step themselves. Other missions request a reward box and show the box grid, and the
	/// post-step runs once a box is clicked.
	/// </summary>
	public IEnumerator ShowClearPreQuest(int missionIdx, int clearCount, int grade, int playTime_hour, float playTime_minute, bool killAll, bool noChange, bool bossTime, int gainExp, int gainGhem, int cardPieceIdx = -1, int cardPieceAmount = 0)
	{
		this.missionIdx = missionIdx;
		this.grade = grade;
		this.clearCount = clearCount;
		
		this.bKillAll = killAll;
		this.bNoChage = noChange;
		this.bBossTime = bossTime;
		
		InitQuest ();
		
		yield return new WaitForSeconds(0.5f * skipTime);
		Quest_ResultObj.SetActive(true);
		SparkEffectObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ResultSprite_Quest.spriteName = "ms_result_bg2";
		ResultSpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		// The sprite name is built from the grade, so grade 3 uses "MissionGrade3".
		RankSprite_Quest.spriteName = "MissionGrade" + grade.ToString();
		RankSprite_QuestOBj.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		DefeatEnemyLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		if (bKillAll)
		{
			DefeatEnemySprite_Quest.spriteName = "Clear_Check";
		}
		else
		{
			DefeatEnemySprite_Quest.spriteName = "Clear_X";
		}
		DefeatEnemySpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ObtainStarLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		if (bNoChage)
		{
			ObtainStarSprite_Quest.spriteName = "Clear_Check";
		}
		else
		{
			ObtainStarSprite_Quest.spriteName = "Clear_X";
		}
		ObtainStarSpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		DefeatBossLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		if (bBossTime)
		{
			DefeatBossSprite_Quest.spriteName = "Clear_Check";
		}
		else
		{
			DefeatBossSprite_Quest.spriteName = "Clear_X";
		}
		DefeatBossSpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		PlayTimeLabelInLabel_Quest.text = playTime_hour.ToString () + ":" + ((int)playTime_minute).ToString ("0#");
		PlayTimeLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ObtainEXPLabelInLabel_Quest.text = gainExp.ToString("#,##0");
		ObtainEXPLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ObtainGhemLabelInLabel_Quest.text = gainGhem.ToString("#,##0");
		ObtainGhemLabelObj_Quest.SetActive(true);
		
		if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
		{
			// When the lookup for cardPieceIdx gives null, the card widget is hidden but the piece
			// animation still plays.
			PlayingCardInfozData playinCardInfozData = GameData.playingCards.GetPlayingCard(cardPieceIdx);
			CardPieceAnim.SetActive(true);
			if (playinCardInfozData != null) 
			{
				Card4Piece.gameObject.SetActive(true);
				Card4Piece.Init(playinCardInfozData);
			}
			else
			{
				Card4Piece.gameObject.SetActive(false);
			}
			// The count label gets its text now but stays hidden until ShowClearPostQuest shows it
			// after the animation.
			labelNumPiece.gameObject.SetActive(false);
			labelNumPiece.text = cardPieceAmount.ToString ();
			CardPieceAnim.animation.Play();
			// Polls once per frame until the animation stops, so the post-step starts only when
			// the card-piece animation has finished.
			while( CardPieceAnim.animation.isPlaying )
			{
				yield return new WaitForEndOfFrame();
			}
			StartCoroutine(ShowClearPostQuest());
		}
		else
		{
			LoadingSpinner.Instance.Show();
			// Unlike Redraw, this request uses the clear count from UserData rather than the
			// clearCount argument.
			NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, delegate(Protocol p)
			                         {	
				LoadingSpinner.Instance.Hide();
				
				MSGSM_RewardBox msg = p as MSGSM_RewardBox;
				if (msg == null || !msg.MSGHeader.bResult)
					return;
				
				// The retry price comes from the reward entry named in the reply, and is stored in
				// cash for the redraw check.
				int rewardInfoIdx = msg.m_Data.m_PCInfo.m_Data.nCurrentRewardInfoIdx;
				cash = GameData.rewards.GetReward(rewardInfoIdx).nRetryCash;
				ReDrawPriceLabel_Quest.text = cash.ToString();
				
				int playingCardID = msg.m_Data.Card.nPlayerCardInfoIdx;
				
				// The won card goes into a random slot, and the other slots take CurrentRewardBoxz
				// entries in order. With totalReward 6 and nRandIndex 2, slots 0 and 1 get entries
				// 0 and 1, slot 2 gets the won card, and slots 3 to 5 get entries 2 to 4. So the
				// reply needs at least totalReward - 1 entries. dictionaryCardItem_F also receives
				// the won card.
				int j = 0;
				int nRandIndex = UnityEngine.Random.Range(0 , totalReward);
				for (int i = 0; i < totalReward; ++i)
				{
					if (i == nRandIndex)
					{
						dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(playingCardID));
						dictionaryCardItem_F.Init(GameData.playingCards.GetPlayingCard(playingCardID));
					}
					else
					{
						dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(msg.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz[j].nPlayingCardIdx));
						j++;
					}
				}
			});
			yield return new WaitForSeconds(0.5f* skipTime);
			
			// The grid's animation starts once the first 0.5 × skipTime wait is over, whether or
			// not the reward reply has arrived yet.
			TreasureBoxs_Quest.animation.Play();
			TreasureBoxs_Quest.SetActive(true);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Setting skipTime to 1 makes these steps last the full 0.5 s, until another click lowers it.
	/// For missions other than hard ones, the box grid is swapped for the chosen box and its card.
	/// The buttons shown then depend on the mission type.
	/// </summary>
	public IEnumerator ShowClearPostQuest()
	{
		skipTime = 1f;

		if (GlobalVariables.Instance.MissionType != MissionType.HardMission)
		{
			yield return new WaitForSeconds(0.5f* skipTime);
			
			TreasureBoxs_Quest.SetActive(false);
			TreasureBoxSelected_Quest.SetActive(true);
			CardItemSelected_Quest.SetActive(true);
			TreasureBoxSelected_Quest.animation.Play();
			CardItemSelected_Quest.animation.Play();
		}
						
		yield return new WaitForSeconds(0.5f* skipTime);
		
		// Special, Arbeit and hard missions end with a single centred confirm button, and hard
		// missions also reveal the piece count. Other types get redraw, confirm, retry and next.
		if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit || GlobalVariables.Instance.MissionType == MissionType.HardMission)
		{		
			if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
			{
				labelNumPiece.gameObject.SetActive(true);
			}
			// 확인 버튼만 남음 //
			ConfirmBtn_Quest.SetActive(true);
			ConfirmBtn_Quest.transform.localPosition = new Vector3(0, -350, 0);
		}
		else
		{	
			// Redraw lowers totalReward before this runs again, so starting from 6 the button
			// appears after the first pick (6), after one redraw (5), and not after a second
			// redraw (4).
			if (totalReward > 4)
			{
				ReDrawBtn_Quest.SetActive(true);
				ReDrawPriceOBj_Quest.SetActive(true);
			}
			else
			{
				ReDrawBtn_Quest.SetActive(false);
				ReDrawPriceOBj_Quest.SetActive(false);
			}
			yield return new WaitForSeconds(0.5f* skipTime);
			
			ConfirmBtn_Quest.SetActive(true);
			
			ReTryBtn_Quest.SetActive(true);
			NextBtn_Quest.SetActive(true);			
		}
	
	}
	
	/// <summary>
	/// Loss path: the same rows with the fail sprite and exp and ghem fixed at "0", followed by the
	/// shop, upgrade, gacha and confirm buttons. Special, hard and Arbeit missions centre confirm
	/// and hide retry. Other types place confirm at x = -95 and retry at x = 95.
	/// </summary>
	public IEnumerator ShowDeafeatQuest(int missionIdx, int grade, int playTime_hour, float playTime_minute, bool killAll, bool noChange, bool bossTime)
	{
		this.missionIdx = missionIdx;
		this.grade = grade;

		this.bKillAll = killAll;
		this.bNoChage = noChange;
		this.bBossTime = bossTime;
		
		InitQuest ();
		
		yield return new WaitForSeconds(0.5f* skipTime);
		Quest_ResultObj.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ResultSprite_Quest.spriteName = "ms_result_bg3";
		ResultSpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		FailSprite_QuestOBj.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		DefeatEnemyLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		if (bKillAll)
		{
			DefeatEnemySprite_Quest.spriteName = "Clear_Check";
		}
		else
		{
			DefeatEnemySprite_Quest.spriteName = "Clear_X";
		}
		DefeatEnemySpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ObtainStarLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		if (bNoChage)
		{
			ObtainStarSprite_Quest.spriteName = "Clear_Check";
		}
		else
		{
			ObtainStarSprite_Quest.spriteName = "Clear_X";
		}
		ObtainStarSpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		DefeatBossLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		if (bBossTime)
		{
			DefeatBossSprite_Quest.spriteName = "Clear_Check";
		}
		else
		{
			DefeatBossSprite_Quest.spriteName = "Clear_X";
		}
		DefeatBossSpriteObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		PlayTimeLabelInLabel_Quest.text = playTime_hour.ToString () + ":" + ((int)playTime_minute).ToString ("0#");
		PlayTimeLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ObtainEXPLabelInLabel_Quest.text = "0";
		ObtainEXPLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ObtainGhemLabelInLabel_Quest.text = "0";
		ObtainGhemLabelObj_Quest.SetActive(true);
		yield return new WaitForSeconds(0.5f* skipTime);
		
		ShopBtn_Quest.SetActive(true);
		BuildUpBtn_Quest.SetActive(true);
		GachaBtn_Quest.SetActive(true);
		
		ConfirmBtn_Quest.SetActive(true);
		
		if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission || GlobalVariables.Instance.MissionType == MissionType.HardMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit)
		{
			ConfirmBtn_Quest.transform.localPosition = new Vector3(0, -350, 0);
			ReTryBtn_Quest.SetActive(false);
		}
		else
		{
			ConfirmBtn_Quest.transform.localPosition = new Vector3(-95, -350, 0);
			ReTryBtn_Quest.SetActive(true);
			ReTryBtn_Quest.transform.localPosition = new Vector3(95, -350, 0);
		}
		
		yield return null;
	}
	#endregion

	#region ChallengeFunc
	/// <summary>
	/// Starts the challenge post-step, which replaces the reward card with the navigation buttons.
	/// </summary>
	public void OnClickedConfirmBtn2_Challenge()
	{
		StartCoroutine(ShowClearChallengePostStep());
	}
	
	public void OnClickedShopBtn_Challenge()
	{
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SHOP;
		GameUI.Instance.LoadMainMenu();
	}
	
	/// <summary>
	/// Raises challengeCheck before loading the upgrade panel, so the next screen can tell it was
	/// opened from a challenge result.
	/// </summary>
	public void OnClickedBuildUpBtn_Challenge()
	{
		challengeCheck = true;
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_CARD_UPGRADE_SELECT;
		GameUI.Instance.LoadMainMenu();
	}

	public void OnClickedGachaBtn_Challenge()
	{
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GACHA;
		GameUI.Instance.LoadMainMenu();
	}

	public void OnClickedConfirmBtn_Challenge()
	{
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_CHALLENGE;
		GameUI.Instance.LoadMainMenu();
	}
	
	/// <summary>
	/// Tells restart from next stage by the retry label's current text. ShowDefeatChallenge sets it
	/// to the restart string, and ShowClearChallengePostStep sets it to the next-challenge string.
	/// Both branches load the game-result panel and differ only in which static flag they raise.
	/// </summary>
	public void OnClickedReTryBtn_Challenge()
	{
		if (ReTryBtnLabel_Challenge.text == LanguageData.UIString(LanguageKey.GameResult_Restart_Btn))
		{
			reStartCheck = true;
		
			GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
			GameUI.Instance.LoadMainMenu();
		}
		else
		{
			nextStageCheck = true;
		
			GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
			GameUI.Instance.LoadMainMenu();
		}
	}
	#endregion
	
	#region RaidFunc
	public void OnClickedConfirmBtn2_Raid()
	{
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_RAID;
		GameUI.Instance.LoadMainMenu();
	}
	
	/// <summary>
	/// Raises reStartCheck_Raid before loading the game-result panel, and InitRaid clears it again
	/// on the next raid result.
	/// </summary>
	public void OnClickedReTryBtn_Raid()
	{
		reStartCheck_Raid = true;
		
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
		GameUI.Instance.LoadMainMenu();
	}
	#endregion
	
	#region PVPFunc
	public void OnClickedConfirmBtn_PVP()
	{
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_PVP;
		GameUI.Instance.LoadMainMenu();
	}
	#endregion
	
	#region QuestFunc
	public void OnClickedSelectTreasureBox_Quest()
	{
		StartCoroutine(ShowClearPostQuest());
	}
	
	/// <summary>
	/// cash is 0 until the reward reply arrives, so before that every user passes the check.
	/// Otherwise the popup formats the price into its message and calls Redraw when the user
	/// confirms.
	/// </summary>
	public void OnClickedRedReDraw_Quest()
	{
		// 캐시가 부족할시 //
		if (UserData.Instance.Cash < cash)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString (LanguageKey.RewardBox_RetryPopup_Title), LanguageData.UIString (LanguageKey.RewardBox_RetryError_Cash), null, null, false);
			return;
		}
		
		CommonPopup.Instance.SetPopup(LanguageData.UIString (LanguageKey.GameResultUI_ReDraw), string.Format(LanguageData.UIString (LanguageKey.GameResultUI_ReDraw_Popup), cash), Redraw, null, false);
	}
	
	/// <summary>
	/// Puts the screen back to the box grid and hides every button that ShowClearPostQuest showed,
	/// then asks for a retry using the stored missionIdx, clearCount and grade. On a successful
	/// reply, the slots are refilled one fewer than before, and the player picks a box again, which
	/// reruns ShowClearPostQuest.
	/// </summary>
	public void Redraw()
	{
		TreasureBoxs_Quest.SetActive(true);
		TreasureBoxSelected_Quest.SetActive(false);
		CardItemSelected_Quest.SetActive(false);
		ReDrawBtn_Quest.SetActive(false);
		ReDrawPriceOBj_Quest.SetActive(false);
		ConfirmBtn_Quest.SetActive(false);
		ReTryBtn_Quest.SetActive(false);
		NextBtn_Quest.SetActive(false);
		
		NetworkManager.EventHandler ev = delegate(Protocol p) 
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_RewardBox msg = p as MSGSM_RewardBox;
			if (msg == null || !msg.MSGHeader.bResult)
				return;

			int rewardType = (int)RewardType.Card;
			int playingCardID = msg.m_Data.Card.nPlayerCardInfoIdx;
			int gameCardCnt = 1;

			RewardData data = new RewardData(rewardType,  playingCardID, gameCardCnt, -1);

			int j = 0;
			// Lowered only after a successful reply, so a failed retry leaves the slot count as it
			// was.
			totalReward--;
			int nRandIndex = UnityEngine.Random.Range(0, totalReward);
			for (int i = 0; i < totalReward; ++i)
			{
				if (i == nRandIndex)
				{
					dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(playingCardID));
					dictionaryCardItem_F.Init(GameData.playingCards.GetPlayingCard(playingCardID));
				}
				else
				{
					dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(msg.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz[j].nPlayingCardIdx));
					j++;
				}
			}
			// After the decrement, totalReward is the index of the first unused slot. Going from 6
			// to 5 fills slots 0 to 4 and hides slot 5.
			CardItems_Quest[totalReward].SetActive(false);
		};

		NetworkManager.RewardBoxRetry(missionIdx, clearCount, grade, ev);
	}
	
	public void OnClickedBuildUpBtn_Quest()
	{
		questCheck = true; 
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_CARD_UPGRADE_SELECT;
		GameUI.Instance.LoadMainMenu();
	}
	
	/// <summary>
	/// BasicMission returns to the quest panel, and the special, hard and Arbeit types return to
	/// the special-quest panel. Any other mission type leaves this handler without loading a menu.
	/// </summary>
	public void OnClickedConfirmBtn_Quest()
	{
		if(GlobalVariables.Instance.MissionType == MissionType.BasicMission)
		{
			GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_QUEST;
			GameUI.Instance.LoadMainMenu();
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
		{
			GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SPECIAL_QUEST;
			GameUI.Instance.LoadMainMenu();
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
		{
			GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SPECIAL_QUEST;
			GameUI.Instance.LoadMainMenu();
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit)
		{
			GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SPECIAL_QUEST;
			GameUI.Instance.LoadMainMenu();
		}
	}
	
	/// <summary>
	/// Quest retry and next both load the game-result panel and differ only in the static flag they
	/// raise.
	/// </summary>
	public void OnClickedReTryBtn_Quest()
	{
		reStartCheck = true;
		
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
		GameUI.Instance.LoadMainMenu();
	}
	
	public void OnClickedNextStageBtn_Quest()
	{
		nextStageCheck = true;
		
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
		GameUI.Instance.LoadMainMenu();
	}
	#endregion
	
	/// <summary>
	/// Number of quest reward slots in use. Start sets it to 6, Redraw lowers it, and
	/// ShowClearPostQuest shows the redraw button only while it is above 4. Because it is static,
	/// the array field initializers above can use it.
	/// </summary>
	static int totalReward = 6;
	#region Animation
	/// <summary>
	/// Any left press while a result screen is active shortens the remaining steps, wherever on the
	/// screen it lands.
	/// </summary>
	void Update ()
	{	
		if (Input.GetMouseButtonDown(0))
		{
			if (inChallengeCheck || inRaidCheck || inPVPCheck || inQuestCheck)
			{
				OnMouseDown();
			}
		}
	}

	/// <summary>
	/// Unity also calls a method with this name when the mouse is pressed over this object's
	/// collider, if it has one, and that path skips the mode check in Update. A wait already
	/// running keeps its length; only later steps become 0.01 × their base time.
	/// </summary>
	void OnMouseDown ()
	{
		skipTime = 0.01f;
	}
	
	#endregion
}
