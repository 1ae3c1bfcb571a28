/*
 * Drives a panel of five hard-dungeon stage buttons whose availability follows daily time windows
 * sent by the server. Awake binds each slot's scene objects by name, sizes them and puts every
 * slot in the disabled look, with slot i mapped to stage i+1. ShowPanel requests the mission
 * schedule, replaces GameData.specialMissionInfoList with it and unlocks slots whose window
 * contains the current time. Update then recomputes every slot each frame from that shared list,
 * showing a countdown to the window's end or next start and toggling the button and its click
 * delegate. A click stores the chosen stage in GlobalVariables and GameData and switches to the
 * special quest panel.
 */
using System;
using UnityEngine;

public class HardDungeonList : BasePanel
{
    /// <summary>
    /// Object handles for dynamic Stage list
    /// </summary>
    private const int maxButtons = 5;
    private UITexture textureMainBg;
    /// <summary>
    /// Parallel per-slot arrays: index n in each refers to the same button, and all are sized by
    /// maxButtons so every loop over slots uses the same bound.
    /// </summary>
    private GameObject[] objButtons = new GameObject[maxButtons];
    private UIButton[] btnButtons = new UIButton[maxButtons];
    private ButtonCallback[] buttonCallbacks = new ButtonCallback[maxButtons];
    private UISprite[] spriteButtons = new UISprite[maxButtons];
    private UILabel[] labelButtons = new UILabel[maxButtons];
    /// <summary>
    /// Second UILabel under each button; Update clears and rewrites it every frame, and an empty
    /// text marks a slot that no earlier pass has claimed yet.
    /// </summary>
    private UILabel[] labelTimes = new UILabel[maxButtons];
    /// <summary>
    /// Stage number for each slot, set to slot index plus one in Awake and matched against
    /// nStageNum from the server data.
    /// </summary>
    private Int32[] stageId = new Int32[maxButtons];

    /// <summary>
    /// Font size
    /// </summary>
    public int fontSize = 32;

    /// <summary>
    /// Button size for stage panel
    /// </summary>
    public int buttonSize = 192;

    /// <summary>
    /// Binds the five slots by GameObject name and puts each one into the disabled look; a slot
    /// whose object is missing keeps null handles but still gets a stage number.
    /// </summary>
    protected override void Awake()
    {
        // Hack hack, MainBG tuning
        GameObject objMainBg = GameObject.Find("MainBG");
        if (objMainBg)
        {
            textureMainBg = objMainBg.GetComponent<UITexture>();
        }
        // The tint applies only when an object named MainBG exists and carries a UITexture;
        // otherwise both checks fall through without effect.
        if (textureMainBg)
        {
            textureMainBg.color = new Color(0.5f, 0.8f, 1f);
            DebugEx.Log("Main BG color tuned.");
        }

        // Initialise dynamic UI
        for (int i = 0; i < maxButtons; ++i)
        {
            // Names are zero-padded to three digits from the slot index, so slot 0 looks up
            // Btn_000 and slot 4 looks up Btn_004.
            objButtons[i] = GameObject.Find(string.Format("Btn_{0:000}", i));
            if (objButtons[i])
            {
                // Resize box collider
                BoxCollider collider = objButtons[i].GetComponent<BoxCollider>();
                if (collider)
                {
                    // The collider matches the sprite size set below (a buttonSize square with
                    // zero depth), keeping the clickable area equal to the drawn icon.
                    collider.size = new Vector3(buttonSize, buttonSize, 0);
                }

                btnButtons[i] = objButtons[i].GetComponent<UIButton>();
                spriteButtons[i] = objButtons[i].GetComponentInChildren<UISprite>();
                // Child label order decides the roles: the first label becomes the stage name and
                // the second the timer, so each button needs at least two UILabel children in that
                // order.
                UILabel[] labels = objButtons[i].GetComponentsInChildren<UILabel>();
                labelButtons[i] = labels[0];
                labelTimes[i] = labels[1];
                // Each callback carries its slot index and forwards it to OnClickButton; this same
                // instance is later added to and removed from the button's onClick list.
                buttonCallbacks[i] = new ButtonCallback();
                buttonCallbacks[i].Init(i, OnClickButton);
                if (spriteButtons[i])
                {
                    // The icon and mission key use the stage number (i+1) rather than the slot
                    // index: slot 0 gets ms_icon_harddungeon_01 and Hard_Stage_001.
                    spriteButtons[i].spriteName = string.Format("ms_icon_harddungeon_{0:00}", i + 1);
                    spriteButtons[i].width = buttonSize;
                    spriteButtons[i].height = buttonSize;
                    // Every slot starts in DisableColor; only ShowPanel or Update switch it to
                    // SelectColor once the schedule says the stage is open.
                    spriteButtons[i].color = GlobalVariables.DisableColor;
                }
                if (labelButtons[i])
                {
                    labelButtons[i].text = LanguageData.MissionNameString(string.Format("Hard_Stage_{0:000}", i + 1));
                    labelButtons[i].fontSize = fontSize;
                    labelButtons[i].color = GlobalVariables.DisableColor;

                    // Debug Message
                    if (labelButtons[i].text == string.Empty)
                    {
                        // When the language table returns an empty name, a readable placeholder
                        // such as Dungeon 1 is shown instead.
                        labelButtons[i].text = "Dungeon " + (i + 1).ToString();
                    }
                }
                // text color formatting
                if (labelTimes[i])
                {
                    // Timer text is drawn four points smaller than the stage name.
                    labelTimes[i].fontSize = fontSize - 4;
                    labelTimes[i].color = GlobalVariables.SelectColor;
                }
            }
            // Assigned even when the button object was not found, so stage numbers stay aligned
            // with slot positions.
            stageId[i] = i + 1;
        }
    }

