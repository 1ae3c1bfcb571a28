/*
 * Draws one row of the raid scroll lists in one of two modes. UpdateInfoNewRoom shows a raid that
 * can be opened, with its stamina cost and time limit. UpdateInfoPlayingRoom shows an existing
 * room with its leader, boss HP, time left and whether the player has joined. Both look up the
 * boss's mission data, pass the shared display through SetInfo, then call a mode setter that
 * toggles NewRoomObj or PlayingRoomObj and records isNewRoom. OnClicked reads that flag and the
 * stored raid, room and leader to either confirm and start a new room or refresh an existing room
 * and open the room panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class RaidRoomItem : cUIScrollListBase
{
	public UISprite BGSprite;
	public UISprite ElementalBallSprite;
	public UILabel TitleLabel;
	public GameObject[] Stars;

	public PlayingCardItem RoomLeaderCardItem;
	public UILabel RoomLeaderNameLabel;
	public UILabel RemainTimeLabel;
	public UILabel TimeLimitLabel;
	public UILabel StaminaLabel;

	public UISlider HPBarSlider;
	public UILabel HPValueLabel;

	public UITexture BossGirlTexture;
	public UITexture BossPlaneTexture;

	public GameObject PlayingRoomObj;
	public GameObject NewRoomObj;
	public UILabel ParticipateNowLabel;
	public GameObject ClearMark;

	/// <summary>
	/// raidData, raidRoom and leader are kept from the last update call for use by NewRoom and
	/// OnClicked; UpdateInfoNewRoom sets only raidData.
	/// </summary>
	RaidInfozData raidData = null;
	_RaidRoom raidRoom = null;
	FriendData leader = null;
	/// <summary>
	/// True after SetNewRoom and false after SetPlayingRoom; it picks the branch taken in
	/// OnClicked.
	/// </summary>
	bool isNewRoom = false;

	/// <summary>
	/// The lowest fill the HP bar shows while the boss is alive; e.g. 50 of 1000 HP gives 0.05,
	/// which is raised to 0.093.
	/// </summary>
	static readonly float sliderMin = 0.093f;

	void Start()
	{
		ParticipateNowLabel.text = LanguageData.UIString( LanguageKey.RaidRoomItem_ParticipateNow_Mark );
	}

	public void UpdateInfoNewRoom( RaidInfozData raidInfozData )
	{
		if (raidInfozData == null)
		{
			DebugEx.LogError( "null raidInfozData" );
			return;
		}

		raidData = raidInfozData;

		int BossHP = raidInfozData.nBossHP;

		string Name = LanguageData.raidName( raidInfozData.nName_Idx );
		List<MissionData> stageData = ResourceManager.Instance.LoadRaidDirect( raidInfozData.nStageNum );
		MissionData missionData = null;
		if (stageData != null)
		{
			// nMissionNum counts from 1, so mission 1 is element 0 of the stage list.
			missionData = stageData[raidInfozData.nMissionNum - 1];
		}

		if (missionData == null)
		{
			DebugEx.LogError( "null mission" );
		}
		// Without mission data, the row falls back to no element and boss index -1 for the texture
		// lookups.
		Elemental Elemental = missionData != null ? missionData.Elemental : Elemental.None;
		int BossIdx = missionData != null ? missionData.BossIdx : -1;
		int Difficulty = raidInfozData.nDifficulty;
		int Stamina = raidInfozData.nNeedSTP;
		TimeSpan TimeLimit = TimeSpan.FromSeconds( raidInfozData.nTime );

		// A new room shows the boss at full HP, so both values are the raid's nBossHP.
		SetInfo( Name, Elemental, BossIdx, Difficulty, BossHP, BossHP );
		SetNewRoom( Stamina, TimeLimit );
	}


	public void UpdateInfoPlayingRoom( FriendData friend, _RaidRoom raidRoom )
	{
		RaidInfozData raidData = GameData.raids.GetRaid( raidRoom.nRaidInfoIdx );
		if (raidData == null)
		{
			DebugEx.LogError( "null raidInfozData" );
			return;
		}

		this.raidData = raidData;
		this.raidRoom = raidRoom;
		this.leader = friend;

		int BossHP = raidData.nBossHP;

		string Name = LanguageData.raidName( raidData.nName_Idx );
		List<MissionData> stageData = ResourceManager.Instance.LoadRaidDirect( raidData.nStageNum );
		MissionData missionData = null;
		if (stageData != null)
		{
			missionData = stageData[raidData.nMissionNum - 1];
		}

		if (missionData == null)
		{
			DebugEx.LogError( "null mission" );
		}

		Elemental Elemental = missionData != null ? missionData.Elemental : Elemental.None;
		int BossIdx = missionData != null ? missionData.BossIdx : -1;
		int Difficulty = raidData.nDifficulty;

		int currentBossHP = raidRoom.nCurrentBossHP;
		// Negative HP is shown as 0, and 0 marks the room as cleared.
		if (currentBossHP < 0)
		{
			currentBossHP = 0;
		}

		bool MissionClear = currentBossHP <= 0;

		bool participateNow = false;
		// True if any member's index equals the player's own.
		foreach (var member in raidRoom.PCInfoz.Values)
		{
			if (member.nIdx == UserData.Instance.Idx)
			{
				participateNow = true;
			}
		}

		var StartTimeServer = LAUtils.LocalTimeFromEpoch1000( raidRoom.nStartTime );
		DateTime endTimeServer = StartTimeServer + TimeSpan.FromSeconds( raidData.nTime );
		// Time left is the server-side end minus local time shifted by ServerTimeOffset; it goes
		// negative once the end has passed.
		TimeSpan remainTime = endTimeServer - (DateTime.Now + NetworkManager.ServerTimeOffset);

		SetInfo( Name, Elemental, BossIdx, Difficulty, currentBossHP, BossHP );
		SetPlayingRoom( MissionClear, remainTime, friend.nickName, friend.leaderCardIdx, friend.leaderCardExp, participateNow );
	}

	void SetInfo( string name, Elemental elemental, int bossIdx, int Difficulty, int hpNow, int hpMax )
	{
		ElementalBallSprite.spriteName = ElementalHelper.ElementalBallSpriteName( elemental );

		TitleLabel.text = name;

		// The first Difficulty stars are shown; e.g. difficulty 3 with five stars lights three,
		// and 0 or less lights none.
		for (int i = 0; i < Stars.Length; i++)
		{
			if (i < Difficulty)
			{
				Stars[i].SetActive( true );
			}
			else
			{
				Stars[i].SetActive( false );
			}
		}

		// Background tint by difficulty: 1 or less white, 2 yellow, 3 orange, 4 and above red.
		if (Difficulty <= 1)
		{
			BGSprite.color = Color.white;
		}
		else if (Difficulty == 2)
		{
			BGSprite.color = Color.yellow;
		}
		else if (Difficulty == 3)
		{
			BGSprite.color = new Color( 1, 0.6f, 0 );
		}
		else
		{
			BGSprite.color = Color.red;
		}

		// The unit is chosen by hpMax and applied to both values: raw below 100,000, thousands
		// below 100,000,000, millions above that, each rounded up. Example: 1 of 250,000 shows "1K
		// / 250K".
		if (hpMax < 100000)
		{
			HPValueLabel.text = string.Format( "{0} / {1}", hpNow, hpMax );
		}
		else if (hpMax < 100000000)
		{
			HPValueLabel.text = string.Format( "{0}K / {1}K", Mathf.CeilToInt( (float)hpNow / 1000f ), Mathf.CeilToInt( (float)hpMax / 1000f ) );
		}
		else
		{
			HPValueLabel.text = string.Format( "{0}M / {1}M", Mathf.CeilToInt( (float)hpNow / 1000000f ), Mathf.CeilToInt( (float)hpMax / 1000000f ) );
		}

		Texture planeTexture = ResourceManager.Instance.BossPlaneTexture( bossIdx );
		Texture girlTexture = ResourceManager.Instance.BossGirlTexture( bossIdx );

		BossGirlTexture.mainTexture = girlTexture;
		BossPlaneTexture.mainTexture = planeTexture;

		// A dead boss hides the bar's foreground instead of showing the minimum fill.
		if (hpNow > 0)
		{
			HPBarSlider.value = Mathf.Clamp( (float)hpNow / (float)hpMax, sliderMin, 1.0f );
			HPBarSlider.foregroundWidget.gameObject.SetActive( true );
		}
		else
		{
			HPBarSlider.value = 0f;
			HPBarSlider.foregroundWidget.gameObject.SetActive( false );
		}
	}

	void SetNewRoom( int stamina, TimeSpan TimeLimit )
	{
		NewRoomObj.SetActive( true );
		PlayingRoomObj.SetActive( false );

		TimeLimitLabel.text = string.Format( LanguageData.UIString( LanguageKey.RaidRoomItem_TimeLimit_Format ), TimeStr( TimeLimit ) );
		StaminaLabel.text = string.Format( LanguageData.UIString( LanguageKey.RaidRoomItem_Stamina_Format ), stamina );

		isNewRoom = true;
	}

	void SetPlayingRoom( bool isClear, TimeSpan remainTime, string leaderName, int leaderCardIdx, int leaderCardExp, bool participateNow )
	{
		NewRoomObj.SetActive( false );
		PlayingRoomObj.SetActive( true );

		PlayingCardInfozData card = GameData.playingCards.GetPlayingCard( leaderCardIdx );
		RoomLeaderCardItem.Init( -1, card, leaderCardExp, false );

		RoomLeaderNameLabel.text = string.Format( LanguageData.UIString( LanguageKey.RaidRoomItem_LeaderName_Format ), leaderName );

		ClearMark.SetActive( isClear );
		// A cleared room or one past its end shows the end text in red. Otherwise the time left
		// shows in yellow under 10 minutes and in white from 10 minutes up.
		if (isClear || remainTime < TimeSpan.FromSeconds( 0 ))
		{
			RemainTimeLabel.text = string.Format( LanguageData.UIString( LanguageKey.RaidRoomItem_RemainTime_Format ),
												  LanguageData.UIString( LanguageKey.Raid_Time_End )
												);
			RemainTimeLabel.color = Color.red;
		}
		else
		{
			RemainTimeLabel.text = string.Format( LanguageData.UIString( LanguageKey.RaidRoomItem_RemainTime_Format ),
												  TimeStr( remainTime )
												);
			if (remainTime < TimeSpan.FromMinutes( 10 ))
			{
				RemainTimeLabel.color = Color.yellow;
			}
			else
			{
				RemainTimeLabel.color = Color.white;
			}
		}
		ParticipateNowLabel.gameObject.SetActive( participateNow );
		
		isNewRoom = false;
	}

	/// <summary>
	/// More than one hour shows whole total hours plus the minute part, and the minute text is
	/// skipped when the minutes are 0; otherwise it shows total minutes. Examples: 90 minutes gives
	/// 1 hour and 30 minutes, 2 hours gives only the hour text and a trailing space, and exactly 60
	/// minutes gives 60 minutes.
	/// </summary>
	string TimeStr( TimeSpan time )
	{
		StringBuilder sb = new StringBuilder();
		if (time.TotalHours > 1)
		{
			sb.Append( string.Format( LanguageData.UIString( LanguageKey.Common_Time_Hour ), (int)time.TotalHours ) );
			sb.Append( " " );
			if (time.Minutes != 0)
			{
				sb.Append( string.Format( LanguageData.UIString( LanguageKey.Common_Time_Minute ), time.Minutes ) );
			}
		}
		else
		{
			sb.Append( string.Format( LanguageData.UIString( LanguageKey.Common_Time_Minute ), (int)time.TotalMinutes ) );
		}

		return sb.ToString();
	}



	/// <summary>
	/// Runs as the confirm action of the popup from OnClicked. It repeats the free and cash reset
	/// check, then asks the server to start the raid in raidData on the selected server's host and
	/// port. On success the room panel gets the new room with the player as leader and opens
	/// without being stacked; a failed reply only hides the spinner.
	/// </summary>
	void NewRoom()
	{
		if (UserData.Instance.RaidReset <= 0 &&
			UserData.Instance.RaidCashReset <= 0)
		{
			CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Raid_NewRoom_TicketNone_PopupTitle ),
											LanguageData.UIString( LanguageKey.Raid_NewRoom_TicketNone_PopupDesc ),
											null,
											null, false );
			return;
		}

		LoadingSpinner.Instance.Show();
		NetworkManager.RaidStart( raidData.nIdx,
								  NetworkManager.Instance.ServerInfoz[NetworkManager.Instance.serverInfozIdx].GetHostAddress(),
								  NetworkManager.Instance.ServerInfoz[NetworkManager.Instance.serverInfozIdx].nPort,
								  ( Protocol p ) =>
								  {
									  LoadingSpinner.Instance.Hide();

									  MSGSM_Raid_Start packet = p as MSGSM_Raid_Start;
									  if (packet != null && packet.MSGHeader.bResult == true)
									  {
										  RaidRoomPanel.SetInfo( packet.m_Data.RaidRoom, UserData.Instance.Idx );
										  MainMenuPanelManager.Instance.ChangePanelWithoutStack( PanelNames.PANEL_RAID_ROOM );
									  }
								  } );
	}

	public void OnClicked()
	{
		if (isNewRoom)
		{
			// Finds the Amount of the first RaidTicket item, or 0, to show next to the free resets
			// in the popup.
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

			CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Raid_NewRoom_PopupTitle ),
										   string.Format( LanguageData.UIString( LanguageKey.Raid_NewRoom_RemainTicket_PopupDesc2 ), UserData.Instance.RaidReset, _cashTicket ),
										   NewRoom,
										   () => { }, false );
		}
		else
		{
			LoadingSpinner.Instance.Show();
			// An existing room is fetched again so the room panel opens with current data and the
			// leader stored by UpdateInfoPlayingRoom; unlike NewRoom, this panel change keeps the
			// panel stack.
			NetworkManager.RaidReqStatus( raidRoom.nRaidRoomIdx, ( Protocol p ) =>
			{
				LoadingSpinner.Instance.Hide();

				MSGSM_Raid_REQ_Status packet = p as MSGSM_Raid_REQ_Status;
				if (packet != null && packet.MSGHeader.bResult == true)
				{
					RaidRoomPanel.SetInfo( packet.m_Data.RaidRoom, leader.idx );
					MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_RAID_ROOM );
				}
			} );
		}
	}
}
