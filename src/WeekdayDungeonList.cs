/*
 * Builds a day-of-week dungeon menu on a BasePanel and enables only some days based on the
 * server-adjusted date. Awake finds the background texture and seven buttons by scene name, greys
 * out every button, then uses the current day to choose which buttons get click handlers and turn
 * white, and what tint the background takes. ShowPanel shows the shared title and refreshes
 * GameData.specialMissionInfoList through a network request. Each click handler stores the chosen
 * day in GlobalVariables, then switches to the special quest panel.
 */
using UnityEngine;
using System;

public class WeekdayDungeonList : BasePanel
{
    /// <summary>
    /// Indexed 0 to 6 in System.DayOfWeek order, with Sunday as 0. Because of this,
    /// (int)DayOfWeek.Monday, which is 1, addresses the Monday slot in all four parallel arrays.
    /// </summary>
    private UnityEngine.GameObject[] objDayOfWeek = new UnityEngine.GameObject[7];
    private UIButton[] btnDayOfWeek = new UIButton[7];
    private UISprite[] spriteDayOfWeek = new UISprite[7];
    private UILabel[] labelDayOfWeek = new UILabel[7];

    private UITexture textureMainBg;

    /// <summary>
    /// Applied to every day label found in Awake.
    /// </summary>
    const int fontSize = 32;