    protected override void Start()
    {
    }


    /// <summary>
    /// Sets the shared title and tab, then shows a spinner and fetches the schedule asynchronously;
    /// the button states set in the callback are only a first pass, and Update keeps them current
    /// afterwards.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();

        // 상단 컴모 타이틀 텍스트 설정 
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.World_HardDungeon_Title), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Etc);

        LoadingSpinner.Instance.Show();


        NetworkManager.SpecialMissionInfo((Protocol p) => {
            // The spinner is hidden before the result is checked, so it closes on both success and
            // failure.
            LoadingSpinner.Instance.Hide();

            // Recv
            MSGSM_SpecialMissionInfo recvPacket = p as MSGSM_SpecialMissionInfo;

            // Fail
            if (recvPacket == null || recvPacket.MSGHeader.bResult == false)
            {

                // On failure the previously stored list is left untouched, so Update keeps working
                // from the last schedule it had.
                return;
            }


            // 온라인 데이터 저장 
            GameData.specialMissionInfoList.Clear();

            foreach (_SpecialMissionInfo saveData in recvPacket.m_Data.SpecialMissionInfo.Values)
            {
                GameData.specialMissionInfoList.Add(saveData);
                // The sort runs again after every insert; the final order is ascending nIdx, so
                // entries received as 3, 1, 2 end as 1, 2, 3.
                GameData.specialMissionInfoList.Sort(delegate (_SpecialMissionInfo a, _SpecialMissionInfo b) { return a.nIdx - b.nIdx; });
            }



            // 현재시간을 받아오자 
            DateTime nowTime = LAUtils.CurrentDateTime;

            // 반복문 시작 
            for (int i = 0; i < GameData.specialMissionInfoList.Count; i++)
            {
                // 스페셜 미션인지 체크
                if (GameData.specialMissionInfoList[i].nMissionType == (Int32)NetDefine.MissionType.hard)
                {
                    // 버튼 갯수만큼 돌린다. 
                    for (int n = 0; n < maxButtons; n++)
                    {
                        // 스테이지 넘버가 같은지 체크
                        if (stageId[n] == GameData.specialMissionInfoList[i].nStageNum)
                        {
                            // 서버로부터 받아온 스타트 시간(아우어 분 초 단위) 
                            DateTime beginTime = new
                            DateTime(nowTime.Year, nowTime.Month, nowTime.Day,
                                        GameData.specialMissionInfoList[i].nStart_Hour, GameData.specialMissionInfoList[i].nStart_Minute, GameData.specialMissionInfoList[i].nStart_Second);

                            // 서버로부터 받아오는 엔드 시간(아우어 분 초 단위)
                            DateTime endTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day,
                                      GameData.specialMissionInfoList[i].nEnd_Hour, GameData.specialMissionInfoList[i].nEnd_Minute, GameData.specialMissionInfoList[i].nEnd_Second);

                            // 스페셜 미션 전부 체크 
                            // 스타트 시간과 엔드 시간 사이일때 버튼 활성화
                            if (nowTime >= beginTime && nowTime <= endTime)
                            {

                                // 버튼 활성화 
                                if (btnButtons[n] != null)
                                {
                                    // Begin and end are built on today's date from the server's
                                    // hour, minute and second, so a window whose end falls earlier
                                    // in the day than its begin never passes this check; slots
                                    // outside their window keep the look Awake gave them until
                                    // Update runs.
                                    btnButtons[n].enabled = true;
                                    // Adds this slot's callback so a click reaches OnClickButton
                                    // with the slot index; Update removes the same delegate when
                                    // the slot closes.
                                    EventDelegate.Add(btnButtons[n].onClick, buttonCallbacks[n].OnClick);
                                }

                                if (spriteButtons[n] != null)
                                {
                                    spriteButtons[n].color = GlobalVariables.SelectColor;
                                }

                                if (labelButtons[n] != null)
                                {
                                    labelButtons[n].color = GlobalVariables.SelectColor;
                                }
                            }


                            // Debug
                            DebugEx.Log("--------------------------------------");
                            DebugEx.Log("beginTime = " + beginTime.ToString());
                            DebugEx.Log("nowTime = " + nowTime.ToString());
                            DebugEx.Log("endTime = " + endTime.ToString());
                            DebugEx.Log("--------------------------------------");
                        }
                    }
                }
            }  // for 문 끝 

        });


    }

    /// <summary>
    /// Mirrors ShowPanel by hiding the shared title again; button states are left as they are.
    /// </summary>
    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }
	
    /// <summary>
    /// Recomputes every slot each frame in three ordered passes over the shared list: open windows
    /// first, then windows starting later today, then the next day's start. An empty timer text is
    /// what lets a later pass claim a slot, so the passes must keep this order.
    /// </summary>
    protected override void Update()
    {
        for (int n = 0; n < maxButtons; ++n)
        {
            // Clearing every timer first resets the claim marker; a slot whose stage has no hard
            // mission entry in the list stays empty and keeps its current button state and
            // colours.
            labelTimes[n].text = string.Empty;
        }


        // 전체적으로 하루 체크 
        DateTime nowTime = LAUtils.CurrentDateTime;


        // 반복문 시작 
        for (int i = 0; i < GameData.specialMissionInfoList.Count; i++)
        {
            // 하드 타입일때 
            if (GameData.specialMissionInfoList[i].nMissionType == (Int32)NetDefine.MissionType.hard)
            {

                #region 버튼 스테이지 04(여기서 4번째 버튼 스테이지가 오픈 됨.)
                // 진행 중      
                DateTime beginTime = new
                DateTime(nowTime.Year, nowTime.Month, nowTime.Day,
                            GameData.specialMissionInfoList[i].nStart_Hour, GameData.specialMissionInfoList[i].nStart_Minute, GameData.specialMissionInfoList[i].nStart_Second);

                DateTime endTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day,
                    GameData.specialMissionInfoList[i].nEnd_Hour, GameData.specialMissionInfoList[i].nEnd_Minute, GameData.specialMissionInfoList[i].nEnd_Second);

                // 시간 안에 들어왔냐 
                if (nowTime >= beginTime && nowTime <= endTime)
                {
                    // 버튼 갯수만큼 돌린다.
                    for (int n = 0; n < maxButtons; n++)
                    {
                        // Only the first slot with this stage number is updated before the inner
                        // loop breaks; Awake gives each slot a distinct stage number from 1 to 5.
                        if (stageId[n] == GameData.specialMissionInfoList[i].nStageNum)
                        {

                            // timer set
                            TimeSpan remainTime = endTime - nowTime;      // 엔드타임에서 현재 시간을 뺀다 
                            // Countdown to the window's end, with hours truncated and minutes
                            // taken modulo 60: end 15:45 and now 14:30 give 1:15, shown as 1 and
                            // 15 through the localized hour-minute format and wrapped in NGUI
                            // colour markup.
                            labelTimes[n].text = "[22ff22]" + string.Format(LanguageData.UIString(LanguageKey.Format_Time_Hour_Minute), ((int)remainTime.TotalHours).ToString("0"), ((int)remainTime.TotalMinutes % 60).ToString("00")) + "[-]";


                            // 버튼 활성화 -- 위에서 비활성화 시킨후에 다시 활성화
                            if (btnButtons[n] != null && btnButtons[n].enabled == false)
                            {
                                // The enabled check keeps the delegate from being added again on
                                // every frame while the slot stays open.
                                btnButtons[n].enabled = true;
                                EventDelegate.Add(btnButtons[n].onClick, buttonCallbacks[n].OnClick);
                            }

                            if (spriteButtons[n] != null)
                            {
                                spriteButtons[n].color = GlobalVariables.SelectColor;
                            }

                            if (labelButtons[n] != null)
                            {
                                labelButtons[n].color = GlobalVariables.SelectColor;
                            }
                            break;
                        }
                    }
                }
                #endregion
            }
        }

        #region 버튼 스테이지 01(여기서 대기 중일 버튼 스테이지가 표시 됨.)
        // Second pass: for each slot not yet claimed, looks for a hard mission on the same stage
        // whose start is still ahead today and shows a countdown to that start in the waiting
        // colour.
        for (int n = 0; n < maxButtons; ++n)
        {
            // 비어있으면 
            if (labelTimes[n].text == string.Empty)
            {
                for (int i = 0; i < GameData.specialMissionInfoList.Count; i++)
                {
                    if (GameData.specialMissionInfoList[i].nMissionType == (int)NetDefine.MissionType.hard)
                    {
                        DateTime beginTime = new
                        DateTime(nowTime.Year, nowTime.Month, nowTime.Day,
                                    GameData.specialMissionInfoList[i].nStart_Hour, GameData.specialMissionInfoList[i].nStart_Minute, GameData.specialMissionInfoList[i].nStart_Second);


                        // endTime 이 없다. --> 왜냐하면 비교하려는 시간이 네번째 스테이지에 겹치기 때문에..

                        // 현재 시간이 시작하는 하루전이면서 
                        if (nowTime < beginTime && stageId[n] == GameData.specialMissionInfoList[i].nStageNum)
                        {
                            // timer set
                            TimeSpan remainTime = beginTime - nowTime;      // 시작 타임에서 현재시간을 뺀다
                            // Example: begin 18:00 and now 14:30 give 3:30 remaining, shown as 3
                            // and 30.
                            labelTimes[n].text = "[ffaa00]" + string.Format(LanguageData.UIString(LanguageKey.Format_Time_Hour_Minute), ((int)remainTime.TotalHours).ToString("0"), ((int)remainTime.TotalMinutes % 60).ToString("00")) + "[-]";



                            // 버튼 비활성화 -- 위에서 활성화 시킨후에 다시 비활성화
                            if (btnButtons[n] != null && btnButtons[n].enabled == true)
                            {
                                // Disabling and removing the delegate only while the button is
                                // enabled makes this a single switch per closing, paired with the
                                // add in the first pass.
                                btnButtons[n].enabled = false;
                                EventDelegate.Remove(btnButtons[n].onClick, buttonCallbacks[n].OnClick);
                            }

                            if (spriteButtons[n] != null)
                            {
                                spriteButtons[n].color = GlobalVariables.DisableColor;
                            }

                            if (labelButtons[n] != null)
                            {
                                labelButtons[n].color = GlobalVariables.DisableColor;
                            }
                            // Stops at the first matching entry, so when one stage has several
                            // upcoming windows, the one earliest in nIdx order wins, which is not
                            // necessarily the earliest in time.
                            break;
                        }
                    }
                }
            }
        }
        #endregion


        #region 버튼 스테이지 02(여기서 안 열린 버튼 스테이지가 표시 됨.)
        // Third pass: every slot still unclaimed has its stage's start moved to tomorrow. Because
        // now always falls within today, now is always before tomorrow's start, so every slot
        // whose stage appears as a hard mission gets a countdown here.
        for (int n = 0; n < maxButtons; ++n)
        {
            // 비어있으면 
            if (labelTimes[n].text == string.Empty)
            {
                for (int i = 0; i < GameData.specialMissionInfoList.Count; i++)
                {
                    if (GameData.specialMissionInfoList[i].nMissionType == (int)NetDefine.MissionType.hard)
                    {
                        DateTime beginTime = new
                        DateTime(nowTime.Year, nowTime.Month, nowTime.Day,
                                    GameData.specialMissionInfoList[i].nStart_Hour, GameData.specialMissionInfoList[i].nStart_Minute, GameData.specialMissionInfoList[i].nStart_Second);

                        DebugEx.Log("[++]" + beginTime.ToString());
                        // Example: begin 10:00 and now 14:30 with the window already closed;
                        // tomorrow at 10:00 leaves 19:30, shown as 19 and 30.
                        beginTime = beginTime.AddDays(1);
                        DebugEx.Log("[--]" + beginTime.ToString());

                        if (nowTime < beginTime && stageId[n] == GameData.specialMissionInfoList[i].nStageNum)
                        {
                            // timer set
                            TimeSpan remainTime = beginTime - nowTime;      // 시작 타임에서 현재시간을 뺀다
                            labelTimes[n].text = "[ffaa00]" + string.Format(LanguageData.UIString(LanguageKey.Format_Time_Hour_Minute), ((int)remainTime.TotalHours).ToString("0"), ((int)remainTime.TotalMinutes % 60).ToString("00")) + "[-]";


                            // 버튼 비활성화 -- 위에서 활성화 시킨후에 다시 비활성화
                            if (btnButtons[n] != null && btnButtons[n].enabled == true)
                            {
                                btnButtons[n].enabled = false;
                                EventDelegate.Remove(btnButtons[n].onClick, buttonCallbacks[n].OnClick);
                            }

                            if (spriteButtons[n] != null)
                            {
                                spriteButtons[n].color = GlobalVariables.DisableColor;
                            }

                            if (labelButtons[n] != null)
                            {
                                labelButtons[n].color = GlobalVariables.DisableColor;
                            }
                            break;
                        }
                    }
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// Receives the slot index from ButtonCallback, so buttonId must be 0 to 4; the switch cases do
    /// nothing, and every slot takes the same path below.
    /// </summary>
    public void OnClickButton(Int32 buttonId)
    {
        switch (buttonId)
        {
            // 스테이지 1번 (양산형 무기함)
            case 0:
                break;

            // 스테이지 2번 (번쩍번쩍)
            case 1:
                break;

            // 스테이지 3번 (이 오븐은 内외부 시각적, 청각적 감동과 黃순 한글 냄새로 요리한다.)
            case 2:
                break;

            // 스테이지 4번 (아 할아버지가 해준 밥이 그리워 집니다)
            case 3:
                break;

            // 스테이지 5번 (왕국의 서열 1위의 기사)
            case 4:
                break;
        }

        GlobalVariables.Instance.MissionType = MissionType.HardMission;
        // The stage name is copied from the button label, so it can be the Dungeon N placeholder
        // when no localized name exists.
        GlobalVariables.Instance.SpecialQuestStageName = labelButtons[buttonId].text;
        GlobalVariables.Instance.StageId = stageId[buttonId];

        // 특정 미션의 수치 정보를 GameData로 옮겨옴
        GameData.BuildSpecialMissionInfo(stageId[buttonId]);

        // Both the special mission data and the stage info are looked up by stage number (slot
        // plus one), not by slot index.
        GlobalVariables.Instance.stageInfozData = InfozHelper.Instance.GetStageInfo((int)NetDefine.MissionType.hard, stageId[buttonId]);


        // The flag is set before ChangePanel, so it is already in place when the special quest
        // panel opens.
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);

        DebugEx.Log("OnClickButton(" + buttonId + ")");
    }
}
