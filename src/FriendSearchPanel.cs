/*
 * Searches for players to befriend. Showing the panel requests a recommendation list from the
 * server and fills the draggable list from UserData.FriendRecommend; the search button looks up a
 * single player by the typed nickname and shows at most one row. Rows for the user's own account
 * or an existing friend get no button; other rows get a request button that opens a confirmation
 * popup and then sends BuddyReqAdd. Hiding the panel clears the input and empties the list, so the
 * next show starts blank until the recommendation response arrives.
 */
using UnityEngine;

public class FriendSearchPanel : BasePanel
{
	public UILabel searchBtnLabel;
	public CustomDraggablePanel dragPanel;

	public UILabel inputLabel;

	public FriendSearchPanel()
	{
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
		MainMenuPanelManager.Instance.friendMenu.Show(FriendMenuBtn.SearchFriend);

		searchBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_Search_Btn);

		SetFriendRecommend();
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.friendMenu.Hide();
        inputLabel.text = string.Empty;

		// Initialising with zero rows and a no-op delegate is how this panel empties the list.
		dragPanel.Init( 0, delegate(UIListItem Item, int index) {
			
		});
		dragPanel.ResetPosition();
	}

	public void SetFriendRecommend()
	{
		LoadingSpinner.Instance.Show();

		NetworkManager.BuddyRecommend(delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();

			MSGSM_Buddyz_Recommend result = p as MSGSM_Buddyz_Recommend;
			if (result == null || result.MSGHeader.bResult == false)
			{
				return;
			}

			// Reads FriendRecommend only after a successful response; a failed response leaves the
			// list as HidePanel left it, which is empty.
			dragPanel.Init(UserData.Instance.FriendRecommend.Count, delegate(UIListItem item, int index) {
				FriendListItem data = item.Target.GetComponent<FriendListItem>();
				FriendData FriendData = UserData.Instance.FriendRecommend[index];
				PlayingCardInfozData PlayingCardInfozData = GameData.playingCards.GetPlayingCard(FriendData.leaderCardIdx);
                data.Init( FriendData );

				// SetBtn with no arguments builds the row without an action button, so users
				// cannot send a request to themselves or to someone already on their list.
				if (FriendData.idx == UserData.Instance.Idx || UserData.Instance.IsFriend(FriendData.idx))
				{
					data.SetBtn();
				}
				else
				{
					data.SetBtn(LanguageData.UIString(LanguageKey.Friend_Request_Btn), ShowRequestFriendPopup );
				}
			});
			dragPanel.ResetPosition();
		});
	}

	public void OnClickedSearchBtn()
	{
        string keyword = inputLabel.text;
        // An empty input sends nothing and leaves the current list as it is.
        if (string.IsNullOrEmpty(keyword))
        {
            return;
        }

		LoadingSpinner.Instance.Show();
		NetworkManager.BuddySearchNickname(keyword, delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();

			MSGSM_Buddy_Search result = p as MSGSM_Buddy_Search;
			if (result == null || result.MSGHeader.bResult == false)
			{
				// A failed or null search response clears any earlier result instead of leaving it
				// on screen.
				dragPanel.Init( 0, delegate(UIListItem Item, int index) {
					
				});
				dragPanel.ResetPosition();
				return;
			}

			// Only a positive nIdx counts as a found player; zero or below falls to the else
			// branch, which empties the list.
			if(result.m_Data.PCInfo.nIdx > 0)
			{
				if (UserData.Instance.IsFriend(result.m_Data.PCInfo.nIdx))
				{
					dragPanel.Init( 0, delegate(UIListItem Item, int index) {
						
					});
					dragPanel.ResetPosition();
					// An existing friend is not listed at all; the user gets a popup instead.
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_SearchFriend_PopupTitle), LanguageData.UIString(LanguageKey.Friend_AlreadyFriend_PopupDesc), null, null, false);

				}
				else
				{
					dragPanel.Init(1, delegate(UIListItem item, int index) {
						FriendListItem data = item.Target.GetComponent<FriendListItem>();
                        FriendData recommendData = new FriendData( result.m_Data.PCInfo );
                        data.Init( recommendData );

						// IsFriend was already false when this branch was taken, so in practice
						// the button is hidden only when the result is the user's own account.
						if (recommendData.idx == UserData.Instance.Idx || UserData.Instance.IsFriend(recommendData.idx))
						{
							data.SetBtn();
						}
						else
						{
							data.SetBtn(LanguageData.UIString(LanguageKey.Friend_Request_Btn), ShowRequestFriendPopup );
						}
					});
					dragPanel.ResetPosition();
				}
			}
			else
			{
				dragPanel.Init( 0, delegate(UIListItem Item, int index) {
						
				});
				dragPanel.ResetPosition();
			}
		});
	}

	public void ShowRequestFriendPopup(FriendListItem item)
	{
		// Uses List.Contains, so whether a pending request is detected depends on how FriendData
		// compares for equality.
		if (UserData.Instance.FriendRequestSend.Contains(item.FriendData))
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle), LanguageData.UIString(LanguageKey.Friend_RequestError_AlreadRequest), null, null, false);
			return;
		}

		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle), string.Format(LanguageData.UIString(LanguageKey.Friend_Request_PopupDesc), item.FriendData.nickName), delegate() {
			RequestFriend(item);

		}, delegate() {
			
		}, false);

	}

	/// <summary>
	/// Checks the user's own friend count against FriendMax before asking, so no request goes out
	/// while the list is full.
	/// </summary>
	void RequestFriend(FriendListItem item)
	{
        if (UserData.Instance.Friends.Count >= UserData.Instance.FriendMax)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Title), LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Desc), null, null, false);
            return;
        }

		LoadingSpinner.Instance.Show();
		NetworkManager.BuddyReqAdd( item.FriendData.idx, item.FriendData.id, delegate(Protocol p) {
			LoadingSpinner.Instance.Hide();

			MSGSM_Buddy_ReqAdd result = p as MSGSM_Buddy_ReqAdd;
			if (result == null || result.MSGHeader.bResult == false)
			{
				return;
			}

            // On success only the input is cleared; the result list stays as it was.
            inputLabel.text = string.Empty;

			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle), LanguageData.UIString(LanguageKey.Friend_Request_ResultDesc), null, null, false );
		});
	}
}
