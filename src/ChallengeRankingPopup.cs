/*
 * Popup that shows the challenge leaderboard for the current or previous season. The
 * _ChallengeInfo set by InitInfo supplies the dates behind the remaining-time label and slider,
 * and the leaderboard keys passed to NetworkManager.Rank. Once the open animation ends, the
 * current season is loaded. Each load clears the list and the user's own row, and InitRankList
 * refills both when a successful MSGSM_Rank arrives. waitRank blocks the season and close buttons
 * while a request is outstanding, and MainMenuPanelManager holds the popup while it is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class ChallengeRankingPopup : MonoBehaviour
{
	/// <summary>
	/// These are the values of selectedSeason. RemainTimeSliderMin is the lowest value the slider
	/// is given, even before the season starts.
	/// </summary>
	static readonly int	LAST_SEASON = 1;
	static readonly int	THIS_SEASON = 0;
	static readonly float RemainTimeSliderMin = 0.04f;
	static readonly string normalBtnName = "mshangar_bt5";
	static readonly string selectedBtnName = "mshangar_bt4";

	public UILabel		PopupTitleLabel;
	public UILabel		CloseBtnLabel;
	public UILabel		LastSeasonBtnLabel;
	public UILabel		ThisSeasonBtnLabel;
	public UILabel		RemainTimeLabel;

	public UISprite		LastSeasonBtn;
	public UISprite		ThisSeasonBtn;

	public UISlider		RemainTimeSlider;

	public GameObject	AnimObj;

	public ChallengeRankingItem		MyItem;

	public CustomDraggablePanel		dragPanel;

	public bool	IsShow { get; private set; }

	int selectedSeason = THIS_SEASON;
	_ChallengeInfo info;
	List<ChallengeRankData>	rankList = new List<ChallengeRankData>();
	/// <summary>
	/// Set before each rank request and cleared in its callback; the click handlers ignore input
	/// while it is true.
	/// </summary>
	bool waitRank = false;

	void Start()
	{
		PopupTitleLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_Title_Label);
		CloseBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
		LastSeasonBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_LastSeason_Btn);
		ThisSeasonBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_ThisSeason_Btn);
		IsShow = false;
	}

	/// <summary>
	/// Must be called before the popup is shown, since ShowThisSeason reads info's dates and
	/// leaderboard keys.
	/// </summary>
	public void InitInfo(_ChallengeInfo info)
	{
		this.info = info;
	}

	public void ShowPopup()
	{
		if(IsShow == true)
			return;

		StartCoroutine(ShowEnumerator());
		IsShow = true;

		MainMenuPanelManager.Instance.challengeRankingPopup = this;
	}
	public void HidePopup()
	{
		if(IsShow == false)
			return;

		StartCoroutine(HideEnumerator());
		IsShow = false;

		MainMenuPanelManager.Instance.challengeRankingPopup = null;
	}


	void SelectThisSeason()
	{
		selectedSeason = THIS_SEASON;
		LastSeasonBtn.spriteName = normalBtnName;
		ThisSeasonBtn.spriteName = selectedBtnName;
		StartCoroutine(ShowThisSeason());
	}
	void SelectLastSeason()
	{
		selectedSeason = LAST_SEASON;
		LastSeasonBtn.spriteName = selectedBtnName;
		ThisSeasonBtn.spriteName = normalBtnName;
		StartCoroutine(ShowLastSeason());
	}

	IEnumerator ShowEnumerator()
	{
		AnimObj.SetActive(true);

		ActiveAnimation anim = ActiveAnimation.Play(AnimObj.animation, AnimationOrTween.Direction.Forward);

		// The season list is only requested after the forward animation has finished.
		while(anim.isPlaying == true) 
			yield return null;
		
		SelectThisSeason();
		yield return null;
	}
	IEnumerator HideEnumerator()
	{
		dragPanel.Init(0, (UIListItem item, int idx) =>
		{
		});

		MyItem.gameObject.SetActive(false);

		ActiveAnimation anim = ActiveAnimation.Play(AnimObj.animation, AnimationOrTween.Direction.Reverse);
		while(anim.isPlaying == true) 
			yield return null;

		AnimObj.SetActive(false);
	}
	IEnumerator	ShowThisSeason()
	{
		dragPanel.Init(0, (UIListItem item, int idx) =>
		{
		});

		this.MyItem.gameObject.SetActive(false);

		DateTime StartTime = new DateTime(info.nStartYear, info.nStartMonth, info.nStartDay ,0 ,0 ,0);
		// One day is added so the end date counts in full: an end date of the 10th runs until the
		// midnight that starts the 11th.
		DateTime EndTime = new DateTime(info.nEndYear, info.nEndMonth, info.nEndDay ,0 ,0 ,0) + new TimeSpan(1,0,0,0);
		// The local clock is shifted by the server offset, so the countdown follows server time.
		DateTime NowTime = System.DateTime.Now + NetworkManager.ServerTimeOffset;
		TimeSpan RemainTime = EndTime - NowTime;

		RemainTimeLabel.text = string.Format(LanguageData.UIString(LanguageKey.ChallengeRankingPopup_RemainTime_Format), remainTimeStr(RemainTime));

		// Elapsed fraction of the season: a start on the 1st and an end on the 10th give a 10-day
		// span, so noon on the 6th gives 5.5 / 10 = 0.55. It is clamped to 0.04–1.
		float	ratio = (float)((NowTime - StartTime).TotalSeconds / (EndTime - StartTime).TotalSeconds);

		RemainTimeSlider.value = Mathf.Clamp(ratio, RemainTimeSliderMin, 1.0f);

		bool end = false;

		waitRank = true;
		LoadingSpinner.Instance.Show();
		// The callback hides the spinner and clears waitRank even when the response fails; only a
		// successful MSGSM_Rank replaces the list.
		NetworkManager.Rank(info.szLeaderBoardKey, (Protocol p) =>
		                    {
			LoadingSpinner.Instance.Hide();

			end = true;
			MSGSM_Rank res = p as MSGSM_Rank;
			if(res != null && res.MSGHeader.bResult == true)
			{
				InitRankList(res);
			}
			waitRank = false;

		});

		if(end == false)
			yield return null;
	}
	IEnumerator		ShowLastSeason()
	{
		dragPanel.Init(0, (UIListItem item, int idx) =>
		{
		});

		this.MyItem.gameObject.SetActive(false);

		RemainTimeLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_Timeover_Label);

		RemainTimeSlider.value = 1.0f;

		bool end = false;

		waitRank = true;
		LoadingSpinner.Instance.Show();
		// Same flow as ShowThisSeason, but it uses the previous leaderboard key and shows no
		// countdown.
		NetworkManager.Rank(info.szPrevLeaderBoardKey, (Protocol p) =>
		                    {
			end = true;
			LoadingSpinner.Instance.Hide();
			MSGSM_Rank res = p as MSGSM_Rank;
			if(res != null && res.MSGHeader.bResult == true)
			{
				InitRankList(res);
			}
			waitRank = false;
		});
		
		if(end == false)
			yield return null;
	}

	void InitRankList(MSGSM_Rank pp)
	{
		rankList.Clear();
		for(int i=0, max = pp.m_Data.m_Rank.Count; i < max; i++)
		{
			// Entries are looked up by "nRankIdx" plus their position, and the shown rank is
			// position + 1, so "nRankIdx0" becomes rank 1.
			string keyName = "nRankIdx" + i.ToString();
			_Rank parseUserInfo = pp.m_Data.m_Rank[keyName];
			int parsenRank = i + 1;
			int parsenBestCardInfoIdx = parseUserInfo.nLeaderCardIdx;
			string parsenNickname = parseUserInfo.szNickName;
			int parsenBestDamage = parseUserInfo.nScore;
			
			rankList.Add(new ChallengeRankData(parsenRank, parsenNickname, parsenBestDamage, parsenBestCardInfoIdx));
		}

		dragPanel.Init(rankList.Count, (UIListItem item, int index) =>
		               {
			ChallengeRankingItem	rankingItem = item.Target.GetComponent<ChallengeRankingItem>();

			rankingItem.InitInfo(rankList[index]);
		});

		dragPanel.ResetPosition();

		
		// The user's own row uses nMyRank + 1, the same shift as the list ranks, together with the
		// local nickname and leader card.
		this.MyItem.InitInfo(new ChallengeRankData(pp.m_Data.nMyRank + 1, UserData.Instance.Nickname,pp.m_Data.nMyScore, UserData.Instance.LeaderCard.cardInfoIdx ));
		MyItem.gameObject.SetActive(true);
	}

	public void OnClickedLastSeasonBtn()
	{
		// Ignored while a request is pending or when that season is already selected.
		if(waitRank == true)
			return;

		if(selectedSeason == LAST_SEASON)
			return;

		SelectLastSeason();
	}
	public void OnClickedThisSeasonBtn()
	{
		if(waitRank == true)
			return;

		if(selectedSeason == THIS_SEASON)
			return;

		SelectThisSeason();
	}

	public void OnClickedCloseBtn()
	{
		if(waitRank == true)
			return;

		HidePopup();
	}









	/// <summary>
	/// Builds the countdown text. Days appear only when more than a whole day remains, hours when
	/// days are shown or at least one hour remains, and minutes always. 2 days 5 h 7 min gives
	/// parts of 2, 5 and 7; 45 min gives only the minute part.
	/// </summary>
	static string	remainTimeStr(TimeSpan remainTime)
	{
		System.Text.StringBuilder	builder = new System.Text.StringBuilder();
		
		if(remainTime.TotalDays > 1)
		{
			int day = (int)(remainTime.TotalDays);
			builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Day), day));
			builder.Append(" ");
		}
		if(remainTime.TotalDays > 1 ||  remainTime.Hours >= 1)
		{
			int hour = remainTime.Hours;
			builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Hour), hour));
			builder.Append(" ");
		}
		int minute = remainTime.Minutes;
		builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Minute), minute));
		
		return builder.ToString();
	}









}
