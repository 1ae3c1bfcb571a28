/*
 * Shows one stage header and expands that stage's mission rows below it, animating each row's
 * height with a stagger. ShowPanel picks the stage from GlobalVariables.StageId, and InitStage
 * rebuilds the header from pool2 and calls SelectStage. SelectStage loads the missions with a
 * loader chosen by MissionType and spawns one row per mission from pool. Tapping the header goes
 * through OnClickQuestItem, which either collapses the rows through HideDetails or expands them
 * again. detailObjs, hideDetailObjs, showDetail and the two animation flags are shared by all
 * these steps and by the animation coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Single-stage mission list for special, hard and part-time missions; the loader is chosen by
/// GlobalVariables.MissionType.
/// </summary>
public class SpecialQuestPanel : BasePanel
{
    static private int nextStage;

    private static int stageMax = 18;
    
    public UIScrollView scrollView;
    public UITable  table;
    public UITable  table2;
    public SpawnPool pool;
    public SpawnPool pool2;

    public Transform QuestItemPrefab;
    public Transform QuestDetailItemPrefab;

    public StageElementals stageElementals;

    public RankUpHelper rankUpHelper;

    /// <summary>
    /// InitStage sets this to 500 before it sizes the header or any row.
    /// </summary>
    private int width = 536;

    /// <summary>
    /// Rows of the open stage in mission order; row i was initialised from stageAsset[i].
    /// </summary>
    private List<Transform> detailObjs = new List<Transform>();
    /// <summary>
    /// Rows being collapsed; HideDetailAnimation shrinks them, then despawns them and empties this
    /// list.
    /// </summary>
    private List<Transform> hideDetailObjs = new List<Transform>();

    private List<Transform> questItems = new List<Transform>();

    /// <summary>
    /// Stage id whose rows are open, or -1 after HideDetails; OnClickQuestItem compares each tap
    /// with it to choose between collapsing and expanding.
    /// </summary>
    private int showDetail = -1;

    /// <summary>
    /// Written by SetStage and zeroed by ShowPanel.
    /// </summary>
    private static int Stage_ID;
    private static int Mission_ID;

    /// <summary>
    /// Replaced on every SelectStage by the loader's result.
    /// </summary>
    private List<MissionData> stageAsset = new List<MissionData>();

    private int missionItemHeight = 145;

    /// <summary>
    /// Delay between the start of one row's animation and the next (term) and the length of each
    /// row's animation (animTime); e.g. 8 rows take 7*0.05+0.2 = 0.55 s in all.
    /// </summary>
    private float term = 0.05f;
    private float animTime = 0.2f;
    /// <summary>
    /// While either flag is true, header taps are ignored; showAnimNow is cleared at the end of
    /// ShowDetailAnimation, and hideAnimNow at the end of HideDetailAnimation.
    /// </summary>
    private bool showAnimNow = false;
    private bool hideAnimNow = false;


    protected override void Awake()
    {
    }

    /// <summary>
    /// As in QuestPanel, the stageMax values are always overwritten by the caller's ids.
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
    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Quest_Title_Label), string.Empty);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // stageID and missionID are never read afterward; only nextStage and the reset of Stage_ID
        // and Mission_ID have an effect here.
        int stageID = 1, missionID = 1;
        // Unlike the other two branches, this one leaves nextStage unchanged.
        if (Stage_ID > 0 && Mission_ID > 0) {
            stageID = Stage_ID;
            missionID = Mission_ID;
        } else if (GlobalVariables.Instance.StageId > 0 && GlobalVariables.Instance.MissionId > 0) {
            stageID = GlobalVariables.Instance.StageId;
            missionID = GlobalVariables.Instance.MissionId;

            nextStage = LAUtils.ActForStage(stageID);
        } else {
            stageID = UserData.Instance.StageId;
            missionID = UserData.Instance.MissionId;

            if (stageID > LAUtils.StagePerAct) {
                nextStage = LAUtils.ActForStage(stageID);
            } else {
                nextStage = stageID - 1;
            }
        }

        // Zeroed on every show, so a SetStage call affects only the ShowPanel that comes right
        // after it.
        Stage_ID = 0;
        Mission_ID = 0;

        // The stage shown comes only from GlobalVariables.StageId, falling back to 1.
        if (GlobalVariables.Instance.StageId > 0) {
            InitStage(GlobalVariables.Instance.StageId);
        } else {
            InitStage(1);
        }
        
        // The rank-up helper follows UserData.IsRankUp, and each call is skipped when no helper is
        // assigned.
        if (UserData.Instance.IsRankUp) {
            if (rankUpHelper) {
                rankUpHelper.Enable();
            }
        } else {
            if (rankUpHelper) {
                rankUpHelper.Disable();
            }
        }

        table.Reposition();
    }

    public override void HidePanel()
    {
        // The static page index is reset so that it does not carry over to the next opening.
        nextStage = 0;

        base.HidePanel();

        // Returns the header and every open row to their pools, and clears the lists so they hold
        // no despawned Transforms.
        pool.DespawnAll();
        pool2.DespawnAll();

        detailObjs.Clear();
        questItems.Clear();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    /// <summary>
    /// No tutorial prompts here; the coroutine only yields one frame.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    private void InitStage(int stageId)
    {
        // Both pools are emptied first, so each call shows exactly one header.
        pool.DespawnAll();
        pool2.DespawnAll();

        detailObjs.Clear();
        questItems.Clear();

        showAnimNow = false;
        hideAnimNow = false;

        width = 500;

        // The header is spawned at full scale, since only the rows are animated.
        Transform newObj = pool2.Spawn(QuestItemPrefab);
        newObj.localScale = Vector3.one;

        // The name is only set for story stages; other headers keep the pool's name.
        if (GlobalVariables.Instance.MissionType == MissionType.Story) {
            newObj.gameObject.name = string.Format("{0:000}", stageId);
        }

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
            // Elementals are indexed from zero, so the one-based stage id is reduced by one.
            List<Elemental> elementals = stageElementals.GetElemental(stageId - 1);

            // Non-story headers take the event name from GlobalVariables instead of a numbered
            // stage label.
            if (GlobalVariables.Instance.MissionType == MissionType.Story) {
                string stageName = LanguageData.MissionNameString(string.Format(LanguageKey.Stage_x, stageId));

                questItem.InitQuest(stageId, stageName, elementals, OnClickQuestItem);
            } else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission ||
                       GlobalVariables.Instance.MissionType == MissionType.HardMission ||
                       GlobalVariables.Instance.MissionType == MissionType.Arbeit) {
                questItem.InitQuest(stageId, GlobalVariables.Instance.SpecialQuestStageName, elementals, OnClickQuestItem);
            }
        }
        #endregion
        
        table.Reposition();
        table2.Reposition();

        // Expands the stage straight away; since showAnimNow was cleared just before, taps are not
        // blocked during this first animation.
        SelectStage(stageId);

        // Springs the scroll view back to y = 0 at strength 5.
        StartCoroutine(ChangePanelPosAfterTime(0, 0));
    }

    /// <summary>
    /// Callback passed to the header's InitQuest; a tap on the open stage collapses it, and a tap
    /// on any other id expands that stage.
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
    /// Queues the current rows for collapse, loads the stage's missions, spawns one zero-height row
    /// per mission and starts the grow animation.
    /// </summary>
    void SelectStage(int stageId, int selectMission = 0)
    {
        // Disable previous details
        for (int i = 0; i < detailObjs.Count; ++i) {
            hideDetailObjs.Add(detailObjs[i]);
        }

        detailObjs.Clear();
        // Only the list is cleared here; the header object stays spawned in pool2.
        questItems.Clear();

        // Start hide detail anim for quest item
        if (hideDetailObjs.Count > 0) {
            StartCoroutine(HideDetailAnimation());
        }

        // Any type other than hard or part-time, story included, loads special missions.
        if (GlobalVariables.Instance.MissionType == MissionType.HardMission) {
            stageAsset = ResourceManager.Instance.LoadHardMissionDirect(stageId);
        } else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit) {
            stageAsset = ResourceManager.Instance.LoadArbeitMissionDirect(stageId);
        } else {
            stageAsset = ResourceManager.Instance.LoadSpecialMissionDirect(stageId);
        }

        // On a null result no rows are spawned, and showDetail keeps its previous value.
        if (stageAsset == null) {
            DebugEx.LogError("null stageAsset");

            return;
        }

        // Every loaded entry becomes a row, so mission ids run from 1 to Count without gaps.
        int numOfMissions = stageAsset.Count;

        for (int i = 0; i < numOfMissions; ++i) {
            int missionId = i + 1;

            Transform newObj = pool.Spawn(QuestDetailItemPrefab);
            // Rows start at zero height, and ShowDetailAnimation grows them.
            newObj.localScale = new Vector3(1, 0, 1);

            // Zero-padded so the names compare in numeric order; e.g. stage 3, mission 12 gives
            // "003_012".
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

        // Set after the rows are built, so later taps on this header collapse it.
        showDetail = stageId;

        // Scrolling is switched off for fewer than six rows and is never switched back on here.
        if (numOfMissions < 6) {
            scrollView.enabled = false;
        }
    }

    IEnumerator ChangePanelPosAfterTime(float pos, float delay)
    {
        yield return new WaitForSeconds(delay);

        SpringPanel.Begin(scrollView.gameObject, new Vector3(0, pos, 0), 5);
    }

    /// <summary>
    /// Grows every row in detailObjs from zero to full height, and repositions both tables each
    /// frame as the row heights change.
    /// </summary>
    IEnumerator ShowDetailAnimation()
    {
        float time = 0;
        while(true) {
            yield return null;
            time += Time.deltaTime;

            for(int i=0;i<detailObjs.Count;++i) {
                // Row i starts at time term*i; e.g. at 0.15 s, row 2 has scale (0.15-0.1)/0.2 =
                // 0.25.
                float scale = Mathf.Clamp01((time - term*i) / animTime);

                detailObjs[i].localScale = new Vector3(1, scale, 1);
            }

            table.Reposition();
            table2.Reposition();

            // The last row finishes at (Count-1)*term + animTime; with no rows this is -0.05, so
            // the loop ends after one frame.
            float timeMax = (detailObjs.Count - 1)*term + animTime;

            if (time > timeMax) {
                break;
            }
        }

        showAnimNow = false;
    }

    /// <summary>
    /// Shrinks the queued rows with the same stagger, then returns them to the pool once the last
    /// row has finished.
    /// </summary>
    IEnumerator HideDetailAnimation()
    {
        float time = 0;
        while (true) {
            yield return null;
            time += Time.deltaTime;

            for (int i = 0; i < hideDetailObjs.Count; ++i) {
                // Row i starts shrinking at i*term; e.g. row 1 at 0.15 s has scale
                // (0.2-(0.15-0.05))/0.2 = 0.5.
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

        // Cleared before the despawn loop, and taps are accepted again from this point.
        hideAnimNow = false;

        for (int i = 0; i < hideDetailObjs.Count; ++i) {
            pool.Despawn(hideDetailObjs[i]);
        }

        hideDetailObjs.Clear();

        // Repositions again after the despawn so the table closes the space left by the removed
        // rows.
        table.Reposition();
        table2.Reposition();
    }

    /// <summary>
    /// Same collapse as QuestPanel: rows are despawned immediately and again after the animation.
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

        // When the clip offset is below -133 after collapsing, the panel springs to y = 133 after
        // a delay of 0.035 s.
        int maxY = -133;
        if (scrollView.panel.clipOffset.y < maxY) {
            StartCoroutine(ChangePanelPosAfterTime(-maxY, 0.035f));
        }
    }
    #endregion
}
