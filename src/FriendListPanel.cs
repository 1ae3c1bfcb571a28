/*
 * Shows the friend list tab: sorts the player's friends by the sort type chosen in FriendMenuUI
 * and hands them to a scrolling list that builds one FriendListItem per entry with a delete
 * button. Deleting goes through a confirm popup, a server request and, on success, a refreshed
 * friend count and a rebuilt list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendListPanel : BasePanel {
	public CustomDraggablePanel dragPanel;

	public override void ShowPanel() {
		base.ShowPanel();
		
		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
		MainMenuPanelManager.Instance.friendMenu.Show(FriendMenuBtn.FriendList);
		
		// Rebuilding on every show picks up a sort type changed while the panel was away.
		ResetDragPanel();
	}
	
	public override void HidePanel() {
		base.HidePanel();
		
		MainMenuPanelManager.Instance.friendMenu.Hide();
	}

	void ShowDeleteFriendPopup(FriendListItem item) {
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Delete_PopupTitle),
		                              LanguageData.UIString(LanguageKey.Friend_Delete_PopupDesc),
		                              delegate {
			DeleteFriend(item);
		},delegate {
			
		});
	}

	void DeleteFriend(FriendListItem item) {
		LoadingSpinner.Instance.Show();
		// The spinner hides as soon as any reply arrives; a failed or unexpected reply returns
		// with no message and no rebuild.
		NetworkManager.BuddyDel(item.FriendData.idx, item.FriendData.id,  delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();
			MSGSM_Buddy_Del recv = p as MSGSM_Buddy_Del;
			
			if(recv == null || !recv.MSGHeader.bResult)
				return;

			MainMenuPanelManager.Instance.friendMenu.UpdateFriendNum();
			ResetDragPanel();

			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Delete_PopupTitle),
			                              LanguageData.UIString(LanguageKey.Friend_Delete_ResultDesc),
			                              null,null);
		});
	}

	public void ResetDragPanel() {
		// Sorting acts in place on the list this property returns; INIT leaves it as it is.
		// NAME_UP orders names descending and NAME_DOWN ascending, LASTLOGINTIME_UP oldest login
		// first and LASTLOGINTIME_DOWN newest first, RANK_UP highest rank first and RANK_DOWN
		// lowest first.
		List<FriendData> friends = UserData.Instance.Friends;
		// The list is sorted once, before any row is built, so every row sees the same order.
				if(FriendMenuUI.selectedSortType == SORT_TYPE.INIT)
				{
			} else if(FriendMenuUI.selectedSortType == SORT_TYPE.NAME_UP) {
				friends.Sort(delegate(FriendData c1, FriendData c2) {
					return c2.nickName.CompareTo(c1.nickName);});
			} else if(FriendMenuUI.selectedSortType == SORT_TYPE.LASTLOGINTIME_UP) {
				friends.Sort(delegate(FriendData c1, FriendData c2) {
					return c1.lastLogin.CompareTo(c2.lastLogin);});
			} else if(FriendMenuUI.selectedSortType == SORT_TYPE.RANK_UP) {
				friends.Sort(delegate(FriendData c1, FriendData c2) {
					return c2.rank.CompareTo(c1.rank);});
				}
				
				if(FriendMenuUI.selectedSortType == SORT_TYPE.NAME_DOWN ) {
					friends.Sort(delegate(FriendData c1, FriendData c2) {
						return c1.nickName.CompareTo(c2.nickName);});
			} else if(FriendMenuUI.selectedSortType == SORT_TYPE.LASTLOGINTIME_DOWN) {
				friends.Sort(delegate(FriendData c1, FriendData c2) {
					return c2.lastLogin.CompareTo(c1.lastLogin);});
			} else if(FriendMenuUI.selectedSortType == SORT_TYPE.RANK_DOWN) {
				friends.Sort(delegate(FriendData c1, FriendData c2) {
					return c1.rank.CompareTo(c2.rank);});
				}

		// The panel asks for rows by index, and the delegate reads from the sorted list it
		// captured; each row gets a fresh Init and the delete button, which also puts the middle
		// button back in its basic look.
		dragPanel.Init(friends.Count,delegate(UIListItem item,int index) {
			FriendListItem fItem = item.Target.GetComponent<FriendListItem>();
			fItem.Init(friends[index]);
			fItem.SetBtn(LanguageData.UIString(LanguageKey.Friend_Delete_Btn),ShowDeleteFriendPopup);
		});
		dragPanel.ResetPosition();
	}
}
