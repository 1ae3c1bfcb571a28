/*
 * Shows the fifteen-stage challenge map, its reset buttons and the ranking popup.
 * ChallengeMissions is a static table of per-stage mission numbers that ChallengeDeckPanel also
 * reads. ShowPanelPostProcess fills it from the day's challenge info, fetched from the server when
 * none is cached, or from the earlier info while the player's run still belongs to an older key.
 * InitStages marks each stage as cleared, current or unknown from the stored stage, sets its boss
 * and binds a click that opens the stage popup. Resets spend the free allowance first, then a cash
 * item, and on success redraw the stages and clear the saved challenge deck.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ChallengePanel : BasePanel
{
	/// <summary>
	/// Length of ChallengeMissions; SetChallengeMissions fills exactly this many stage fields.
	/// </summary>
	public static readonly int ChallengeStageMax = 15;

	public ChallengeStageItem[]		stages;

	public UILabel 					ResetBtnLabel;

	public UILabel 					DefaultResetRemainLabel;

	public UILabel					CashResetRemainLabel;

	public UILabel 					RankingBtnLabel;

	public ChallengeStagePopup		challengePopup;

	public ChallengeRankingPopup	rankingPopup;

	public GameObject               panel;
	public UITexture                bgUITexture;

	/// <summary>
	/// Mission number per stage, indexed by stage number minus one. While it is null, every reader
	/// falls back to mission 1.
	/// </summary>
	public static int[] ChallengeMissions;

	_ChallengeInfo todayInfo;

	protected override void Start()
	{
		ResetBtnLabel.text = LanguageData.UIString(LanguageKey.Challenge_Reset_Btn);

		RankingBtnLabel.text = LanguageData.UIString(LanguageKey.Challenge_Ranking_Btn);
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Challenge_Title_Label),
		                                                   string.Empty, true);

		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		InitStages();
		InitRemainResetLabel();
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	public _ChallengeInfo TodayInfo
	{
		get
		{
			return todayInfo;
		}
	}

	/// <summary>
	/// When today's info is already cached the coroutine ends at once and ChallengeMissions keeps
	/// whatever it held before.
	/// </summary>
	public override IEnumerator ShowPanelPostProcess()
	{
		// 오늘 정보 요청
		todayInfo = ChallengeInfoData.Instance.TodayInfo();
		if (todayInfo == null)
		{
			// 이전에 정보를 가져온 적 없으면 받아옴
			bool end = false;

			LoadingSpinner.Instance.Show();
			NetworkManager.ChallengeInfo(delegate(Protocol p)
			{
				end = true;

				LoadingSpinner.Instance.Hide();

				MSGSM_ChallengeMission_Info msg = p as MSGSM_ChallengeMission_Info;
				if (msg != null && msg.MSGHeader.bResult)
				{
					ChallengeInfoData.Instance.UpdateInfo(msg);
					todayInfo = ChallengeInfoData.Instance.TodayInfo();
				}

				_ChallengeInfo prevInfo = null;
				// A previous challenge key is only looked up when the player has challenge cards
				// recorded.
				if (UserData.Instance.ChallengeUserCards.Count > 0)
				{
					prevInfo = ChallengeInfoData.Instance.GetInfo(UserData.Instance.ChallengeInfoKey);
				}

				if (todayInfo == null)
				{
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label),
					                              LanguageData.UIString(LanguageKey.Challenge_NoChallengeInfo_PopupDesc),
					                              null,
					                              () =>
					{
						MainMenuPanelManager.Instance.ChangePrevPanel();
					},
					false);
				}
				else if (prevInfo != null &&
				         prevInfo.szKey != todayInfo.szKey)
				{
					// 새로운 도전모드 중
					SetChallengeMissions(prevInfo);

					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label),
					                              LanguageData.UIString(LanguageKey.Challenge_NewChallengeNoti_PopupDesc),
					                              null,
					                              null,
					                              false);
				}
				else
				{
					SetChallengeMissions(todayInfo);
				}
			});
			
			while(!end)
			{
				yield return null;
			}
		}
	}

	void SetChallengeMissions(_ChallengeInfo info)
	{
		ChallengeMissions = new int[ChallengeStageMax];
		ChallengeMissions[0] = info.nStage01;
		ChallengeMissions[1] = info.nStage02;
		ChallengeMissions[2] = info.nStage03;
		ChallengeMissions[3] = info.nStage04;
		ChallengeMissions[4] = info.nStage05;
		ChallengeMissions[5] = info.nStage06;
		ChallengeMissions[6] = info.nStage07;
		ChallengeMissions[7] = info.nStage08;
		ChallengeMissions[8] = info.nStage09;
		ChallengeMissions[9] = info.nStage10;
		ChallengeMissions[10] = info.nStage11;
		ChallengeMissions[11] = info.nStage12;
		ChallengeMissions[12] = info.nStage13;
		ChallengeMissions[13] = info.nStage14;
		ChallengeMissions[14] = info.nStage15;

		InitStages();
	}

	/// <summary>
	/// Example: a stored stage of 4 marks stages 1 to 3 cleared, stage 4 current and the rest
	/// unknown. A stored stage below ChallengeStageStart is raised to it first.
	/// </summary>
	void InitStages()
	{
		int nowStage = UserData.Instance.ChallengeStage;
		if (nowStage < GlobalVariables.ChallengeStageStart)
		{
			nowStage = GlobalVariables.ChallengeStageStart;
		}
		// 스테이지 셋팅
		for(int i = 0; i < stages.Length; ++i)
		{
			// 진행완료 스테이지
			if (i < nowStage - 1)
			{
				stages[i].SetClear(i + 1);
			}
			// 진행중인 스테이지
			else if (i == nowStage - 1)
			{
				stages[i].SetNow(i + 1);
			}
			// 진행안한 스테이지
			else
			{
				stages[i].SetUnknown(i + 1);
			}

			int stageNumber = i + 1;
			List<MissionData> missionList = ResourceManager.Instance.LoadChallengeDirect(stageNumber);
			int missionIdx = 1;
			if (ChallengeMissions != null)
			{
				missionIdx = ChallengeMissions[stageNumber - 1];
			}
			// missionIdx is 1-based, so mission 1 is the first entry of the stage's mission list.
			MissionData mission = missionList[missionIdx-1];
			stages[i].SetBoss(mission.BossIdx, i);
			// The handler reads ChallengeMissions when the stage is clicked, not when it is bound,
			// so a later SetChallengeMissions call applies to it.
			stages[i].OnClickDel = delegate (int stageNum)
			{
				List<MissionData> missionList1 = ResourceManager.Instance.LoadChallengeDirect(stageNum);
				int missionIdx1 = 1;
				if (ChallengePanel.ChallengeMissions != null)
				{
					missionIdx1 = ChallengePanel.ChallengeMissions[stageNum - 1];
				}
				MissionData mission1 = missionList1[missionIdx1-1];

				MissionInfozData missionInfo = GameData.missions.GetChallengeMission(stageNum, missionIdx1);
				challengePopup.UpdateInfo(stageNum, mission1, missionInfo);
				challengePopup.Show();
			};
		}
	}

	void InitRemainResetLabel()
	{
		int defaultRemain = UserData.Instance.ChallengeRemainDefaultReset;
		int cashRemain = UserData.Instance.ChallengeRemainCashReset;
		// Counts the first item of type CHALLENGE_RESET; stays 0 when the player has none.
		int cashAmount = 0;
		for (int i = 0; i < UserData.Instance.Items.Count; ++i)
		{
			ItemInfozData itemInfo = GameData.items.GetItem(UserData.Instance.Items[i].ItemInfoIdx);
			if (itemInfo.nItemType == ItemInfozData.ItemType.CHALLENGE_RESET)
			{
				cashAmount = UserData.Instance.Items[i].Amount;
				break ;
			}
		}

		DefaultResetRemainLabel.text = LanguageData.UIString(LanguageKey.Challenge_DefaultReset_Label) + 
			" : " + string.Format(LanguageData.UIString(LanguageKey.Challenge_ResetRemain_Format), defaultRemain);

		CashResetRemainLabel.text = LanguageData.UIString(LanguageKey.Challenge_CashReset_Label) + 
			" : " + string.Format(LanguageData.UIString(LanguageKey.Challenge_ResetRemain_Format), cashRemain) + 
				string.Format("(x{0})", cashAmount);
	}

	/// <summary>
	/// The free reset is offered first, then the cash reset. With cash resets left but no item,
	/// confirming opens the item shop tab and cancelling runs the trigger popup check, then
	/// refreshes the labels.
	/// </summary>
	public void OnResetBtnClicked()
	{
		if (UserData.Instance.ChallengeRemainDefaultReset > 0)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_ResetPopup_Title),
			                              LanguageData.UIString(LanguageKey.Challenge_DefaultResetPopup_Desc),
			                              DefaultReset);

		}
		else if (UserData.Instance.ChallengeRemainCashReset > 0)
		{
			int cashAmount = 0;
			for (int i = 0; i < UserData.Instance.Items.Count; ++i)
			{
				ItemInfozData itemInfo = GameData.items.GetItem(UserData.Instance.Items[i].ItemInfoIdx);
				if (itemInfo.nItemType == ItemInfozData.ItemType.CHALLENGE_RESET)
				{
					cashAmount = UserData.Instance.Items[i].Amount;
					break ;
				}
			}
			if(cashAmount <= 0)
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_UseCashItem_PopupTitle),
					LanguageData.UIString(LanguageKey.Challenge_UseCashItemNone_PopupDesc),
					() => 
					{
						GlobalVariables.InitShopTab = ShopPanel.eShopType.eItem;
						MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);
					},
					() => 
					{
						TriggerPopupManager.CheckPopupAndShow(TriggerPopupType.CashItemChallengePanel, () => 
						{
							InitRemainResetLabel();
						});
					});
			}
			else
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_UseCashItem_PopupTitle),
				                              LanguageData.UIString(LanguageKey.Challenge_UseCashItem_PopupDesc),
				                              CashReset);
			}
		}
		else
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_ResetPopup_Title),
			                              LanguageData.UIString(LanguageKey.Challenge_ResetNonePopup_Desc),
			                              null,
			                              delegate(){
			});
		}
	}

	/// <summary>
	/// On success the stages and counters are redrawn and the saved deck keys are cleared; other
	/// protocol types are ignored.
	/// </summary>
	void DefaultReset()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.ChallengeResetDefault(delegate (Protocol p) {
			
			LoadingSpinner.Instance.Hide();
			
			if (p is MSGSM_ChallengeMissionReset == false)
			{
				return;
			}
			
			MSGSM_ChallengeMissionReset msg = p as MSGSM_ChallengeMissionReset;
			if (msg.MSGHeader.bResult)
			{
				InitStages();
				InitRemainResetLabel();
				ChallengeDeckPanel.ResetKey();
			}
		});
	}

	/// <summary>
	/// Same flow as DefaultReset, using the cash reset request.
	/// </summary>
	void CashReset()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.ChallengeResetCash(delegate (Protocol p) {
			
			LoadingSpinner.Instance.Hide();
			
			if (p is MSGSM_ChallengeMissionReset == false)
			{
				return;
			}
			
			MSGSM_ChallengeMissionReset msg = p as MSGSM_ChallengeMissionReset;
			if (msg.MSGHeader.bResult)
			{
				InitStages();
				InitRemainResetLabel();
				ChallengeDeckPanel.ResetKey();
			}
		});
	}

	public void OnClickedRankingBtn()
	{
		// todayInfo is whatever ShowPanelPostProcess last obtained and may still be null.
		rankingPopup.InitInfo(todayInfo);
		rankingPopup.ShowPopup();
	}
}
