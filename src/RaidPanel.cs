/*
 * Shows the raid rooms the player and their friends have open, with the player's free and cash
 * raid tickets, and gates the button that leads to the new-room panel. ShowPanel sets the title,
 * the ticket labels and an empty list. The coroutine ShowPanelPostProcess gathers candidate rooms,
 * requests each room's status and waits for every reply. It then fills the list from those
 * replies. hasOwnRoom, simpleRooms, roomFriends and rooms are rebuilt on each run and read by the
 * list callback and OnNewRoomBtnClicked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RaidPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;

	public GameObject defaultTicket;
	public GameObject cashTicket;

	public UILabel ListTitleLabel;
	public UILabel NewRoomBtnLabel;
	public UILabel DefaultTicketLabel;
	public UILabel CashTicketLabel;
	public UILabel NewRoomCountTextLabel;
	public GameObject Notice;
	public UILabel NoticeLabel;

	/// <summary>
	/// Set by the status replies; while it is true, OnNewRoomBtnClicked refuses to open a new room.
	/// </summary>
	bool hasOwnRoom = false;
	List<SimpleRaidRoomData> simpleRooms = new List<SimpleRaidRoomData>();
	/// <summary>
	/// Maps a room index to the FriendData shown as that room's leader. The list callback and the
	/// ownership check look rooms up here by the index in each status reply.
	/// </summary>
	Dictionary<int, FriendData> roomFriends = new Dictionary<int, FriendData>();
	List<_RaidRoom> rooms = new List<_RaidRoom>();

	protected override void Start()
	{
		NewRoomBtnLabel.text = LanguageData.UIString( LanguageKey.RaidPanel_NewRoom_Btn );
		ListTitleLabel.text = LanguageData.UIString( LanguageKey.RaidPanel_RaidListTitle_Label );
		NewRoomCountTextLabel.text = LanguageData.UIString( LanguageKey.Raid_NewRoom_Count_Text_Label );
		NoticeLabel.text = LanguageData.UIString( LanguageKey.Raid_Notice );
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle( LanguageData.UIString( LanguageKey.RaidPanel_Title_Label ), string.Empty, true );
		MainMenuPanelManager.Instance.CommonTitle.Show( true );

		MainMenuPanelManager.Instance.SelectTab( MainMenuTab.Main );

		InitTicketNum();

		// Cleared to zero rows so old entries do not show while the coroutine reloads.
		dragPanel.Init( 0, ( item, index ) => {} );
		dragPanel.ResetPosition();
	}

	public override IEnumerator ShowPanelPostProcess()
	{
		LoadingSpinner.Instance.Show();

		simpleRooms.Clear();
		roomFriends.Clear();
		rooms.Clear();

		// The player's own room goes first. It is paired with a FriendData built from the player's
		// own index, nickname, rank and leader card, so the ownership check below matches it.
		if (UserData.Instance.RaidRoom.IsValid())
		{
			simpleRooms.Add( UserData.Instance.RaidRoom );

			UserCardData LeaderCard = UserData.Instance.LeaderCard;
			// Dictionary.Add throws on a repeated key, so each room index must be unique across
			// the player's room and friends' rooms.
			roomFriends.Add( UserData.Instance.RaidRoom.RaidRoomIdx, new FriendData( UserData.Instance.Idx, 
																					 UserData.Instance.Nickname, 
																					 UserData.Instance.Rank, 
																					 string.Empty,
																					 0,
																					 LeaderCard.cardInfoIdx,
																					 LeaderCard.exp ) );
		}

		for (int i = 0; i < UserData.Instance.Friends.Count; ++i)
		{
			SimpleRaidRoomData room = UserData.Instance.Friends[i].RaidRoom;

			if (room.IsValid())
			{
				var StartTimeServer = LAUtils.LocalTimeFromEpoch1000( room.StartTime );
				RaidInfozData raidInfoz = GameData.raids.GetRaid( room.RaidInfoIdx );
				DateTime endTimeServer = StartTimeServer + TimeSpan.FromSeconds( raidInfoz.nTime );
				DateTime endTimeClient = endTimeServer - NetworkManager.ServerTimeOffset;
				// A friend's room stays listed until 30 minutes after its end in client time.
				// Example: server start 12:00 with nTime 3600 gives a server end of 13:00; with
				// ServerTimeOffset of +5 minutes the client end is 12:55, so the room is kept
				// while local time is before 13:25.
				if (DateTime.Now < endTimeClient + TimeSpan.FromMinutes( 30 ))
				{
					simpleRooms.Add( room );
					roomFriends.Add( room.RaidRoomIdx, UserData.Instance.Friends[i] );
				}
			}
		}

		int sendCount = simpleRooms.Count;
		int endCount = 0;

		hasOwnRoom = false;
		for (int i = 0; i < simpleRooms.Count; ++i)
		{
			NetworkManager.RaidReqStatus( simpleRooms[i].RaidRoomIdx, ( Protocol p ) =>
			{
				// Counted before any check, so every reply, failed or empty, releases the wait
				// below.
				endCount++;

				MSGSM_Raid_REQ_Status packet = p as MSGSM_Raid_REQ_Status;
				if (packet != null && packet.MSGHeader.bResult == true)
				{
					// A reply whose room index is 0 is not listed.
					if (packet.m_Data.RaidRoom.nRaidRoomIdx == 0)
					{
						return;
					}

					var StartTimeServer = LAUtils.LocalTimeFromEpoch1000( packet.m_Data.RaidRoom.nStartTime );
					RaidInfozData raidInfoz = GameData.raids.GetRaid( packet.m_Data.RaidRoom.nRaidInfoIdx );
					DateTime endTimeServer = StartTimeServer + TimeSpan.FromSeconds( raidInfoz.nTime );
					DateTime endTimeClient = endTimeServer - NetworkManager.ServerTimeOffset;

					// The player owns a live room when its leader is the player, its end has not
					// passed in client time and the boss still has HP; unlike the friend filter,
					// there is no 30-minute grace here.
					if (roomFriends[packet.m_Data.RaidRoom.nRaidRoomIdx].idx == UserData.Instance.Idx &&
						System.DateTime.Now < endTimeClient &&
						packet.m_Data.RaidRoom.nCurrentBossHP > 0)
					{
						hasOwnRoom = true;
					}

					// Rows follow the order in which replies arrive, not the order of the
					// requests.
					rooms.Add( packet.m_Data.RaidRoom );
				}
			} );
		}

		// Yields one frame at a time until there are as many replies as requests; with no rooms it
		// falls through at once.
		while (endCount < sendCount)
		{
			yield return null;
		}

		Notice.SetActive( false );
		// The notice is shown only when no status reply produced a room.
		if (rooms.Count == 0)
		{
			Notice.SetActive( true );
		}

		dragPanel.Init( rooms.Count, ( item, index ) =>
		{
			RaidRoomItem raidRoomItem = item.Target.GetComponent<RaidRoomItem>();
			_RaidRoom roomData = rooms[index];
			FriendData friend = roomFriends[roomData.nRaidRoomIdx];

			raidRoomItem.UpdateInfoPlayingRoom( friend, roomData );
		} );

		dragPanel.ResetPosition();

		LoadingSpinner.Instance.Hide();
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show( false );
	}

	/// <summary>
	/// Cash tickets are the Amount of the first owned item whose type is RaidTicket, or 0 if there
	/// is none; free tickets come from RaidReset.
	/// </summary>
	void InitTicketNum()
	{
		int _cashTicket = 0;
		for (int i = 0; i < UserData.Instance.Items.Count; i++)
		{
			ItemInfozData item = GameData.items.GetItem( UserData.Instance.Items[i].ItemInfoIdx );

			if (item.nItemType == ItemGameData.RaidTicket)
			{
				_cashTicket = UserData.Instance.Items[i].Amount;
				break;
			}
		}

		DefaultTicketLabel.text = string.Format( LanguageData.UIString( LanguageKey.RaidPanel_Default_Ticket_Format ),
												 UserData.Instance.RaidReset );

		CashTicketLabel.text = string.Format( LanguageData.UIString( LanguageKey.RaidPanel_Cash_Ticket_Format2 ),
											  _cashTicket );
	}

	void ResetDragPanel()
	{
	}

	public void OnNewRoomBtnClicked()
	{
		if (hasOwnRoom)
		{
			// 방 만드는 팝업 제한입니다
			CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Raid_AlreadyMakeRoom_PopupTitle ),
										   LanguageData.UIString( LanguageKey.Raid_AlreadyMakeRoom_PopupDesc ),
										   null, null, false );
			return;
		}

		// Free resets are used up but cash resets remain, so a ticket item is needed. When
		// RaidReset is above 0, none of these checks apply and the new-room panel opens at once.
		if (UserData.Instance.RaidReset <= 0 &&
			UserData.Instance.RaidCashReset > 0)
		{
			int _cashTicket = 0;
			for (int i = 0; i < UserData.Instance.Items.Count; i++)
			{
				ItemInfozData item = GameData.items.GetItem( UserData.Instance.Items[i].ItemInfoIdx );

				if (item.nItemType == ItemGameData.RaidTicket)
				{
					_cashTicket = UserData.Instance.Items[i].Amount;
					break;
				}
			}

			if (_cashTicket <= 0)
			{
				CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Raid_NewRoom_TicketNone_PopupTitle ),
											   LanguageData.UIString( LanguageKey.Raid_NewRoom_UseTicketNone_PopupDesc ),
											   () =>
											   {
												   // Confirm opens the shop on its item tab.
												   GlobalVariables.InitShopTab = ShopPanel.eShopType.eItem;
												   MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_SHOP );
											   },
											   () =>
											   {
												   // Cancel runs the trigger popup check, then
												   // refreshes the ticket labels.
												   TriggerPopupManager.CheckPopupAndShow( 2, () => {
													   InitTicketNum();
												   } );
											   }, false );
				return;
			}			
		}
		else if (UserData.Instance.RaidReset <= 0 &&
				 UserData.Instance.RaidCashReset <= 0)
		{
			// Both free and cash resets are used up, so no room can be opened.
			CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Raid_NewRoom_TicketNone_PopupTitle ),
										   LanguageData.UIString( LanguageKey.Raid_NewRoom_TicketNone_PopupDesc ),
										   null,
										   () => { }, false );
			return;
		}

		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_RAID_NEWROOM );
	}
}
