/*
 * Shows one raid room: the boss, its HP, the difficulty stars, the entry cost, the time left and
 * the participants ranked by damage, and starts the raid on request. The static SetInfo(room,
 * leaderIdx) stores the room before the panel opens. ShowPanel then calls InitInfo, which looks up
 * the raid and its mission data, fills the widgets through the instance SetInfo and rebuilds the
 * sorted player list that ResetDragPanel feeds to the scroll list. InitInfo also caches the clear,
 * time-over and stamina values that OnStartBtnClicked checks before it writes the room's
 * connection data to globals and moves to formation select.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class RaidRoomPanel : BasePanel {

	private static RaidRoomPanel instance;

	public CustomDraggablePanel dragPanel;
	public UISprite ElementalBallSprite;
	public UILabel RaidTitleLabel;
	public UISlider HPBarSlider;
	public UILabel HPLabel;
	public UITexture BossGirlTexture;
	public UITexture BossPlaneTexture;
	public UILabel ParticipateNumLabel;
	public UILabel StanimaLabel;
	public UILabel RemainTimeLabel;
	public GameObject[] Stars;
	public GameObject ClearMark;
	public UILabel StartBtnLabel;

	/// <summary>
	/// Set by InitInfo on each ShowPanel and read by OnStartBtnClicked to block entry into a raid
	/// that has ended.
	/// </summary>
	private bool isClear;
	private bool isTimeOver;
	private int NeedStp;
	
	/// <summary>
	/// Participants of the current room, rebuilt by InitInfo in descending damage order; the drag
	/// panel reads the entries by row index.
	/// </summary>
	List<_RaidFriend> playerList = new List<_RaidFriend>();
    protected override void Awake()
    {
        instance = this;
    }
    
    public static RaidRoomPanel Instance
    {
        get
        {
            return instance;
        }
    }

	protected override void Start() {
		StartBtnLabel.text = LanguageData.UIString(LanguageKey.RaidRoom_Start_Btn);
	}
	
	/// <summary>
	/// Smallest fill shown while the boss still has HP, so a nearly dead boss keeps a visible
	/// sliver of bar.
	/// </summary>
	private static float sliderMin = 0.093f;
	
	/// <summary>
	/// Static so the room can be set before the panel instance exists; InitInfo dereferences it, so
	/// SetInfo must run before ShowPanel.
	/// </summary>
	private static _RaidRoom raidRoom;
	private static int leaderIdx = -1;
	public static void SetInfo(_RaidRoom room, int leaderIdx = -1) {
		RaidRoomPanel.raidRoom = room;
		RaidRoomPanel.leaderIdx = leaderIdx;
	}
	
	private void InitInfo() {

		RaidInfozData data = GameData.raids.GetRaid(raidRoom.nRaidInfoIdx);
		if(data == null) {
			DebugEx.LogError("null raidInfozData");
			return;
		}
		int hpMax = data.nBossHP;
		string name = LanguageData.raidName(data.nName_Idx);
		// nMissionNum is 1-based, hence the -1 index into the stage's mission list.
		List<MissionData> missions = ResourceManager.Instance.LoadRaidDirect(data.nStageNum);
		MissionData mission = null;
		if(missions != null) {
			mission = missions[data.nMissionNum-1];
		}
		if(mission == null) {
			DebugEx.LogError("null mission");
		}
		// Without mission data the panel still fills in, with no element and boss index -1 passed
		// to the texture lookups.
		Elemental elemental = mission != null ? mission.Elemental : Elemental.None;
		int bossIdx = mission != null ? mission.BossIdx : -1;

		int difficulty = data.nDifficulty;
		int needStp = data.nNeedSTP;
		NeedStp = needStp;

		int hpNow = raidRoom.nCurrentBossHP;
		// Clamped so an overkilled boss shows 0 and counts as cleared.
		if(hpNow < 0) { hpNow = 0; }

		DateTime startTime = raidRoom.nStartTime.LocalTimeFromEpoch1000();
		DateTime endTime = startTime + TimeSpan.FromSeconds(data.nTime);
		// Remaining time is measured against local time shifted by the server offset, so it
		// follows the server clock; nTime is added as seconds after the start.
		TimeSpan remainTime = endTime - (DateTime.Now + NetworkManager.ServerTimeOffset);
		isClear = hpNow <= 0;
		isTimeOver = remainTime <= TimeSpan.FromSeconds(0);

		int participateNow = raidRoom.nPCCount;

		SetInfo(isClear, name, elemental, bossIdx, hpNow, hpMax, difficulty, participateNow, remainTime, needStp);
		
		playerList.Clear();
		foreach(_RaidFriend player in raidRoom.PCInfoz.Values) {
			playerList.Add(player);
		}
		// b - a sorts by damage descending, so index 0 is the top damage dealer and gets rank 1 in
		// ResetDragPanel.
		playerList.Sort((_RaidFriend a, _RaidFriend b) => { return b.nDamage - a.nDamage; });
		
	}
	
	void SetInfo(bool isClear, string name, Elemental elemental, int bossIdx, int hpNow, int hpMax, int difficulty, int participateNow, TimeSpan remainTime, int stamina) {
		ElementalBallSprite.spriteName = ElementalHelper.ElementalBallSpriteName(elemental);
		RaidTitleLabel.text = name;

		// The unit is chosen from hpMax alone and both values round up; e.g. hpMax 250000 with
		// hpNow 12345 gives "13K / 250K", and any hpMax from 100 million up uses M.
		if(hpMax < 100 * 1000) {
			HPLabel.text = string.Format("{0} / {1}", hpNow, hpMax);
		} else if(hpMax < 100 * 1000 * 1000) {
			HPLabel.text = string.Format("{0}K / {1}K", Mathf.CeilToInt(hpNow / 1000f), Mathf.CeilToInt(hpMax / 1000f));
		} else {
			HPLabel.text = string.Format("{0}M / {1}M", Mathf.CeilToInt(hpNow / (1000f * 1000f)), Mathf.CeilToInt(hpMax / (1000f * 1000f)));
		}
		// With hpNow above zero the ratio is clamped to the minimum fill; e.g. 1000 of 250000 is
		// 0.004, raised to 0.093. At zero the fill widget is hidden entirely.
		if(hpNow > 0) {
			HPBarSlider.value = Mathf.Clamp((float)hpNow / (float)hpMax, sliderMin,  1f);
			HPBarSlider.foregroundWidget.gameObject.SetActive(true);
		} else {
			HPBarSlider.value = 0;
			HPBarSlider.foregroundWidget.gameObject.SetActive(false);
		}
		
		// Only the first difficulty stars are on; e.g. difficulty 3 turns on Stars[0] to Stars[2]
		// and turns off the rest.
		for(int i = 0; i < Stars.Length; i++) {
			if(i < difficulty) {
				Stars[i].SetActive(true);
			} else {
				Stars[i].SetActive(false);
			}
		}
		
		Texture texPlane = ResourceManager.Instance.BossPlaneTexture(bossIdx);
		Texture texGirl = ResourceManager.Instance.BossGirlTexture(bossIdx);

		BossGirlTexture.mainTexture = texGirl;
		BossPlaneTexture.mainTexture = texPlane;

		ParticipateNumLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidRoom_ParticipateNum_Format), participateNow);
		StanimaLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidRoom_Stamina_Format), stamina);

		// Red end text when cleared or past the end time; otherwise the time shows yellow under
		// ten minutes and white above.
		if(hpNow <= 0 || remainTime < TimeSpan.FromSeconds(0)) {
			RemainTimeLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidRoom_RemainTime_Format), LanguageData.UIString(LanguageKey.Raid_Time_End));
			RemainTimeLabel.color = Color.red;
		} else {
			RemainTimeLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidRoom_RemainTime_Format), TimeStr(remainTime));
			if(remainTime < TimeSpan.FromMinutes(10)) {
				RemainTimeLabel.color = Color.yellow;
			} else {
				RemainTimeLabel.color = Color.white;
			}
		}
		
		ClearMark.SetActive(isClear);
	}
	
	public override void ShowPanel() {
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.RaidRoom_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		// InitInfo must run before ResetDragPanel because it refills playerList, whose count sizes
		// the list.
		InitInfo();
		ResetDragPanel();
	}

	public override void HidePanel() {
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}
	
	public override IEnumerator ShowPanelPostProcess() {
		yield return null;
	}
	
	void ResetDragPanel() {
		// Rows are built by index from playerList; the leader flag compares each friend's nIdx
		// with the stored leaderIdx, which is -1 when none was given.
		dragPanel.Init(playerList.Count, (UIListItem item, int index) => {
			RaidFriendItem raidFriendItem = item.Target.GetComponent<RaidFriendItem>();
			_RaidFriend friend = playerList[index];
			raidFriendItem.Init(friend, friend.nIdx == leaderIdx, index+1);
		});
		
		dragPanel.ResetPosition();
	}
	
	/// <summary>
	/// Strictly more than one hour shows whole hours plus any nonzero minutes, e.g. 2h15m gives
	/// hours 2 then minutes 15; exactly 60 minutes falls to the minutes branch and shows 60.
	/// </summary>
	string TimeStr(TimeSpan time) {
		StringBuilder builder = new StringBuilder();
		if(time.TotalHours > 1) {
			builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Hour), (int)time.TotalHours));
			builder.Append(" ");
			if(time.Minutes != 0) {
				builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Minute), time.Minutes));
			}
		} else {
			builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Minute), (int)time.TotalMinutes));
		}
		return builder.ToString();
	}
	
	public void OnStartBtnClicked() {
		// The end check comes before the stamina check, so a player short on stamina still sees
		// the end popup for a finished raid.
		if(isClear || isTimeOver) {
			CommonPopup.Instance.SetPopup(
				LanguageData.UIString(LanguageKey.Raid_RaidEndPopup_Title),
				LanguageData.UIString(LanguageKey.Raid_RaidEndPopup_Desc),
				null
			);
			return;
		}
		if(NeedStp > UserData.Instance.StaminaNow) {
			CommonPopup.Instance.ShowInsufficientStaminaPopup();
			return;
		}
		
		// These globals carry the raid and its server address to the screens after formation
		// select.
		GlobalVariables.Instance.MissionType = MissionType.Raid;
		GlobalVariables.Instance.RaidInfoIdx = raidRoom.nRaidInfoIdx;
		GlobalVariables.Instance.RaidRoomIdx = raidRoom.nRaidRoomIdx;
		GlobalVariables.IP = raidRoom.szIP;
		GlobalVariables.Port = raidRoom.nPort;

		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
	}
	
	

}
