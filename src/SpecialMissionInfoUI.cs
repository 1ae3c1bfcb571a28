/*
 * Shows one timed special mission: its name, its difficulty, and a countdown to its start or end.
 * It opens the shop panel when the enter button is tapped. UpdateInfo stores the data that
 * OnEnterBtn reads. SetEmpty clears that data and turns off the button's collider.
 */
using UnityEngine;
using System;

public class SpecialMissionInfoUI : MonoBehaviour {
    public UILabel NameLabel;
    public UILabel RemainTimeLabel;
    public UILabel DifficultyLabel;
    public GameObject EnterBtn;
    public UILabel EnterBtnLabel;

    /// <summary>
    /// Set by UpdateInfo and cleared by SetEmpty; OnEnterBtn reads its MissionInfoIdx.
    /// </summary>
    SpecialMissionData data;

    void Start() {
        EnterBtnLabel.text = LanguageData.UIString(LanguageKey.Raid_Enter_Btn);
    }

    public void SetEmpty() {
        data = null;
        NameLabel.text = string.Empty;
        DifficultyLabel.text = string.Empty;
        RemainTimeLabel.text = string.Empty;

        disableBtn();
    }

    public void UpdateInfo(SpecialMissionData data) {
        this.data = data;

        // The info record supplies the stage and mission numbers for the name key.
        MissionInfozData missionInfozData = GameData.missions.GetMission(data.MissionInfoIdx);

        NameLabel.text = LanguageData.UIString(String.Format(LanguageKey.SpecialMission_x_y, missionInfozData.nStageNum, missionInfozData.nMissionNum));

        // Difficulties 1 to 4 each have their own text. Any other value fills the format with an
        // empty string.
        switch (data.Difficulty)
        {
            case 1:
                DifficultyLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_Format), LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_1));
                break;
            case 2:
                DifficultyLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_Format), LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_2));
                break;
            case 3:
                DifficultyLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_Format), LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_3));
                break;
            case 4:
                DifficultyLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_Format), LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_4));
                break;
            default:
                DifficultyLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialMission_Difficulty_Format), string.Empty);
                break;
        }

        // Before StartTime, the label counts down to the start and the button is off. From
        // StartTime on, it counts down to EndTime and the button is on; no case handles an EndTime
        // that has already passed.
        if (DateTime.Now < data.StartTime) {
            TimeSpan ts = data.StartTime - DateTime.Now;

            // Hours are the whole total hours, and the minutes part is rounded up by adding one.
            // For example, 2 h 30 min 20 s left shows 2 and 31, and exactly 2 h shows 2 and 1.
            int hours = (int)ts.TotalHours;
            int mins = ts.Minutes + 1;

            RemainTimeLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialMission_StartRemainTime_Format), hours, mins);
            disableBtn();
        }
        else {
            TimeSpan ts = data.EndTime - DateTime.Now;

            int hours = (int)ts.TotalHours;
            int mins = ts.Minutes + 1;

            RemainTimeLabel.text = string.Format(LanguageData.UIString(LanguageKey.SpecialMission_EndRemainTime_Format), hours, mins);
            enableBtn();
        }
    }

    void enableBtn() {
        EnterBtn.collider.enabled = true;
        EnterBtn.GetComponent<UISprite>().color = Color.white;
        EnterBtnLabel.GetComponent<UILabel>().color = Color.white;
    }

    /// <summary>
    /// Turning off the collider stops clicks, and the grey tint marks the off state.
    /// </summary>
    void disableBtn() {
        EnterBtn.collider.enabled = false;
        EnterBtn.GetComponent<UISprite>().color = Color.gray;
        EnterBtnLabel.GetComponent<UILabel>().color = Color.gray;
    }

    /// <summary>
    /// The global mission type and index are set before the checks, so they stay changed even when
    /// a popup stops entry. The stamina check and the card-cap check follow the same rules as the
    /// quest detail row.
    /// </summary>
    public void OnEnterBtn() {
        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        GlobalVariables.Instance.SpecialMissionIdx = data.MissionInfoIdx;

        MissionInfozData mission = GameData.missions.GetMission(data.MissionInfoIdx);
        if (mission == null) {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null, false);
            return;
        }

        if (mission.nNeedSTP > UserData.Instance.StaminaNow) {
            CommonPopup.Instance.ShowInsufficientStaminaPopup();
            return;
        }

        if (UserData.Instance.Cards.Count > UserData.Instance.CardMax) {
            MainMenuPanelManager.Instance.HangarFullPopup.Show();
            return;
        }

        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_INGAME_SHOP);
    }
}

public class SpecialMissionData {
    public int Idx;
    public int MissionInfoIdx;
    public int Difficulty;
    public DateTime StartTime;
    public DateTime EndTime;

    public SpecialMissionData(int idx, int missionIdx, int difficulty, DateTime startTime, DateTime endTime) {
        Idx = idx;
        MissionInfoIdx = missionIdx;
        Difficulty = difficulty;
        StartTime = startTime;
        EndTime = endTime;
    }
}
