/*
 * Drives one row of the PVP screen in two modes: choosing an opponent, and following a match
 * already under way. InitMode fills the row for a friend or an anonymous opponent with a cost, and
 * OnClickedMidBtn writes that choice into GlobalVariables before opening formation select.
 * InitReward redraws the row from match data by its state, and Update calls it again when the
 * shown minute runs out so the countdown stays current. OnClickedResultBtn acts on the same state,
 * with the static checkResult flag moving a finished match from showing its result to claiming its
 * reward.
 */
using UnityEngine;
using System;

/// <summary>
/// Filled from the chosen friend in OnClickedMidBtn and kept on GlobalVariables.pvpinfo.
/// </summary>
public class PVPInfo
{
    public int nPVPType;
	public string szNickName;
	public int nleaderCardIdx;
	public int nleaderCardExp;
}
public class FriendListItem_PVP : cUIScrollListBase {
	/// <summary>
	/// Static, so it is shared by every row: once any row shows a result popup, all Result rows
	/// show outcome labels and their next tap claims a reward.
	/// </summary>
	public static bool checkResult;
	public PlayingCardItem CardItem;
	public UILabel NickNameLabel;
	public UILabel MidBtnLabel;
	public UILabel CostLabel;
	public UISprite CostSprite1;
	public UISprite CostSprite2;
	public UILabel RewardLabel;
	public UILabel ResultLavel;
	public UILabel BottomBtnLavel;	
	
	public GameObject TimeObj;
	public UILabel TimeHourLabel;
	public UILabel TimeMinuteLabel;
	public UISprite RewardSprite1;
	public UISprite RewardSprite2;
	public UISprite RewardSprite3;
	public UISprite RewardSprite4;
	public GameObject MidBtnObj;
	public GameObject BottomBtnObj;
	public GameObject Resultbg;
	public GameObject BottomBtnSprite;
	public GameObject QuestionMark;
	public GameObject EmptyUserObj;
	
	public UILabel EmptyUserLabel;

	public FriendData FriendData {
		get;
		set;
	}

	public PVPMissionData PvpMissionData
	{
		get;
		set;
	}
	private _PVPMission pvpMission;

	/// <summary>
	/// -1 until InitMode runs; then 1 for slot 0 and 0 for any other slot, and OnClickedMidBtn
	/// copies it to the globals.
	/// </summary>
	int PVPType = -1;

