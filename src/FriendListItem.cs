/*
 * Fills one scroll-list row for a friend and routes its button taps back to the owner through
 * delegates. A panel calls Init with the friend's data, then one SetBtn overload to choose which
 * buttons show and what they call, and optionally SetType to show a type label and a price on the
 * middle button. The OnClicked methods are the row's button entry points and pass the row itself
 * to the stored handler, so the handler can read FriendData and HelperType.
 */
using UnityEngine;
using System;

public class FriendListItem : cUIScrollListBase {
	public PlayingCardItem CardItem;
	public UILabel NickNameLabel;
	public UILabel RankLabel;
	public UILabel LastLoginLabel;
	public UILabel LastLoginValueLabel;
	public UILabel TopBtnLabel;
	public UILabel MidBtnLabel;
	public UILabel BottomBtnLabel;

	public GameObject TopBtnObj;
	public GameObject MidBtnObj;
	public GameObject BottomBtnObj;

	public UILabel TypeLabel;

	public GameObject MidBtnBasicObj;
	public GameObject MidBtnCashObj;
	public UILabel MidBtnCashLabel;
	public GameObject MidBtnGhemObj;
	public UILabel MidBtnGhemLabel;

	/// <summary>
	/// Handlers receive the tapped row rather than its data, so one handler can serve every row.
	/// </summary>
	public delegate void OnClickedItem(FriendListItem item);
	public OnClickedItem onClickedTopBtn;
	public OnClickedItem onClickedMidBtn;
	public OnClickedItem onClickedBottomBtn;

	public FriendData FriendData {
		get;
		private set;
	}

	public FriendHelperType HelperType {
		get;
		private set;
	}

	void Start() {
		LastLoginLabel.text = LanguageData.UIString(LanguageKey.Friend_LastLogin_Label);
	}

	public void Init(FriendData friend) {
		FriendData = friend;

		PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(friend.leaderCardIdx);
		CardItem.Init(-1,card,friend.leaderCardExp);
		NickNameLabel.text = friend.nickName;
		RankLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_Rank_Format),friend.rank);

		long lastLogin = friend.lastLogin;
		DateTime loginDT = LAUtils.LocalTimeFromEpoch1000(lastLogin) - NetworkManager.ServerTimeOffset;
		TimeSpan ts = DateTime.Now - loginDT;

		// Picks the coarsest unit that fits and truncates it: 45 minutes shows 45 in the minute
		// format, 5 h 30 min shows 5 in the hour format, 3 days 20 h shows 3 in the day format. A
		// login stamp later than now gives a negative span, which lands in the minute branch,
		// where the cast truncates toward zero, so 30 seconds ahead shows 0.
		if(ts < TimeSpan.FromHours(1.0)) {
			LastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginMinute_Format),(int)ts.TotalMinutes);
		} else if(ts < TimeSpan.FromDays(1.0)) {
			LastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginHour_Format),(int)ts.TotalHours);
		} else {
			LastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginDay_Format),(int)ts.TotalDays);
		}

		// Init resets the row to a plain friend with no type label; call SetType afterwards to
		// change that.
		HelperType = FriendHelperType.Friend;
		TypeLabel.gameObject.SetActive(false);
	}

	public void SetBtn() {
		TopBtnObj.SetActive(false);
		MidBtnObj.SetActive(false);
		BottomBtnObj.SetActive(false);
	}

	/// <summary>
	/// Single-button layout in the basic look; call SetCash, SetGhem or SetType after this, because
	/// it switches the cash and ghem variants off.
	/// </summary>
	public void SetBtn(string label,OnClickedItem del) {
		TopBtnObj.SetActive(false);
		MidBtnObj.SetActive(true);
		BottomBtnObj.SetActive(false);

		MidBtnLabel.text = label;
		onClickedMidBtn = del;

		MidBtnBasicObj.SetActive(true);
		MidBtnCashObj.SetActive(false);
		MidBtnGhemObj.SetActive(false);
	}

	public void SetCash(int cash) {
		MidBtnBasicObj.SetActive(false);
		MidBtnCashObj.SetActive(true);
		MidBtnGhemObj.SetActive(false);
		MidBtnCashLabel.text = cash.ToString();
	}

	public void SetGhem(int ghem) {
		MidBtnBasicObj.SetActive(false);
		MidBtnCashObj.SetActive(false);
		MidBtnGhemObj.SetActive(true);
		MidBtnGhemLabel.text = ghem.ToString();
	}

	public void SetBtn(string labelTop,OnClickedItem delTop,string labelBottom,OnClickedItem delBottom) {
		TopBtnObj.SetActive(true);
		MidBtnObj.SetActive(false);
		BottomBtnObj.SetActive(true);

		TopBtnLabel.text = labelTop;
		BottomBtnLabel.text = labelBottom;
		onClickedTopBtn = delTop;
		onClickedBottomBtn = delBottom;
	}

	/// <summary>
	/// Each click method does nothing when no handler is stored for that button.
	/// </summary>
	public void OnClickedTopBtn() {
		if(onClickedTopBtn != null)
			onClickedTopBtn(this);
	}

	public void OnClickedMidBtn() {
		if(onClickedMidBtn != null) {
			onClickedMidBtn(this);
		}
	}

	public void OnClickedBottomBtn() {
		if(onClickedBottomBtn != null)
			onClickedBottomBtn(this);
	}

	/// <summary>
	/// Unlike Init, this shows TypeLabel. The ghem and cash types also switch the middle button to
	/// a priced variant using the global values. An unknown value logs an error and shows an empty
	/// label.
	/// </summary>
	public void SetType(FriendHelperType type) {
		HelperType = type;

		if(type == FriendHelperType.Friend) {
			TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_Friend_Label);
		} else if(type == FriendHelperType.Recommend) {
			TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_Recommend_Label);
		} else if(type == FriendHelperType.GhemHelper) {
			TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_GhemHelper_Label);
			SetGhem(GameData.globals.UseBuddyHelpGhem);
		} else if(type == FriendHelperType.CashHelper) {
			TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_CashHelper_Label);
			SetCash(GameData.globals.UseBuddyHelpCash);
		} else {
			DebugEx.LogError("unknown type");
			TypeLabel.text = string.Empty;
		}

		TypeLabel.gameObject.SetActive(true);
	}
}
