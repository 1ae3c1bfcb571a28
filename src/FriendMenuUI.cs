/*
 * Runs the friend section's shared menu: three tab buttons, the friend count, a pending-request
 * badge and a sort popup. Panels call Show with their tab and Hide when they leave, and tab clicks
 * ask MainMenuPanelManager for another panel only when it is not the current tab. Sort clicks
 * store the choice in the static selectedSortType, which FriendListPanel.ResetDragPanel reads,
 * then request the friend list panel and update the sort button's text. The sort button is
 * switched off when moving to the request or search tab and on again for the friend list.
 */
using UnityEngine;

public class FriendMenuUI : MonoBehaviour {
	/// <summary>
	/// Static, so the choice outlives this object and is shared with FriendListPanel; Start resets
	/// it to INIT, which leaves the list order unchanged.
	/// </summary>
	public static SORT_TYPE selectedSortType;

	public UILabel FriendListBtnLabel;
	public UILabel RequestAcceptBtnLabel;
	public UILabel SearchFriendBtnLabel;
	public UILabel FriendNumLabel;

	public NoticeNumUI receiveNotice;

	public UISprite FriendListBtnSelectSprite;
	public UISprite RequestAcceptBtnSelectSprite;
	public UISprite SearchFriendBtnSelectSprite;
	
	public GameObject UIObj;

	public GameObject FriendSortBtnObj;
	public UILabel FriendSortBtnLabel;

	public GameObject FriendSortPopupObj;
	public UILabel FriendSortPopupTitleLabel;
	public UILabel FriendSortPopupNameUPLabel;
	public UILabel FriendSortPopupLastLoginTimeUPLabel;
	public UILabel FriendSortPopupRankUPLabel;
	public UILabel FriendSortPopupNameDownLabel;
	public UILabel FriendSortPopupLastLoginTimeDownLabel;
	public UILabel FriendSortPopupRankDownLabel;

	/// <summary>
	/// Current tab, set through SetBtnSelected; the click handlers compare against it to skip
	/// reopening the tab already shown.
	/// </summary>
	FriendMenuBtn selectedBtn;



