/*
 * Lists the raids a player can open a new room for. ShowPanel first empties the scroll list and
 * sets the title. ShowPanelPostProcess then asks the server for the raid infos and keeps those
 * whose start and end window contains the server-adjusted current time. It fills the list with one
 * RaidRoomItem per distinct raid index, in ascending order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RaidNewRoomPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;
	public UILabel ListTitleLabel;

	List<int> RaidInfoIdxList = new List<int>();

	protected override void Start()
	{
		ListTitleLabel.text = LanguageData.UIString( LanguageKey.RaidNewRoom_ListTitle_Label );
	}

	public override IEnumerator ShowPanelPostProcess()
	{
		LoadingSpinner.Instance.Show();
		// Cleared before the request, so a reopened panel does not keep indices from the last
		// reply.
		RaidInfoIdxList.Clear();

		NetworkManager.RaidInfoList(( Protocol p ) =>
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_Raid_Info_List packet = p as MSGSM_Raid_Info_List;
			// On a missing or failed reply, the list stays as ResetDragPanel left it, with zero
			// rows; the spinner is already hidden.
			if (packet == null || packet.MSGHeader.bResult == false)
			{
				return;
			}

			foreach (_RaidInfo raidInfo in packet.m_Data.RaidInfo.Values)
			{
				if (IsAvailableTime(raidInfo) == false)
				{
					continue;
				}

				// The same raid index may come in several infos; it is listed once.
				if (RaidInfoIdxList.Contains(raidInfo.nRaidInfoIdx) == false)
				{
					RaidInfoIdxList.Add(raidInfo.nRaidInfoIdx);
				}
			}

			// Ascending by index, e.g. 7, 3, 5 becomes 3, 5, 7.
			RaidInfoIdxList.Sort(( a, b ) => { return a - b; });

			dragPanel.Init( RaidInfoIdxList.Count, ( item, index ) =>
			{
				RaidRoomItem raidRoomItem = item.Target.GetComponent<RaidRoomItem>();
				raidRoomItem.UpdateInfoNewRoom(GameData.raids.GetRaid( RaidInfoIdxList[index] ) );
			} );
			dragPanel.ResetPosition();
		} );

		// Yields once and returns without waiting for the reply; the list is filled whenever the
		// callback runs.
		yield return null;
	}

	/// <summary>
	/// Both bounds are exclusive, so a time equal to the start or end second counts as unavailable.
	/// The current time is local time shifted by ServerTimeOffset so it can be compared with the
	/// server's dates. A field that DateTime rejects, such as month 0 or day 31 in April, throws
	/// ArgumentOutOfRangeException, and the raid is treated as unavailable.
	/// </summary>
	bool IsAvailableTime(_RaidInfo raidInfo)
	{
		try
		{
			System.DateTime startDate = new System.DateTime( raidInfo.nStart_Year, raidInfo.nStart_Month, raidInfo.nStart_Day, raidInfo.nStart_Hour, raidInfo.nStart_Minute, raidInfo.nStart_Second );
			System.DateTime endDate = new System.DateTime( raidInfo.nEnd_Year, raidInfo.nEnd_Month, raidInfo.nEnd_Day, raidInfo.nEnd_Hour, raidInfo.nEnd_Minute, raidInfo.nEnd_Second );

			System.DateTime now = System.DateTime.Now + NetworkManager.ServerTimeOffset;
			if (startDate < now && now < endDate)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		catch (System.ArgumentOutOfRangeException ex)
		{
			DebugEx.LogError( "Raid Time Error : " + ex.ToString() );
			return false;
		}
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle( LanguageData.UIString( LanguageKey.RaidNewRoom_Title_Label ), string.Empty, true );
		MainMenuPanelManager.Instance.CommonTitle.Show( true );

		ResetDragPanel();
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show( false );
	}

	void ResetDragPanel()
	{
		dragPanel.Init( 0, ( item, index ) => {});
		dragPanel.ResetPosition();
	}
}