	void Start() {
		MidBtnLabel.text = LanguageData.UIString(LanguageKey.PVP_Friend_Select_Btn);
		RewardLabel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label) + " :";
		EmptyUserLabel.text = LanguageData.UIString(LanguageKey.PVP_Empty_User);
	}

	public void InitMode()
	{
		EmptyUserObj.SetActive (true);
	}

	static int indexCheck = -1;
	public void InitMode(FriendData friend,int index,bool isRandom) {
		FriendData = friend;
		QuestionMark.SetActive (false);

		MidBtnObj.SetActive (true);
		BottomBtnObj.SetActive (false);
		Resultbg.SetActive (false);

		if (isRandom) {
			NickNameLabel.text = LanguageData.UIString (LanguageKey.PVP_AnonymousEnemy_Label);
			QuestionMark.SetActive (true);
			CardItem.Init (-1, null, 0, false);
		} else {
			QuestionMark.SetActive (false);
			PlayingCardInfozData card = GameData.playingCards.GetPlayingCard (FriendData.leaderCardIdx);
			CardItem.Init (-1, card, FriendData.leaderCardExp,false);
			NickNameLabel.text = FriendData.nickName;
		}


		// Slot 0 shows the cash cost and any other slot the ghem cost; both read entry 0 of
		// GameData.pvps.
		if (index == 0) {
			CostLabel.transform.localPosition = new Vector3(12f, -55f, 0f);
			CostLabel.text = GameData.pvps.GetPVPData (0).nNeedCash.ToString();
			index = 0;
			CostSprite1.gameObject.SetActive (true);
			CostSprite2.gameObject.SetActive (false);

			PVPType = 1;
		} else {
			CostLabel.transform.localPosition = new Vector3(24f, -55f, 0f);
			CostLabel.text = GameData.pvps.GetPVPData (0).nNeedGhem.ToString();
			CostSprite1.gameObject.SetActive (false);
			CostSprite2.gameObject.SetActive (true);

			PVPType = 0;
		}

	}

	/// <summary>
	/// Seconds until the next redraw; -1 means no countdown is running.
	/// </summary>
	float updateTime = -1f;

	/// <summary>
	/// Counts down in frame time and redraws once; InitReward then sets a fresh wait if the match
	/// still shows a timer.
	/// </summary>
	void Update() {
		if(updateTime > 0f) { 
			updateTime -= Time.deltaTime;
			if(updateTime <= 0f) {
				updateTime = -1f;
				InitReward(PvpMissionData);
			}
		}
	}



	public void InitReward(PVPMissionData pvpResult)
	{
		PvpMissionData = pvpResult;
		MidBtnObj.SetActive (false);
		BottomBtnObj.SetActive (true);
		Resultbg.SetActive (true);

		if (pvpResult.PVPType == 1) {
			NickNameLabel.text = LanguageData.UIString (LanguageKey.PVP_AnonymousEnemy_Label);
			QuestionMark.SetActive (true);
			CardItem.Init (-1, null, 0);
		} else {
			QuestionMark.SetActive (false);
			PlayingCardInfozData card = GameData.playingCards.GetPlayingCard (PvpMissionData.LeaderCard.nPlayerCardInfoIdx);
			CardItem.Init (-1, card, PvpMissionData.LeaderCard.nExp);
			NickNameLabel.text = PvpMissionData.nickName;
		}
		
		// The end time is start plus duration, converted and shifted by the server offset.
		// ts.Hours and ts.Minutes are components of the span, so a span of a day or more shows
		// only the hours past whole days.
		DateTime endTime = LAUtils.LocalTimeFromEpoch1000 (PvpMissionData.startTime + PvpMissionData.time) - NetworkManager.ServerTimeOffset;
		TimeSpan ts = (endTime - DateTime.Now);
		
		int hour = ts.Hours;
		int minute = ts.Minutes;
		int second = ts.Seconds;
		
		BottomBtnSprite.SetActive (true);
		switch(PvpMissionData.state)
		{
			
		case (int)PVPResult.None:
			// While the match runs the row shows only the countdown, and OnClickedResultBtn does
			// nothing for this state.
			BottomBtnObj.GetComponent<UIWidget>().enabled = false;
			BottomBtnLavel.gameObject.SetActive(false);
			TimeHourLabel.text = hour.ToString();
			TimeMinuteLabel.text = string.Format("{0:00}", minute);
			TimeObj.SetActive(true);
			// Waits the seconds left in the current minute plus one: with 1 h 12 min 40 s left the
			// labels read 1 and 12, and the redraw comes after 41 s, when about 1 h 11 min 59 s
			// remain.
			updateTime = (float)second + 1f;
			BottomBtnSprite.SetActive (false);
			ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Ing_Label);
			break;
		case (int)PVPResult.Accept:
			BottomBtnLavel.gameObject.SetActive(false);
			TimeHourLabel.text = hour.ToString();
			TimeMinuteLabel.text = string.Format("{0:00}", minute);
			TimeObj.SetActive(true);
			updateTime = (float)second + 1f;
			ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Accept_Label);

			// Holds the last Accept row drawn; the accept popup in OnClickedResultBtn sets the
			// clicked row's match again before the formation screen opens.
			GlobalVariables.PVPMission.state = (int)PVPResult.Accept;
			GlobalVariables.PVPMission.nIdx = pvpResult.idx;
			GlobalVariables.PVPMission._id = pvpResult.id;
			GlobalVariables.PVPMission.nPVPType = pvpResult.PVPType;
			break;
		case (int)PVPResult.Result:
			// Until the static flag is set, a finished match shows a generic result label; after
			// it, the label names the outcome and the button reads confirm for a loss and reward
			// otherwise. Any result type other than lose, win or draw gets the reject label.
			if (!checkResult)
            {
				BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_End_Label);
				TimeObj.SetActive(false);
				BottomBtnLavel.gameObject.SetActive(true);
				
				ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Result_Label); 
			}
            else
            {
				if (pvpResult.resultType == (int)PVPResultType.Lose)
				{
					ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Lose_Label);
					BottomBtnLavel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);

				}
				else if (pvpResult.resultType == (int)PVPResultType.Win)
				{
					ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Win_Label);
					BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label);
				}
				else if (pvpResult.resultType == (int)PVPResultType.Draw)
				{
					ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Draw_Label);
					BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label);
				}
				else
				{
					ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Reject_Label);
					BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label);
				}
				
				TimeObj.SetActive(false);
				BottomBtnLavel.gameObject.SetActive(true);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The choice is stored in GlobalVariables before the balance check, so it stays there even
	/// when the shortfall popup stops the panel change.
	/// </summary>
	public void OnClickedMidBtn() {
		GlobalVariables.PVPMission.nPVPType = PVPType;
		GlobalVariables.PVPMission.nIdx = FriendData.idx;
		GlobalVariables.PVPMission._id = FriendData.id;
		GlobalVariables.Instance.MissionType = MissionType.PVP;

		GlobalVariables.pvpinfo.nPVPType = PVPType;
		GlobalVariables.pvpinfo.szNickName = FriendData.nickName;
		GlobalVariables.pvpinfo.nleaderCardIdx = FriendData.leaderCardIdx;
		GlobalVariables.pvpinfo.nleaderCardExp = FriendData.leaderCardExp;

		// PVPType 1 checks Cash and 0 checks Money; on shortfall the matching popup shows and the
		// panel stays.
		if (PVPType == 1) {
			if (UserData.Instance.Cash - 5 < 0) {
				CommonPopup.Instance.ShowInsufficientCashPopup ();
				return;
			}
		
			MainMenuPanelManager.Instance.ChangePanel (PanelNames.PANEL_FORMATION_SELECT);
		} else {
			if (UserData.Instance.Money - 500 < 0) {
				CommonPopup.Instance.ShowInsufficientGhemPopup ();
				return;
			}

			MainMenuPanelManager.Instance.ChangePanel (PanelNames.PANEL_FORMATION_SELECT);
		}

	}

	public void OnClickedResultBtn() {
		switch (PvpMissionData.state)
		{
		case (int)PVPResult.None:
			break;
		case (int)PVPResult.Accept:
			// The mission globals are written only on confirm, from this row's data, replacing
			// what the last drawn Accept row set in InitReward; cancel does nothing.
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.PVP_Popup_Accept_Title_Label),
			                                     PvpMissionData.nickName + LanguageData.UIString(LanguageKey.PVP_Popup_Accept_Content_Label),
			                                     delegate() {
				GlobalVariables.PVPMission.state = (int)PVPResult.Accept;
				GlobalVariables.PVPMission.nIdx = PvpMissionData.idx;
				GlobalVariables.PVPMission._id = PvpMissionData.id;
				GlobalVariables.PVPMission.nPVPType = PvpMissionData.PVPType;
				GlobalVariables.Instance.MissionType = MissionType.PVP;

				MainMenuPanelManager.Instance.ChangePanel (PanelNames.PANEL_FORMATION_SELECT);
			},delegate() {

			},false);

			break;
		case (int)PVPResult.Result:
			if (!checkResult)
            {
				PVPResultPopup.Instance.ShowPopup(PvpMissionData);

				checkResult = true;


			} else {

				// The request runs asynchronously and its callback only logs a failure; the popup
				// and SetPVPResult below run right away without waiting for the reply.
				NetworkManager.PVPReward (PvpMissionData.idx, delegate(Protocol p) {

					MSGSM_PVP_Reward recv = p as MSGSM_PVP_Reward;
					ASSERT (recv != null && recv.MSGHeader.bResult, "PVPReward Failed");
				});
				// A loss gets no reward popup; other results offer a jump to the gift panel.
				if(PvpMissionData.resultType != (int)PVPResultType.Lose)
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.PVP_Popup_Reward_Title_Label),
				                              LanguageData.UIString(LanguageKey.PVP_Popup_Reward_Content_Label),
				                              delegate() {
					MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIFT);
				},delegate() {
					
				},false);

				// The row must sit under a PVPPanel in the hierarchy for this lookup to find one.
				GetComponentInParent<PVPPanel>().SetPVPResult();

			}
			break;
		default:
			break;
		}
		
	}
    
	/// <summary>
	/// Logs the message when the condition is false and returns normally, so the caller carries on.
	/// </summary>
	void ASSERT(bool b, string message)
	{
		if (!b)
		{
			DebugEx.LogError(message);
		}
	}
}