    protected override void Awake()
    {
        // GameObject.Find returns null when no active object has this name. The checks that follow
        // then leave textureMainBg null.
        GameObject objMainBG = GameObject.Find("MainBG");

        if (objMainBG)
        {
            textureMainBg = objMainBG.GetComponent<UITexture>();
        }

        if (textureMainBg)
        {
            // Halves each channel to dim the background. Every branch of the day switch below
            // replaces this tint.
            textureMainBg.color = new Color(0.5f, 0.5f, 0.5f);

            DebugEx.Log("Main BG color tuned.");
        }

        // Slot order must follow DayOfWeek numbering, or the (int)DayOfWeek lookups in the switch
        // will hit the wrong button.
        objDayOfWeek[0] = GameObject.Find("BtnSunday");
        objDayOfWeek[1] = GameObject.Find("BtnMonday");
        objDayOfWeek[2] = GameObject.Find("BtnTuesday");
        objDayOfWeek[3] = GameObject.Find("BtnWednesday");
        objDayOfWeek[4] = GameObject.Find("BtnThursday");
        objDayOfWeek[5] = GameObject.Find("BtnFriday");
        objDayOfWeek[6] = GameObject.Find("BtnSaturday");

        for (int i = 0; i < 7; i++)
        {
            // A button that isn't found is skipped, so its button, sprite and label slots stay
            // null.
            if (objDayOfWeek[i])
            {
                btnDayOfWeek[i] = objDayOfWeek[i].GetComponent<UIButton>();

                // Unity's GetComponentInChildren checks the object itself before its children, so
                // it returns the first UISprite found.
                spriteDayOfWeek[i] = objDayOfWeek[i].GetComponentInChildren<UISprite>();
                if (spriteDayOfWeek[i])
                {
                    // Every found button starts in the disabled colour. Only the day switch below
                    // turns selected ones back to white.
                    spriteDayOfWeek[i].color = GlobalVariables.DisableColor;
                }

                labelDayOfWeek[i] = objDayOfWeek[i].GetComponentInChildren<UILabel>();
                if (labelDayOfWeek[i])
                {
                    // Maps the slot index to that day's localized button text. Index 0 is Sunday,
                    // as in DayOfWeek.
                    switch (i)
                    {
                        case 0:
                            labelDayOfWeek[i].text = LanguageData.UIString(LanguageKey.World_SundayDungeon_Btn);
                            break;
                        case 1:
                            labelDayOfWeek[i].text = LanguageData.UIString(LanguageKey.World_MondayDungeon_Btn);
                            break;
                        case 2:
                            labelDayOfWeek[i].text = LanguageData.UIString(LanguageKey.World_TuesdayDungeon_Btn);
                            break;
                        case 3:
                            labelDayOfWeek[i].text = LanguageData.UIString(LanguageKey.World_WednesdayDungeon_Btn);
                            break;
                        case 4:
                            labelDayOfWeek[i].text = LanguageData.UIString(LanguageKey.World_ThursdayDungeon_Btn);
                            break;
                        case 5:
                            labelDayOfWeek[i].text = LanguageData.UIString(LanguageKey.World_FridayDungeon_Btn);
                            break;
                        case 6:
                            labelDayOfWeek[i].text = LanguageData.UIString(LanguageKey.World_SaturdayDungeon_Btn);
                            break;
                    }

                    labelDayOfWeek[i].fontSize = fontSize;
                    labelDayOfWeek[i].color = GlobalVariables.DisableColor;
                }
            }
        }

        // The local clock is shifted by the server offset, so the day depends on that offset as
        // well as on local time. For example, local Monday 03:00 with an offset of minus nine
        // hours gives Sunday 18:00, which takes the Sunday branch.
        DateTime serverTime = DateTime.Now + NetworkManager.ServerTimeOffset;

        // On Sunday and Saturday, Monday through Friday are all enabled. On a weekday, only that
        // day's button is enabled. Every branch also sets the background tint.
        switch (serverTime.DayOfWeek)
        {
            // Five buttons get handlers here. Sunday's and Saturday's own buttons get none and
            // keep the disabled colour.
            case DayOfWeek.Sunday:
                {
                    // Unlike the loop above, the switch does no null checks. Each enabled button,
                    // with its label and sprite, and MainBG must exist when Awake runs, or a
                    // NullReferenceException is thrown.
                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Monday].onClick, OnClickMonday);
                    // Each channel is 255/255f, which is 1.0, so the colour is plain white.
                    // Unity's three-argument Color sets alpha to 1.
                    labelDayOfWeek[(int)DayOfWeek.Monday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Monday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Tuesday].onClick, OnClickTuesday);
                    labelDayOfWeek[(int)DayOfWeek.Tuesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Tuesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Wednesday].onClick, OnClickWednesday);
                    labelDayOfWeek[(int)DayOfWeek.Wednesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Wednesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Thursday].onClick, OnClickThursday);
                    labelDayOfWeek[(int)DayOfWeek.Thursday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Thursday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Friday].onClick, OnClickFriday);
                    labelDayOfWeek[(int)DayOfWeek.Friday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Friday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    //Saturday
                    textureMainBg.color = new Color(202 / 255f, 170 / 255f, 83 / 255f);

                    break;
                }
            // Only Monday's button becomes clickable. The other six keep no handler and the
            // disabled colour.
            case DayOfWeek.Monday:
                {
                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Monday].onClick, OnClickMonday);
                    labelDayOfWeek[(int)DayOfWeek.Monday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Monday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    // Channels are 0 to 255 values divided by 255. For example, 154/255f is about
                    // 0.604.
                    textureMainBg.color = new Color(154 / 255f, 99 / 255f, 167 / 255f);
                    break;
                }
            case DayOfWeek.Tuesday:
                {
                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Tuesday].onClick, OnClickTuesday);
                    labelDayOfWeek[(int)DayOfWeek.Tuesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Tuesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    textureMainBg.color = new Color(210 / 255f, 83 / 255f, 80 / 255f);
                    break;
                }
            case DayOfWeek.Wednesday:
                {
                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Wednesday].onClick, OnClickWednesday);
                    labelDayOfWeek[(int)DayOfWeek.Wednesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Wednesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    textureMainBg.color = new Color(79 / 255f, 156 / 255f, 221 / 255f);
                    break;
                }
            case DayOfWeek.Thursday:
                {
                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Thursday].onClick, OnClickThursday);
                    labelDayOfWeek[(int)DayOfWeek.Thursday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Thursday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    textureMainBg.color = new Color(55 / 255f, 152 / 255f, 15 / 255f);
                    break;
                }
            // Friday reuses the tint of the Sunday and Saturday branches, 202/255f, 170/255f,
            // 83/255f, which is about 0.792, 0.667, 0.325.
            case DayOfWeek.Friday:
                {
                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Friday].onClick, OnClickFriday);
                    labelDayOfWeek[(int)DayOfWeek.Friday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Friday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    //Saturday
                    textureMainBg.color = new Color(202 / 255f, 170 / 255f, 83 / 255f);
                    break;
                }
            // Enables the same five buttons with the same handlers as the Sunday branch.
            case DayOfWeek.Saturday:
                {
                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Monday].onClick, OnClickMonday);
                    labelDayOfWeek[(int)DayOfWeek.Monday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Monday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Tuesday].onClick, OnClickTuesday);
                    labelDayOfWeek[(int)DayOfWeek.Tuesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Tuesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Wednesday].onClick, OnClickWednesday);
                    labelDayOfWeek[(int)DayOfWeek.Wednesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Wednesday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Thursday].onClick, OnClickThursday);
                    labelDayOfWeek[(int)DayOfWeek.Thursday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Thursday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    EventDelegate.Add(btnDayOfWeek[(int)DayOfWeek.Friday].onClick, OnClickFriday);
                    labelDayOfWeek[(int)DayOfWeek.Friday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    spriteDayOfWeek[(int)DayOfWeek.Friday].color = new Color(255 / 255f, 255 / 255f, 255 / 255f);

                    textureMainBg.color = new Color(202 / 255f, 170 / 255f, 83 / 255f);
                    break;
                }
        }
    }

    /// <summary>
    /// Left empty and without a base.Start() call, so BasePanel's Start logic does not run for this
    /// panel.
    /// </summary>
    protected override void Start()
    {
        
    }

    /// <summary>
    /// Sets up the shared title and tab, then fetches special mission data. The spinner covers the
    /// wait for the reply.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.World_WeekdayDungeon_TItle), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Etc);

        LoadingSpinner.Instance.Show();

        NetworkManager.SpecialMissionInfo(delegate(Protocol p)
        {
            // The spinner is hidden before the result check, so it goes away on failure as well as
            // on success.
            LoadingSpinner.Instance.Hide();

            MSGSM_SpecialMissionInfo response = p as MSGSM_SpecialMissionInfo;
            // A missing, wrongly typed or failed response returns early.
            // GameData.specialMissionInfoList then keeps whatever it held before.
            if (response == null || response.MSGHeader.bResult == false)
            {
                return;
            }
            else
            {
                // The list is cleared before refilling, so repeated ShowPanel calls don't pile up
                // duplicate entries.
                GameData.specialMissionInfoList.Clear();
                // Copies every value of the response's SpecialMissionInfo collection in that
                // collection's iteration order.
                foreach (_SpecialMissionInfo item in response.m_Data.SpecialMissionInfo.Values)
                {
                    GameData.specialMissionInfoList.Add(item);
                }
            }
        });
    }

    /// <summary>
    /// Hides the shared title that ShowPanel turned on, after the base class hides the panel.
    /// </summary>
    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    /// <summary>
    /// Empty override that doesn't call base.Update(), so any per-frame base logic is skipped.
    /// </summary>
    protected override void Update()
    {
        
    }

    /// <summary>
    /// Same flow as the other six handlers. It writes mission type, stage name and day number into
    /// GlobalVariables, builds the day's mission info, then changes panel last, so the globals are
    /// already set when ChangePanel runs.
    /// </summary>
    public void OnClickSunday()
    {
        DebugEx.Log("OnClickSunday");

        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        // Sunday, Monday and Saturday all use Special_Stage_1 for the stage name.
        GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_1);
        // DayOfWeek.Sunday casts to 0, so StageId becomes 0.
        GlobalVariables.Instance.StageId = (int)DayOfWeek.Sunday;

        GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Sunday);

        // Set before ChangePanel so the panel change is made with going back to the previous panel
        // enabled.
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
    }

    public void OnClickMonday()
    {
        DebugEx.Log("OnClickMonday");

        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_1);
        // StageId becomes 1, the same index this day's button uses in the arrays.
        GlobalVariables.Instance.StageId = (int)DayOfWeek.Monday;

        GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Monday);

        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
    }

    public void OnClickTuesday()
    {
        DebugEx.Log("OnClickTuesday");

        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        // Tuesday through Friday step through Special_Stage_2 to Special_Stage_5, one key per day.
        GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_2);
        GlobalVariables.Instance.StageId = (int)DayOfWeek.Tuesday;

        GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Tuesday);

        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
    }

    public void OnClickWednesday()
    {
        DebugEx.Log("OnClickWednesday");

        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        // StageId becomes 3 for Wednesday.
        GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_3);
        GlobalVariables.Instance.StageId = (int)DayOfWeek.Wednesday;

        GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Wednesday);

        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
    }

    public void OnClickThursday()
    {
        DebugEx.Log("OnClickThursday");

        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        // StageId becomes 4 for Thursday.
        GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_4);
        GlobalVariables.Instance.StageId = (int)DayOfWeek.Thursday;

        GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Thursday);

        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
    }

    public void OnClickFriday()
    {
        DebugEx.Log("OnClickFriday");

        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        // StageId becomes 5 for Friday.
        GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_5);
        GlobalVariables.Instance.StageId = (int)DayOfWeek.Friday;

        GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Friday);

        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
    }

    public void OnClickSaturday()
    {
        DebugEx.Log("OnClickSaturday");

        GlobalVariables.Instance.MissionType = MissionType.SpecialMission;
        // Saturday shares Special_Stage_1 with Sunday and Monday, while its StageId is 6.
        GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_1);
        GlobalVariables.Instance.StageId = (int)DayOfWeek.Saturday;

        GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Saturday);

        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
    }
}
