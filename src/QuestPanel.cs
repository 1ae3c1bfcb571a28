/*
 * Builds the quest screen. Three act buttons each show one stage item at a time, and opening a
 * stage spawns its mission detail rows with staggered scale animations. ShowPanel picks the stage
 * from a one-shot static override (SetStage or tutorial steps 2, 4 and 6), then GlobalVariables,
 * then UserData. It selects the act through SelectActN, which calls InitAct to spawn the stage
 * item, and then calls SelectStage to spawn its missions. The static nextStage is the zero-based
 * page inside the current act, and next/previous buttons move it and rebuild. The showAnimNow and
 * hideAnimNow flags block clicks until the show and hide coroutines clear them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class QuestPanel : BasePanel
{
    /// <summary>
    /// Zero-based index of the stage shown within the current act. It is static, so it survives
    /// between panel instances, and HidePanel resets it to 0.
    /// </summary>
    static private int nextStage;

    /// <summary>
    /// Stage IDs at or above this value are displayed as this stage in act 3.
    /// </summary>
    private static int stageMax = 18;
    /// <summary>
    /// Sprite applied to all three act buttons; only their tint marks the selected act.
    /// </summary>
    static private readonly string SelectedActBtnName = "msshop_bt1";

    public UIScrollView scrollView;
    public UITable  table;
    public UITable  table2;
    /// <summary>
    /// pool spawns mission detail rows and pool2 spawns the stage item; both are emptied by InitAct
    /// and HidePanel.
    /// </summary>
    public SpawnPool pool;
    public SpawnPool pool2;

    public Transform QuestItemPrefab;
    public Transform QuestDetailItemPrefab;

    public UISprite  Act1BtnSprite;
    public UISprite  Act2BtnSprite;
    public UISprite  Act3BtnSprite;

    public UILabel   Act1Label;
    public UILabel   Act2Label;
    public UILabel   Act3Label;

    public GameObject nextBtnObj;
    public GameObject preBtnObj;

    public UISprite   nextSprite;
    public UISprite   preSprite;

    public StageElementals stageElementals;

    public RankUpHelper rankUpHelper;

    /// <summary>
    /// Width given to each spawned item's UIWidget; InitAct overwrites it with 500 before any item
    /// is spawned.
    /// </summary>
    private int width = 536;

    /// <summary>
    /// detailObjs holds the detail rows currently open, while hideDetailObjs holds rows being
    /// scaled closed until HideDetailAnimation despawns them.
    /// </summary>
    private List<Transform> detailObjs = new List<Transform>();
    private List<Transform> hideDetailObjs = new List<Transform>();

    /// <summary>
    /// Holds the stage item spawned by InitAct; the tutorial prompts point at index 0.
    /// </summary>
    private List<Transform> questItems = new List<Transform>();

    /// <summary>
    /// Stage ID whose details are open, or -1 after HideDetails; OnClickQuestItem compares it to
    /// decide between closing and opening.
    /// </summary>
    private int showDetail = -1;

    /// <summary>
    /// One-shot target set by SetStage or tutorial steps; ShowPanel consumes both and zeroes them,
    /// so the override applies to a single showing.
    /// </summary>
    private static int Stage_ID;
    private static int Mission_ID;

    /// <summary>
    /// Mission data for the selected stage, indexed in step with the story mission list in
    /// SelectStage.
    /// </summary>
    private List<MissionData> stageAsset;

    private int missionItemHeight = 145;

    /// <summary>
    /// Each detail row starts term seconds after the previous one and takes animTime seconds to
    /// scale fully.
    /// </summary>
    private float term = 0.05f;
    private float animTime = 0.2f;
    /// <summary>
    /// While either flag is true, OnClickQuestItem and the act buttons ignore clicks; the animation
    /// coroutines and InitAct clear them.
    /// </summary>
    private bool showAnimNow = false;
    private bool hideAnimNow = false;

    /// <summary>
    /// Current act, 1 to 3, used to compute the stage offset when paging or reopening.
    /// </summary>
    private int SelectedAct;

    static private ResourceManager.voidDelListMissionData air = null;
    static private ResourceManager.voidDelNoArg ais = null;

    protected override void Awake()
    {
        // Fills the three act button captions from localized mission-name strings.
        Act1Label.text = LanguageData.MissionNameString(LanguageKey.Act_1);
        Act2Label.text = LanguageData.MissionNameString(LanguageKey.Act_2);
        Act3Label.text = LanguageData.MissionNameString(LanguageKey.Act_3);
    }

    /// <summary>
    /// Stores the stage and mission that the next ShowPanel call opens; ShowPanel only uses them
    /// when both are above zero.
    /// </summary>
    static public void SetStage(int stageId, int missionId)
    {
        if (stageId >= stageMax) {
            Stage_ID = 5;
            Mission_ID = 8;
        }

        Stage_ID = stageId;
        Mission_ID = missionId;
    }

    #region Proc ------------------------------------------------------------------------------
    /// <summary>
    /// Chooses the act and stage to open, builds the list, then clears the one-shot target and
    /// toggles the rank-up helper.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Quest_Title_Label), string.Empty);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // Tutorial steps 2, 4 and 6 force stage 1 with missions 1, 3 and 4, so the override branch
        // below picks them up.
        if (TutorialUI.TutorialStep == 2) {
            Stage_ID = 1;
            Mission_ID = 1;
        } else if (TutorialUI.TutorialStep == 4) {
            Stage_ID = 1;
            Mission_ID = 3;
        } else if (TutorialUI.TutorialStep == 6) {
            Stage_ID = 1;
            Mission_ID = 4;
        }

        // Fallback when no source below supplies a stage.
        int stageID = 1, missionID = 1;
        // The override branch sets nextStage to the page of the given stage within its act.
        if (Stage_ID > 0 && Mission_ID > 0) {
            stageID = Stage_ID;
            missionID = Mission_ID;

            nextStage = (stageID - 1) % LAUtils.StagePerAct;
        } else if(GlobalVariables.Instance.StageId > 0 && GlobalVariables.Instance.MissionId > 0) {
            // The global stage and mission are used when no override is set; the page comes from
            // LAUtils.ActForStage.
            stageID = GlobalVariables.Instance.StageId;
            missionID = GlobalVariables.Instance.MissionId;

            nextStage = LAUtils.ActForStage(stageID);
        } else {
            // With no override or global selection, the user's saved stage decides; within the
            // first act, the page is simply stageID - 1.
            stageID = UserData.Instance.StageId;
            missionID = UserData.Instance.MissionId;

            if (stageID > LAUtils.StagePerAct) {
                nextStage = LAUtils.ActForStage(stageID);
            } else {
                nextStage = stageID - 1;
            }
        }

        // Out-of-range stages open act 3 on page 5 and show the details of stage stageMax.
        if (stageID >= stageMax) {
            nextStage = 5;

            SelectAct3();
            SelectStage(stageMax, missionID);
        } else {
            // Act number from a one-based stage ID; for example, with a StagePerAct of 6, stage 8
            // gives (8 - 1) / 6 + 1 = 2.
            int whichAct = (stageID - 1)/LAUtils.StagePerAct + 1;

            if (whichAct == 1) {
                SelectAct1();
            } else if (whichAct == 2) {
                SelectAct2();
            } else if (whichAct == 3) {
                SelectAct3();
            } else {
                // Returning here skips clearing Stage_ID/Mission_ID and the rank-up helper update
                // below.
                DebugEx.Log("Act Error");

                return;
            }

            SelectStage(stageID, missionID);
        }

        // Clearing makes the SetStage or tutorial override apply to this showing only.
        Stage_ID = 0;
        Mission_ID = 0;

        // The helper field may be unassigned, so it is checked before being enabled or disabled.
        if (UserData.Instance.IsRankUp) {
            if (rankUpHelper) {
                rankUpHelper.Enable();
            }
        } else {
            if (rankUpHelper) {
                rankUpHelper.Disable();
            }
        }
    }

    public override void HidePanel()
    {
        // Next showing starts on the first page unless ShowPanel computes another.
        nextStage = 0;

        base.HidePanel();

        // Returns every spawned stage item and detail row to its pool and forgets the references,
        // so the next showing rebuilds from empty.
        pool.DespawnAll();
        pool2.DespawnAll();

        detailObjs.Clear();
        questItems.Clear();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    /// <summary>
    /// In tutorial steps 2, 4 and 6, first prompts a click on the stage item, which opens stage 1.
    /// It waits until that prompt ends, then prompts a click on a mission row that starts the
    /// tutorial mission. The second prompt relies on SelectStage(1) having filled detailObjs up to
    /// the indexed row.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess()
    {
        if(TutorialUI.TutorialStep == 2) {
            TutorialUI.Instance.AddTutorial(
                new TutorialData(TutorialType.ClickBtn,
                                 false,
                                 false,
                                 LanguageData.TutorialString(LanguageKey.Tutor_3_0),
                                 questItems[0].gameObject,
                                 new Vector3(0, 90, 0),
                                 delegate() {
                                    SelectStage(1);
                                 },
                                 null
                                 ));

            // Polls once per frame until the first tutorial prompt has been handled.
            while (TutorialUI.TutorialNow() == true) {
                yield return null;
            }

            // Re-lays out the table after the stage's detail rows have been spawned.
            table.Reposition();
            
            TutorialUI.Instance.AddTutorial(
            new TutorialData(TutorialType.ClickBtn,
                             false,
                             false,
                             LanguageData.TutorialString(LanguageKey.Tutor_4_0),
                             detailObjs[0].gameObject,
                             new Vector3(0, 110, 0),
                             delegate() {
                                TutorialMissionStart(1, 1, false);
                             },
                             null
                             ));
        } else if(TutorialUI.TutorialStep == 4) {
            // Inserts the localized name of stage 1 into the step-4 prompt text.
            string str = string.Format(LanguageData.TutorialString(LanguageKey.Tutor_14_0), LanguageData.UIString(LanguageKey.Stage_Name_1));

            TutorialUI.Instance.AddTutorial(
                new TutorialData(TutorialType.ClickBtn,
                                 false,
                                 false,
                                 str,
                                 questItems[0].gameObject,
                                 new Vector3(0, 90, 0),
                                 delegate() {
                                    SelectStage(1);
                                 },
                                 null
                                 ));

            while (TutorialUI.TutorialNow() == true) {
                yield return null;
            }

            table.Reposition();
            
            TutorialUI.Instance.AddTutorial(
            new TutorialData(TutorialType.ClickBtn,
                             false,
                             true,
                             LanguageData.TutorialString(LanguageKey.Tutor_15_0),
                             detailObjs[2].gameObject,
                             new Vector3(0, 110, 0),
                             delegate() {
                                TutorialMissionStart(1, 3, false);
                             },
                             null
                             ));
        } else if (TutorialUI.TutorialStep == 6) {
            TutorialUI.Instance.AddTutorial(
                new TutorialData(TutorialType.ClickBtn,
                                 false,
                                 false,
                                 LanguageData.TutorialString(LanguageKey.Tutor_21_0),
                                 questItems[0].gameObject,
                                 new Vector3(0, 90, 0),
                                 delegate() {
                                    SelectStage(1);
                                 },
                                 null
                                 ));

            while (TutorialUI.TutorialNow() == true) {
                yield return null;
            }

            table.Reposition();
            
            TutorialUI.Instance.AddTutorial(
            new TutorialData(TutorialType.ClickBtn,
                             false,
                             true,
                             LanguageData.TutorialString(LanguageKey.Tutor_22_0),
                             detailObjs[3].gameObject,
                             new Vector3(0, 110, 0),
                             delegate() {
                                TutorialMissionStart(1, 4, true);
                             },
                             null
                             ));
        }

        yield return null;
    }

    /// <summary>
    /// Records a story mission in GlobalVariables. With selectFriend it changes to the
    /// PANEL_INGAME_SHOP panel. Otherwise it sets a FriendHelper built from fixed arguments and
    /// loads the stage asynchronously: success hides the spinner and changes to the formation
    /// select panel, and failure logs and hides the spinner without leaving this panel.
    /// </summary>
    private void TutorialMissionStart(int stageId, int missionId, bool selectFriend)
    {
        GlobalVariables.Instance.MissionType = MissionType.Story;
        GlobalVariables.Instance.StageId = stageId;
        GlobalVariables.Instance.MissionId = missionId;

        if (selectFriend) {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_INGAME_SHOP);
        } else {
            FriendData helper = new FriendData(-1, string.Empty, 0, string.Empty, 0, -1, 0);
            GlobalVariables.Instance.FriendHelper = helper;

            ResourceManager.Instance.LoadStage(
                GlobalVariables.Instance.StageId,
            delegate(List<MissionData> asset) {
                LoadingSpinner.Instance.Hide();
                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
            },
            delegate() {
                DebugEx.LogError("load stage error");
                LoadingSpinner.Instance.Hide();
            }
            );
        }
    }

    /// <summary>
    /// Rebuilds the act view from empty: it despawns everything, clears the lists and the animation
    /// flags, and spawns the single stage item for page nextStage.
    /// </summary>
    private void InitAct(int act)
    {
        pool.DespawnAll();
        pool2.DespawnAll();

        detailObjs.Clear();
        questItems.Clear();

        showAnimNow = false;
        hideAnimNow = false;

        // Offset converting a page within the act to a one-based stage ID.
        int stageOffset = (act - 1)*LAUtils.StagePerAct;
        int maxNum = LAUtils.StagePerAct;

        width = 500;

        // The bounds make this loop run exactly once, for index nextStage.
        for(int i=nextStage;i<nextStage+1;i++)
        {
            Transform newObj = pool2.Spawn(QuestItemPrefab);
            newObj.localScale = Vector3.one;

            // One-based stage ID; for example, with a StagePerAct of 6, act 2 page 1 gives 1 + 1 +
            // 6 = 8.
            int whichStage = i + 1 + stageOffset;

            // Zero-padded to three digits, so stage 8 becomes "008".
            newObj.gameObject.name = string.Format("{0:000}", whichStage);
            
            questItems.Add(newObj);

            #region Set Tsize ---------------------------------------------------------------------
            UIWidget widget = newObj.GetComponent<UIWidget>();
            if (widget != null) {
                widget.width = width;
            }
            #endregion

            #region Drag Scroll View --------------------------------------------------------------
            UIDragScrollView item = newObj.GetComponent<UIDragScrollView>();
            item.scrollView = scrollView;
            #endregion

            #region UIQuestItem init --------------------------------------------------------------
            QuestItem questItem = newObj.GetComponent<QuestItem>();
            if (questItem != null) {
                // Elemental lists are stored zero-based, and an out-of-range stage yields an empty
                // list.
                List<Elemental> elementals = stageElementals.GetElemental(whichStage - 1);

                string stageName = LanguageData.MissionNameString(string.Format(LanguageKey.Stage_x, whichStage));

                questItem.InitQuest(whichStage, stageName, elementals, OnClickQuestItem);
            }
            #endregion
        }

        table.Reposition();
        table2.Reposition();

        // Springs the scroll view back to the top immediately.
        StartCoroutine(ChangePanelPosAfterTime(0, 0));
    }

    /// <summary>
    /// Click handler for a stage item: it ignores clicks during an animation, closes the details if
    /// this stage is already open, and otherwise opens it.
    /// </summary>
    void OnClickQuestItem(int stageId)
    {
        if (showAnimNow == true || hideAnimNow == true) {
            return;
        }

        if (showDetail == stageId) {
            hideAnimNow = true;
            HideDetails();
        } else {
            showAnimNow = true;
            SelectStage(stageId);
        }
    }

    /// <summary>
    /// Moves open rows to the hide list and animates them closed. It then loads the stage's mission
    /// data synchronously, spawns a detail row per visible mission at zero height, starts the grow
    /// animation and records stageId as open.
    /// </summary>
    void SelectStage(int stageId, int selectMission = 0)
    {
        // Disable previous details
        for (int i = 0; i < detailObjs.Count; ++i) {
            hideDetailObjs.Add(detailObjs[i]);
        }

        detailObjs.Clear();

        // Start hide detail anim for quest item
        if (hideDetailObjs.Count > 0) {
            StartCoroutine(HideDetailAnimation());
        }

        // A null result logs and leaves the method before showDetail is updated.
        stageAsset = ResourceManager.Instance.LoadStageDirect(stageId);

        if (stageAsset == null) {
            DebugEx.LogError("null stageAsset");

            return;
        }

        List<MissionInfozData> missionsInStage = GameData.missions.GetStoryStage(stageId);

        for (int i = 0; i < missionsInStage.Count; ++i) {
            MissionInfozData info = GameData.missions.GetMission(missionsInStage[i].nIdx);

            // Hidden missions are skipped unless IsAllQuestClear_SS_InStageWithoutHidden returns
            // true for this stage.
            if (info.nHidden != 0 && UserData.Instance.IsAllQuestClear_SS_InStageWithoutHidden(stageId) == false) {
                continue;
            }

            // The mission ID comes from the position in the stage list, so it stays tied to the
            // same stageAsset entry even when hidden missions are skipped.
            int missionId = i + 1;

            Transform newObj = pool.Spawn(QuestDetailItemPrefab);
            // Starts flattened on Y so ShowDetailAnimation can grow it.
            newObj.localScale = new Vector3(1, 0, 1);

            // For example, stage 3 mission 2 is named "003_002".
            newObj.gameObject.name = string.Format("{0:000}_{1:000}", stageId, missionId);
          
            detailObjs.Add(newObj);

            #region Set Tsize ---------------------------------------------------------------------
            UIWidget widget = newObj.GetComponent<UIWidget>();
            if (widget != null) {
                widget.width = width;
            }
            #endregion

            #region UIQuestDetailItem init --------------------------------------------------------
            QuestDetailItem item = newObj.GetComponent<QuestDetailItem>();
            item.InitQuestDetail(stageAsset[i], stageAsset[i].BackgroundAssetName, stageId, missionId);
            #endregion

            #region Drag Scroll View --------------------------------------------------------------
            UIDragScrollView dragItem = newObj.GetComponent<UIDragScrollView>();
            dragItem.scrollView = scrollView;
            #endregion
        }

        StartCoroutine(ShowDetailAnimation());

        showDetail = stageId;
    }

    /// <summary>
    /// Waits delay seconds, then springs the scroll view's Y to pos with strength 5.
    /// </summary>
    IEnumerator ChangePanelPosAfterTime(float pos, float delay)
    {
        yield return new WaitForSeconds(delay);

        SpringPanel.Begin(scrollView.gameObject, new Vector3(0, pos, 0), 5);
    }

    /// <summary>
    /// Each frame, row i scales on Y from 0 to 1 over animTime, starting term * i seconds late.
    /// With three rows the animation ends after (3 - 1) * 0.05 + 0.2 = 0.3 s. At 0.15 s the scales
    /// are 0.75, 0.5 and 0.25.
    /// </summary>
    IEnumerator ShowDetailAnimation()
    {
        float time = 0;
        while(true) {
            yield return null;
            time += Time.deltaTime;

            for(int i=0;i<detailObjs.Count;++i) {
                float scale = Mathf.Clamp01((time - term*i) / animTime);

                detailObjs[i].localScale = new Vector3(1, scale, 1);
            }

            // Repositions every frame so rows below follow the growing heights.
            table.Reposition();
            table2.Reposition();

            float timeMax = (detailObjs.Count - 1)*term + animTime;

            if (time > timeMax) {
                break;
            }
        }

        // Clearing the flag re-enables clicks.
        showAnimNow = false;
    }

    /// <summary>
    /// Shrinks each row on Y with the same stagger as showing. At 0.1 s row 0 is at (0.2 - 0.1) /
    /// 0.2 = 0.5 and row 1 is at 0.75. When done, it despawns every row in the hide list, clears
    /// the list and re-lays out.
    /// </summary>
    IEnumerator HideDetailAnimation()
    {
        float time = 0;
        while (true) {
            yield return null;
            time += Time.deltaTime;

            for (int i = 0; i < hideDetailObjs.Count; ++i) {
                float scale = Mathf.Clamp01((animTime - (time - i * term)) / animTime);

                hideDetailObjs[i].localScale = new Vector3(1, scale, 1);
            }

            table.Reposition();
            table2.Reposition();

            float timeMax = (hideDetailObjs.Count - 1) * term + animTime;

            if (time > timeMax) {
                break;
            }
        }

        hideAnimNow = false;

        for (int i = 0; i < hideDetailObjs.Count; ++i) {
            pool.Despawn(hideDetailObjs[i]);
        }

        hideDetailObjs.Clear();

        table.Reposition();
        table2.Reposition();
    }

    /// <summary>
    /// Closes the open stage: it empties detailObjs and questItems, sets showDetail to -1, starts
    /// the hide animation, and springs the view back when it is scrolled past the limit.
    /// </summary>
    void HideDetails()
    {
        for (int i = 0; i < detailObjs.Count; ++i) {
            pool.Despawn(detailObjs[i]);

            hideDetailObjs.Add(detailObjs[i]);
        }

        detailObjs.Clear();
        questItems.Clear();

        showDetail = -1;

        // Start hide detail anim
        StartCoroutine(HideDetailAnimation());

        int maxY = -133;
        // For example, a clip offset Y of -200 is below -133, so the view springs to Y 133 after
        // 0.035 s.
        if (scrollView.panel.clipOffset.y < maxY) {
            StartCoroutine(ChangePanelPosAfterTime(-maxY, 0.035f));
        }
    }

    /// <summary>
    /// Marks act 1 selected by tinting its button and label white and the others grey, then
    /// rebuilds the act.
    /// </summary>
    void SelectAct1()
    {
        SelectedAct = 1;

        Act1BtnSprite.spriteName = SelectedActBtnName;
        Act2BtnSprite.spriteName = SelectedActBtnName;
        Act3BtnSprite.spriteName = SelectedActBtnName;

        Act1BtnSprite.color = Color.white;
        Act1Label.color = Color.white;
        Act2BtnSprite.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act2Label.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act3BtnSprite.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act3Label.color = new Color(0.78f, 0.78f, 0.78f, 1);

        InitAct(1);
    }

    void SelectAct2()
    {
        SelectedAct = 2;

        Act1BtnSprite.spriteName = SelectedActBtnName;
        Act2BtnSprite.spriteName = SelectedActBtnName;
        Act3BtnSprite.spriteName = SelectedActBtnName;

        Act1BtnSprite.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act1Label.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act2BtnSprite.color = Color.white;
        Act2Label.color = Color.white;
        Act3BtnSprite.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act3Label.color = new Color(0.78f, 0.78f, 0.78f, 1);

        InitAct(2);
    }

    void SelectAct3()
    {
        SelectedAct = 3;

        Act1BtnSprite.spriteName = SelectedActBtnName;
        Act2BtnSprite.spriteName = SelectedActBtnName;
        Act3BtnSprite.spriteName = SelectedActBtnName;

        Act1BtnSprite.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act1Label.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act2BtnSprite.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act2Label.color = new Color(0.78f, 0.78f, 0.78f, 1);
        Act3BtnSprite.color = Color.white;
        Act3Label.color = Color.white;

        InitAct(3);
    }
    #endregion

    #region UI Callbacks ----------------------------------------------------------------------
    /// <summary>
    /// Resets the page to 0, even when the click is then ignored because an animation is running.
    /// Switching to a different act rebuilds it and opens its first stage's details; clicking the
    /// current act does nothing more.
    /// </summary>
    public void OnClickedAct1Btn()
    {
        if (UserData.Instance.StageId >= 1) {
            nextStage = 0;
        } else {
            nextStage = 0;
        }

        if (showAnimNow == true || hideAnimNow == true) {
            return;
        }

        if (SelectedAct != 1) {
            SelectAct1();
            // SelectAct1 has just set SelectedAct, so the offset is for act 1.
            int stageOffset = (SelectedAct - 1)*LAUtils.StagePerAct;
            OnClickQuestItem(nextStage + 1 + stageOffset);
        }
    }

    public void OnClickedAct2Btn()
    {
        if (UserData.Instance.StageId >= 7) {
            nextStage = 0;
        } else {
            nextStage = 0;
        }

        if (showAnimNow == true || hideAnimNow == true) {
            return;
        }

        if (SelectedAct != 2) {
            SelectAct2();
            int stageOffset = (SelectedAct - 1) * LAUtils.StagePerAct;
            OnClickQuestItem(nextStage + 1 + stageOffset);
        }
    }

    public void OnClickedAct3Btn()
    {
        if (UserData.Instance.StageId >= 13) {
            nextStage = 0;
        } else {
            nextStage = 0;
        }

        if (showAnimNow == true || hideAnimNow == true) {
            return;
        }

        if (SelectedAct != 3) {
            SelectAct3();
            int stageOffset = (SelectedAct - 1) * LAUtils.StagePerAct;
            OnClickQuestItem(nextStage + 1 + stageOffset);
        }
    }

    /// <summary>
    /// Moves to the next page within the act, up to StagePerAct - 1, then rebuilds and opens that
    /// stage.
    /// </summary>
    public void OnClickedNextBtn()
    {
        if (nextStage < (LAUtils.StagePerAct - 1)) {
            ++nextStage;

            // nextStage is always below nextStage + 1 + stageOffset, so OnClickQuestItem takes its
            // opening branch. InitAct has already cleared the animation flags, so the click is not
            // ignored.
            showDetail = nextStage;

            // An unknown SelectedAct skips the rebuild.
            switch (SelectedAct) {
                case 1: { InitAct(1); break; }
                case 2: { InitAct(2); break; }
                case 3: { InitAct(3); break; }
                default: { break; }
            }

            int stageOffset = (SelectedAct - 1) * LAUtils.StagePerAct;
            showDetail = nextStage;
            OnClickQuestItem(nextStage + 1 + stageOffset);
        }
    }

    /// <summary>
    /// Moves to the previous page, not below 0, then rebuilds the act and opens that stage in the
    /// same way as OnClickedNextBtn.
    /// </summary>
    public void OnClickedPreBtn()
    {
        if (nextStage > 0) {
            --nextStage;

            showDetail = nextStage;

            int stageOffset = (SelectedAct - 1) * LAUtils.StagePerAct;
            switch (SelectedAct) {
                case 1: { InitAct(1); break; }
                case 2: { InitAct(2); break; }
                case 3: { InitAct(3); break; }
                default: { break; }
            }

            showDetail = nextStage;
            OnClickQuestItem(nextStage + 1 + stageOffset);
        }
    }
    #endregion
}
