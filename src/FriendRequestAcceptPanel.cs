/*
 * Lists pending friend requests in one draggable list, received requests first and sent ones
 * after, and lets the user act on each row. Accept and reject buttons appear on received rows and
 * a cancel button on sent rows; each opens a confirmation popup, and confirming sends the matching
 * network request under a loading spinner. On a successful response the friend menu counters are
 * refreshed where they apply and the list is rebuilt from UserData. ShowPanel selects the Friend
 * tab and menu button before building the list, and HidePanel hides the friend menu again.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendRequestAcceptPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;

	public FriendRequestAcceptPanel()
	{
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
		MainMenuPanelManager.Instance.friendMenu.Show(FriendMenuBtn.RequestAccept);
		
		ResetDragPanel();
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.friendMenu.Hide();
	}

	/// <summary>
	/// Rebuilds the list from the current UserData lists, so calling it from a response callback
	/// shows whatever those lists hold at that moment. The row count is received plus sent; with 3
	/// received and 2 sent, indices 0 to 2 read receive[0..2] and indices 3 and 4 read request[0]
	/// and request[1].
	/// </summary>
	private void ResetDragPanel()
	{
		List<FriendData> request = UserData.Instance.FriendRequestSend;
		List<FriendData> receive = UserData.Instance.FriendReceive;

		dragPanel.Init( request.Count + receive.Count, delegate(UIListItem item, int index) {
			FriendListItem data = item.Target.GetComponent<FriendListItem>();

			if ( index < receive.Count ) // 받은 신청 목록
			{
				FriendData FriendData = receive[index];
				data.Init( FriendData );
				data.SetBtn( LanguageData.UIString(LanguageKey.Friend_Accept_Btn), ShowAcceptFriendPopup,
							 LanguageData.UIString(LanguageKey.Friend_Reject_Btn), ShowRejectFriendPopup );
			}
			else // 보낸 신청 목록
			{
				FriendData FriendData = request[index - receive.Count];
				data.Init( FriendData );
				data.SetBtn( LanguageData.UIString(LanguageKey.Friend_RequestCancel_Btn), ShowCancelRequestPopup);
			}
			
		});
		dragPanel.ResetPosition();
	}

	/// <summary>
	/// The popup's second callback is empty, so dismissing the popup that way sends nothing; the
	/// same holds for the accept and reject popups below.
	/// </summary>
	void ShowCancelRequestPopup(FriendListItem item)
	{
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_RequestCancel_PopupTitle), LanguageData.UIString(LanguageKey.Friend_RequestCancel_PopupDesc), delegate() {
			CancelFriend(item);
			
		}, delegate() {

		}, false);

	}

	void ShowAcceptFriendPopup(FriendListItem item)
	{
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Accept_PopupTitle), LanguageData.UIString(LanguageKey.Friend_Accept_PopupDesc), delegate() {
			AcceptFriend(item);

		}, delegate() {
		
		}, false);
		
	}

	void ShowRejectFriendPopup(FriendListItem item)
	{
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Reject_PopupTitle), LanguageData.UIString(LanguageKey.Friend_Reject_PopupDesc), delegate() {
			RejectFriend(item);

		}, delegate() {
			
		}, false);
		
	}

	/// <summary>
	/// Checks the friend cap before any request is sent; with 50 friends and FriendMax 50 only the
	/// limit popup appears. A null or failed response just hides the spinner and leaves the list
	/// unchanged.
	/// </summary>
	void AcceptFriend(FriendListItem item)
	{
        if (UserData.Instance.Friends.Count >= UserData.Instance.FriendMax)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Title), LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Desc), null, null, false);
            return;
        }

		LoadingSpinner.Instance.Show();
		NetworkManager.BuddyAcceptAdd( item.FriendData.idx, item.FriendData.id, delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();

			MSGSM_Buddy_AcceptAdd result = p as MSGSM_Buddy_AcceptAdd;
			if (result == null || result.MSGHeader.bResult == false)
			{
				return;
			}

			// Accepting changes both the friend total and the received count, so both badges are
			// refreshed before the list is rebuilt.
			MainMenuPanelManager.Instance.friendMenu.UpdateFriendNum();
			MainMenuPanelManager.Instance.friendMenu.UpdateReceiveNum();
			ResetDragPanel();

			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Accept_PopupTitle), string.Format(LanguageData.UIString(LanguageKey.Friend_Accept_ResultDesc), item.FriendData.nickName), null, null, false );
		});
	}

	void RejectFriend(FriendListItem item)
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.BuddyRejectAdd( item.FriendData.idx, item.FriendData.id, delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();

			MSGSM_Buddy_RejectAdd result = p as MSGSM_Buddy_RejectAdd;
			if (result == null || result.MSGHeader.bResult == false)
			{
				return;
			}
			
			// Rejecting only removes a received request, so only the received count is refreshed.
			MainMenuPanelManager.Instance.friendMenu.UpdateReceiveNum();
			ResetDragPanel();

			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Reject_PopupTitle), LanguageData.UIString(LanguageKey.Friend_Reject_ResultDesc), null, null, false );
		});
	}

	/// <summary>
	/// Sends only the target's id, not its idx. On success the list is rebuilt, but no friend menu
	/// counter is refreshed and no result popup is shown.
	/// </summary>
	void CancelFriend(FriendListItem item)
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.BuddyCancel( item.FriendData.id, delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();

			MSGSM_ReqBuddyCancel result = p as MSGSM_ReqBuddyCancel;
			if (result == null || result.MSGHeader.bResult == false)
			{
				return;
			}
			
			ResetDragPanel();


		});
	}
}