	void Start() {
		selectedSortType = SORT_TYPE.INIT;
		FriendSortBtnLabel.text = LanguageData.UIString(LanguageKey.FriendSortBtn);
			FriendSortBtnObj.SetActive(true);

		
		FriendSortPopupTitleLabel.text = LanguageData.UIString(LanguageKey.Card_SortPopup_Desc);
		// Each order has two buttons: the UP types carry ▼ and the DOWN types ▲, and the sort
		// button copies the same arrow when one is picked.
		FriendSortPopupNameUPLabel.text =  "▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn);
		FriendSortPopupLastLoginTimeUPLabel.text =  "▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn);
		FriendSortPopupRankUPLabel.text =  "▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn);
		FriendSortPopupNameDownLabel.text =  "▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn);
		FriendSortPopupLastLoginTimeDownLabel.text =  "▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn);
		FriendSortPopupRankDownLabel.text =  "▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn);
		
		FriendListBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_FriendList_Btn);
		RequestAcceptBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_RequestAccept_Btn);
		SearchFriendBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_SearchFriend_Btn);

		selectedBtn = FriendMenuBtn.FriendList;
		
	}
	
	public void Show(FriendMenuBtn btn) {
		UIObj.SetActive(true);
		
		// The tab is recorded first because UpdateReceiveNum reads selectedBtn to decide whether
		// to hide the sort button.
		SetBtnSelected(btn);
		
		UpdateFriendNum();
		UpdateReceiveNum();                               
	}
	
	public void Hide() {
		UIObj.SetActive(false);
	}

	public void UpdateFriendNum() {
		int friendNum = UserData.Instance.Friends.Count;
		int friendMax = UserData.Instance.FriendMax;
		// The format receives the current count and then the limit, for example 12 and 30.
		FriendNumLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_FriendNum_Format),friendNum,friendMax);
	}

	public void UpdateReceiveNum() {
		int cnt = UserData.Instance.FriendReceive.Count;
		// Pending requests show a count badge and, on any tab but the friend list, also hide the
		// sort button. With no requests the badge hides and the sort button is left as it is.
		if(cnt > 0) {
			if (selectedBtn != FriendMenuBtn.FriendList) {
				FriendSortBtnObj.SetActive(false);
			}
			receiveNotice.numLabel.text = cnt.ToString();
			receiveNotice.gameObject.SetActive(true);
		} else {
			receiveNotice.gameObject.SetActive(false);
		}
	}


	
	public void OnClickedFriendListBtn() {
		if (selectedBtn != FriendMenuBtn.FriendList) {
			MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
		}

		// Shown even when the friend list is already the current tab, so a tap here brings the
		// button back.
		FriendSortBtnObj.SetActive(true);
	}

	public void OnClickedRequestAcceptBtn() {
			FriendSortBtnObj.SetActive(false);
		if (selectedBtn != FriendMenuBtn.RequestAccept) {
			MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_REQUESTACCEPT);
		}
	}

	public void OnClickedSearchFriendBtn() {
		FriendSortBtnObj.SetActive(false);
		if (selectedBtn != FriendMenuBtn.SearchFriend) {
			MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_SEARCH);
		}
	}

	public void OnClickedSortBtn() {
		FriendSortPopupObj.SetActive(true);
	}


	/// <summary>
	/// This and the five handlers below differ only in sort type and label; the static is set
	/// before the panel request so the rebuilt list reads the new order, and the popup closes last.
	/// </summary>
	public void OnClickedSortName_UpBtn() {
		selectedSortType = SORT_TYPE.NAME_UP;
		MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
		FriendSortBtnLabel.text = "▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn);
		FriendSortPopupObj.SetActive(false);
	}

	public void OnClickedSortLastLoginTime_UpBtn () {
		selectedSortType = SORT_TYPE.LASTLOGINTIME_UP;
		MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
		FriendSortBtnLabel.text = "▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn);		
		FriendSortPopupObj.SetActive(false);
	}

	public void OnClickedSortRank_UpBtn () {
		selectedSortType = SORT_TYPE.RANK_UP;
		MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
		FriendSortBtnLabel.text = "▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn);		
		FriendSortPopupObj.SetActive(false);
	}

	public void OnClickedSortName_DownBtn() {
		selectedSortType = SORT_TYPE.NAME_DOWN;
		MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
		FriendSortBtnLabel.text = "▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn);
		FriendSortPopupObj.SetActive(false);
	}
	
	public void OnClickedSortLastLoginTime_DownBtn () {
		selectedSortType = SORT_TYPE.LASTLOGINTIME_DOWN;
		MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
		FriendSortBtnLabel.text = "▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn);		
		FriendSortPopupObj.SetActive(false);
	}
	
	public void OnClickedSortRank_DownBtn () {
		selectedSortType = SORT_TYPE.RANK_DOWN;
		MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
		FriendSortBtnLabel.text = "▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn);		
		FriendSortPopupObj.SetActive(false);
	}
	
	/// <summary>
	/// Clears all three highlight sprites and lights the one for btn; an unmatched value is still
	/// recorded but leaves none lit.
	/// </summary>
	void SetBtnSelected(FriendMenuBtn btn) {
		selectedBtn = btn;
		FriendListBtnSelectSprite.gameObject.SetActive(false);
		RequestAcceptBtnSelectSprite.gameObject.SetActive(false);
		SearchFriendBtnSelectSprite.gameObject.SetActive(false);

		if(btn == FriendMenuBtn.FriendList) {
			FriendListBtnSelectSprite.gameObject.SetActive(true);
		} else if(btn == FriendMenuBtn.RequestAccept) {
			RequestAcceptBtnSelectSprite.gameObject.SetActive(true);
		} else if(btn == FriendMenuBtn.SearchFriend) {
			SearchFriendBtnSelectSprite.gameObject.SetActive(true);
		} else {

		}
	}
}
