/*
 * Runs the in-game HUD for one play session and drives what happens when a mission ends. Start
 * sets up the layout for the mission type, and Update handles the Escape key and animates the
 * score counter. On a win, Clear plays an exit animation, grades Story-type missions and calls
 * SendClear. SendClear reports the result to the server by mission type and, on success, stores a
 * GameResultData and starts a GameResultUI coroutine. Fail does the same for a loss.
 * Time.timeScale and IsPause are shared by the pause menu, the continue popup and the boss text
 * frame, and each network failure opens a popup that can retry the same call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only one instance is expected per scene: Awake stores itself in the static Instance, and other
/// code reaches the HUD through that reference.
/// </summary>
public class GameUI : MonoBehaviour
{
    #region Constructor / Initialize

    /// <summary>
    /// The pause button is also the gate for Escape handling in Update; DisablePauseBtn turns it
    /// off, which stops Escape from pausing as well.
    /// </summary>
    public UIButton pauseBtn;
    public GameObject pause;

    /// <summary>
    /// Set by the pause menu and by SetContinuePopup. SetContinuePopup polls this flag, and the
    /// continue and end buttons clear it to let that coroutine go on.
    /// </summary>
    public bool IsPause { get; set; }

    #endregion Constructor / Initialize

    #region Property

    /// <summary>
    /// The continue popup root. Update checks whether it is active so that Escape cannot close the
    /// popup through the resume path.
    /// </summary>
    public GameObject Continue;
    public UILabel UserCashLabel;
    public UILabel ContinueBtnLabel;

    /// <summary>
    /// Assigned in Awake and set back to null in OnDestroy, so it is null whenever no HUD exists,
    /// such as after the scene is unloaded.
    /// </summary>
    public static GameUI Instance { get; private set; }
    /// <summary>
    /// Measured in Time.time, which is scaled time, so time spent paused at timeScale 0 is not
    /// counted. For example, 135.4 seconds of play is shown as (int)135.4 / 60 = 2 minutes and
    /// 135.4 % 60 = 15.4 seconds.
    /// </summary>
    public float PassedTime { get { return Time.time - startTime; } }

    public StarUI star;
    public GameClearUI ClearUI;
    public GameResultUI ResultUI;
    public ItemTimeUI ItemTimes;

    public AudioClipName ClearAudioClip;
    public AudioClipName FailAudioClip;
    #endregion Property

    #region Private Value

    /// <summary>
    /// Starts at -1 so that the first SetTime call, even with 0, always writes the raid timer
    /// label.
    /// </summary>
    private int time = -1;

    private float startTime;
    #endregion Private Value

    #region Public Method
    /// <summary>
    /// Filled in by OnClickedContinueBtn (true, after a successful purchase) or OnClickedEndBtn
    /// (false). SetContinuePopup reads it once IsPause goes false.
    /// </summary>
    public bool iSContinue { get; set; }
    #endregion Public Method

    #region Effect
    public GameObject DangerEffect;
    public TweenAlpha HitEffect;
    public UISprite BlackSprite;
    public GameObject WaveCloudEffect;
    #endregion Effect

    #region UIObject
    public GameObject StageLabelObj;
    public UILabel StageTitleLabe;
    public UILabel StageLabel;
    public GameObject ScoreObj;
    public UISpriteLabel ScroeLabel;
    public UILabel RaidTimeLabel;
    public RaidScoreUI RaidScoreUI;
    public GameObject RaidBossHPBarObj;
    public RaidBossHPBar RaidBossHPBar;
    public RaidClearPlayerInfoUI RaidClearPlayerInfoUI;
    public GameObject SkillBtn;
    public GameObject BombBtn;
    public GameObject HelperBtn;
    public GameObject SecondUnitBtn;
    public BoxCollider SkillCollider;
    public BoxCollider BombCollider;
    public BoxCollider HelperCollider;
    public BoxCollider SecondUnitCollider;
    public GameObject BossTextFrame;
    public UISprite BossTextInSprite;
    public UITexture BossTextInTexture;
    public UILabel BossTextInLabel;
    public Animation TouchArrowAnim;
    public UILabel waveEffectLabel;
    #endregion

    #region Clear
    public Bezier2Curve ClearOutLeftCurve;
    public Bezier2Curve ClearOutRightCurve;
    public Bezier2Curve ClearInCurve;
    /// <summary>
    /// The three grade conditions set by ClearEnumerator. They are passed on to the result screens
    /// after both a win and a loss, and keep their default false until a Story-type clear sets
    /// them.
    /// </summary>
    private bool killAll = false;
    private bool noChange = false;
    private bool bossTime = false;

    /// <summary>
    /// True only for Challenge and PVP, through SetChallenge and SetPVP. Otherwise UpdateScore does
    /// nothing and SetScore has no visible effect.
    /// </summary>
    private bool isShowScore = false;
    /// <summary>
    /// targetScore is where the animated counter is heading, nowScore is the value shown now, and
    /// scoreTargetTime is the time left for the counter to reach the target.
    /// </summary>
    private int targetScore;
    private int nowScore;
    private float scoreTargetTime;
    /// <summary>
    /// A static flag, so other code can check whether the boss text frame is showing without going
    /// through Instance. It is set in enableBossTextFrame and cleared when the queue runs out.
    /// </summary>
    public static bool BossTextCheck = false;
    /// <summary>
    /// A non-generic queue holding BossTextFrameInfo entries. addBossTextFrame adds them and
    /// showBossTextFrame takes them out one per click.
    /// </summary>
    public Queue BossTextFrameQueue = new Queue();
    #endregion


    /// <summary>
    /// The success callback type taken by SendChallengeUpdate.
    /// </summary>
    public delegate void VoidDelNoArg();

    #region Private Method
    /// <summary>
    /// Instance is assigned here rather than in Start, so other components can reach the HUD from
    /// their own Start methods.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        IsPause = false;

        Resources.UnloadUnusedAssets();
    }
    private void OnDestroy()
    {
        Instance = null;
    }
    /// <summary>
    /// The start time for PassedTime is taken here, and the pause menu is hidden before the layout
    /// is set up for the mission type.
    /// </summary>
    private void Start()
    {
        pause.SetActive(false);

        startTime = Time.time;

        // 튜토리얼에 필요한 UI 차단 처리
        if (TutorialUI.TutorialStep == 30)
        {
            // During tutorial step 30 the skill, bomb, helper and second-unit buttons stay
            // visible, but their colliders are turned off so they cannot be tapped.
            SkillCollider.enabled = false;
            BombCollider.enabled = false;
            HelperCollider.enabled = false;
            SecondUnitCollider.enabled = false;
        }

        // Only Challenge, Raid and PVP get extra HUD setup. Every other mission type keeps the
        // default layout.
        if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            SetChallenge();
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
        {
            SetRaid();
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.PVP)
        {
            SetPVP();
        }


        SetString();
    }
    private void SetString()
    {
        waveEffectLabel.text = LanguageData.UIString(LanguageKey.Ingame_WaveEffect_Label);
    }
    /// <summary>
    /// The score counter advances every frame before the key handling, so the counter keeps moving
    /// whether or not Escape is pressed.
    /// </summary>
    private void Update()
    {
        UpdateScore();
        // Escape is ignored while the pause button is disabled. Only Android and the Windows
        // editor are checked, so other platforms never toggle pause from the keyboard. On Android
        // the Back button arrives as KeyCode.Escape.
        if (pauseBtn.enabled)
        {
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) && TutorialUI.TutorialNow() == false)
                {
                    if (false == IsPause)
                    {
                        OnBtnPause();
                    }
                    else
                    {
                        // While the continue popup is open, IsPause is also true. Skipping resume
                        // here leaves that popup's coroutine waiting for one of its own buttons.
                        if (Continue.activeSelf == false)   //conteinue 팝업 활성화가 아니면
                            OnBtnResume();
                    }
                }
            }
            else if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKeyDown(KeyCode.Escape) && TutorialUI.TutorialNow() == false)
                {
                    if (false == IsPause)
                    {
                        OnBtnPause();
                    }
                    else
                    {
                        if (Continue.activeSelf == false)   //conteinue 팝업 활성화가 아니면
                            OnBtnResume();
                    }
                }
            }
        }

    }
    /// <summary>
    /// Disables the button, turns its collider off and dims its sprite to 40% grey, so it can
    /// neither be tapped nor trigger the Escape handling in Update.
    /// </summary>
    public void DisablePauseBtn()
    {
        pauseBtn.enabled = false;
        pauseBtn.collider.enabled = false;
        pauseBtn.GetComponent<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
    }
    /// <summary>
    /// Freezes gameplay by setting timeScale to 0 and shows the pause menu.
    /// </summary>
    public void OnBtnPause()
    {
        // If something else has already frozen time, such as the continue popup, pausing is
        // refused so the pause menu does not stack on top of it.
        if (Time.timeScale == 0)
            return;

        pause.SetActive(true);
        Time.timeScale = 0f;
        IsPause = true;
    }
    /// <summary>
    /// Resets timeScale to 1 no matter what set it to 0.
    /// </summary>
    public void OnBtnResume()
    {
        pause.SetActive(false);
        Time.timeScale = 1f;
        IsPause = false;
    }
    public void OnBtnExit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Returns to the main menu without reporting a result. timeScale has to be 1 before
    /// LoadMainMenu, because its WaitForSeconds runs on scaled time and would never finish while
    /// the game is paused.
    /// </summary>
    public void OnBtnMain()
    {
        GlobalVariables.Instance.DespawnAll();
        GlobalVariables.Continue_Count = 1;
        Time.timeScale = 1f;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
        NetworkManager.PopSendState();
        LoadMainMenu();
    }
    public void SetCoin(int coin)
    {
        star.SetStar(coin);
    }
    /// <summary>
    /// The clear music starts at once, while the chosen coroutine first waits 1.5 seconds. Raids go
    /// to one of two sequences depending on RaidManager.IsClear; all other types use
    /// ClearEnumerator.
    /// </summary>
    public void Clear()
    {
        if (GlobalVariables.Instance.MissionType == MissionType.Raid)
        {
            if (RaidManager.Instance.IsClear)
            {
                StartCoroutine(ClearEnumeratorRaidClear());
            }
            else
            {
                StartCoroutine(ClearEnumeratorRaidTimeover());
            }
        }
        else
        {
            StartCoroutine(ClearEnumerator());
        }
        AudioManager.Instance.stopBGM();
        AudioManager.Instance.playSoundEffect(ClearAudioClip);
    }
    /// <summary>
    /// Plays the raid time-over sequence, then reports the end with fixedRaid false so no finishing
    /// damage is sent.
    /// </summary>
    private IEnumerator ClearEnumeratorRaidTimeover()
    {
        yield return new WaitForSeconds(1.5f);

        Player.Instance.ColliderEffObj.gameObject.SetActive(false);

        // Waits for the whole PlayerPlanes time-over coroutine to finish before reporting, so the
        // result screen does not cut into that animation.
        yield return StartCoroutine(PlayerPlanes.Instance.RaidTimeover());

        SendClear(false);
    }
    /// <summary>
    /// Plays the raid victory sequence: the player returns to the starting position, up to three
    /// top damage dealers (plus the local player if ranked lower) each fly in to show their score,
    /// a burst of random planes passes by, and the clear is then reported.
    /// </summary>
    private IEnumerator ClearEnumeratorRaidClear()
    {
        yield return new WaitForSeconds(1.5f);

        Player.Instance.ColliderEffObj.gameObject.SetActive(false);

        PlayerPlanes.Instance.GoInitialPosition(0.4f);
        yield return new WaitForSeconds(2f);

        _RaidRoom raidRoom = RaidManager.Instance.RaidRoom;
        List<_RaidFriend> playerList = new List<_RaidFriend>();
        playerList.AddRange(raidRoom.PCInfoz.Values);
        // Subtracting a's damage from b's sorts the list from highest to lowest damage. For
        // example, 500, 900, 200 becomes 900, 500, 200.
        playerList.Sort(delegate(_RaidFriend a, _RaidFriend b)
        {
            return (b.nDamage - a.nDamage);
        });

        List<RaidClearPlayerObj> playerObjs = new List<RaidClearPlayerObj>();
        // The top player's damage is the maxScore for every entry, so each score is shown against
        // the best one. The room must hold at least one player, because index 0 is read here.
        int maxScore = playerList[0].nDamage;
        // Ranks 1 to 3 are always added. A lower-ranked entry is added only if it is the local
        // player, keeping its real rank: a local player in fifth place is shown with rank 5.
        for (int i = 0; i < playerList.Count; ++i)
        {
            if (i < 3)
            {
                playerObjs.Add(new RaidClearPlayerObj(i + 1, playerList[i], maxScore));
            }
            else if (playerList[i].nIdx == UserData.Instance.Idx)
            {
                playerObjs.Add(new RaidClearPlayerObj(i + 1, playerList[i], maxScore));
            }
        }

        // Each entry is shown in turn. If no player model loads for its planeIdx, that entry is
        // skipped along with its info panel.
        for (int i = 0; i < playerObjs.Count; ++i)
        {
            GameObject p = ResourceManager.Instance.LoadPlayerModelDirect(playerObjs[i].planeIdx) as GameObject;

            if (p != null)
            {
                GameObject plane = Instantiate(p) as GameObject;
                plane.transform.position = new Vector3(0.4f, 0.5f, 1f);
                plane.transform.localScale = new Vector3(3f, 3f, 3f);

                // A child object placed 0.5 units in front of the plane (toward -z) carries the
                // bullet launcher, so shots come from the nose. It is set up with the card's
                // bullet type at the player's level.
                GameObject gBulletOrigin = new GameObject();
                gBulletOrigin.transform.parent = plane.transform;
                gBulletOrigin.transform.position = plane.transform.position + new Vector3(0f, 0f, -0.5f);
                PlayerBulletLauncher pbl = gBulletOrigin.AddComponent<PlayerBulletLauncher>();
                PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(playerObjs[i].planeIdx);
                pbl.SetBulletType(new PlayerPlaneData(cardData, playerObjs[i].planeLevel));
                // Flies the plane from z = 1 to z = -1.2 over 0.5 seconds. The wait that follows
                // lets the tween finish before firing starts.
                TweenPosition.Begin(plane, 0.5f, new Vector3(0.4f, 0.5f, -1.2f));
                yield return new WaitForSeconds(0.5f);

                // The plane fires while its info panel shows, stays for one second and hides.
                // Firing stops, and the plane flies out to z = -4 and is destroyed after the
                // 0.5-second tween.
                pbl.PlayForce();
                RaidClearPlayerInfoUI.SetInfo(
                    playerObjs[i].rank,
                    playerObjs[i].nickName,
                    playerObjs[i].planeName,
                    playerObjs[i].score,
                    playerObjs[i].maxScore,
                    playerObjs[i].isMe);
                yield return StartCoroutine(RaidClearPlayerInfoUI.Show());
                yield return new WaitForSeconds(1.0f);
                yield return StartCoroutine(RaidClearPlayerInfoUI.Hide());
                pbl.Stop();
                TweenPosition.Begin(plane, 0.5f, new Vector3(0.4f, 0.5f, -4f));
                yield return new WaitForSeconds(0.5f);
                pbl.Stop();

                Destroy(plane);
            }
        }

        // Launches 25 fly-by planes 0.05 seconds apart, about 1.25 seconds in all. Each runs as
        // its own coroutine, so they overlap.
        for (int i = 0; i < 25; ++i)
        {
            StartCoroutine(RandomPlaneEff());
            yield return new WaitForSeconds(0.05f);
        }

        // The 1.3-second wait matches each fly-by's lifetime, so the last planes are gone before
        // the result is sent.
        yield return new WaitForSeconds(1.3f);

        SendClear(true);
    }
    /// <summary>
    /// A decorative fly-by: a random player model appears at a random spot, slides 6 units toward
    /// -z over 1.1 to 1.3 seconds, and is destroyed after 1.3 seconds.
    /// </summary>
    private IEnumerator RandomPlaneEff()
    {
        // The integer overload of Random.Range excludes its upper bound, so model indices 0 to 49
        // are tried. An index with no model produces no plane.
        GameObject p = ResourceManager.Instance.LoadPlayerModelDirect(Random.Range(0, 50)) as GameObject;

        if (p != null)
        {
            GameObject plane = Instantiate(p) as GameObject;

            // x falls between -1.2 and 1.2 and z between 0.5 and 1.5. The end point keeps the same
            // x and y and sits 6 units further toward -z.
            Vector3 InitPos = new Vector3(Random.Range(-1.2f, 1.2f), 0f, Random.Range(0.5f, 1.5f));
            plane.transform.position = InitPos;
            plane.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            Vector3 Finalpos = InitPos + new Vector3(0f, 0f, -6f);
            TweenPosition.Begin(plane, Random.Range(1.1f, 1.3f), Finalpos);

            yield return new WaitForSeconds(1.3f);

            Destroy(plane);
        }
    }

    /// <summary>
    /// The star grade from 0 to 3 set by ClearEnumerator for Story, SpecialMission, HardMission and
    /// Arbeit clears. It is sent as-is in every GameResult call, and stays 0 unless such a clear
    /// has set it.
    /// </summary>
    private int Grade { get; set; }

    /// <summary>
    /// A display snapshot of one raid participant for the clear sequence, built from the room's
    /// _RaidFriend data.
    /// </summary>
    private class RaidClearPlayerObj
    {
        public int rank;
        public int planeIdx;
        public int planeLevel;
        public string nickName;
        public string planeName;
        public int score;
        public int maxScore;
        public bool isMe;
        /// <summary>
        /// rank is the 1-based position in the damage order. The plane level is derived from the
        /// leader card's experience, and isMe compares the entry's idx with the local user's.
        /// </summary>
        public RaidClearPlayerObj(int rank, _RaidFriend raidFriend, int maxScore)
        {
            this.rank = rank;

            int planeIdx = raidFriend.m_LeaderCard.nPlayerCardInfoIdx;
            int exp = raidFriend.m_LeaderCard.nExp;
            this.planeIdx = planeIdx;
            nickName = raidFriend.szNickName;
            PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(planeIdx);
            // If no card data is found for the plane index, planeName stays null.
            if (cardData != null)
            {
                this.planeName = LanguageData.CardName(cardData.nName_Idx);
            }
            planeLevel = GameData.levels.GetLevel(exp);
            score = raidFriend.nDamage;
            this.maxScore = maxScore;
            isMe = (raidFriend.nIdx == UserData.Instance.Idx);
        }
    }
    /// <summary>
    /// One queued boss dialogue page: a texture index for ResourceManager.BossPlaneTexture and the
    /// text shown beside it.
    /// </summary>
    private class BossTextFrameInfo
    {
        public int textureIdx;
        public string textContent;
    }

    /// <summary>
    /// Handles non-raid clears. Challenge first updates its live score. Then the player plane flies
    /// off along a Bezier curve and back in along a second one, Story-type missions are graded, and
    /// SendClear reports the result.
    /// </summary>
    private IEnumerator ClearEnumerator()
    {
        // The Challenge live bonus falls with the number of deaths. For stage index 3: no deaths
        // gives 50*3*10 = 1500, one death gives 600, and two or more give 150. SetScore then
        // animates the counter toward TotalScore.
        if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            int stageIdx = GlobalVariables.Instance.ChallengeStageIdx;

            if (PlayerPlanes.Instance.DeadCount == 0)
            {
                GlobalVariables.Instance.LiveScore = 50 * stageIdx * 10;
            }
            else if (PlayerPlanes.Instance.DeadCount == 1)
            {
                GlobalVariables.Instance.LiveScore = 20 * stageIdx * 10;
            }
            else
            {
                GlobalVariables.Instance.LiveScore = 5 * stageIdx * 10;
            }
            SetScore(GlobalVariables.Instance.TotalScore);
        }

        // The 1.5-second wait runs on scaled time, so it finishes only once the game is unpaused.
        yield return new WaitForSeconds(1.5f);

        Player.Instance.ColliderEffObj.gameObject.SetActive(false);

        Bezier2Curve ClearOutCurve;
        // A plane left of x = 0.3 leaves along the right-hand curve, otherwise along the left-hand
        // one.
        if (Player.Instance.playerPlane.transform.position.x < 0.3f)
            ClearOutCurve = ClearOutRightCurve;
        else
            ClearOutCurve = ClearOutLeftCurve;

        // The offset between the plane and the curve's first point is passed to Init. The loop
        // steps the curve each frame until it ends, so the coroutine finishes only after the exit
        // path does.
        Bezier2Player outPlayer = new Bezier2Player(ClearOutCurve, Player.Instance.playerPlane.transform);
        outPlayer.Init(Player.Instance.playerPlane.transform.position - ClearOutCurve.points[0].point);
        while (!outPlayer.IsEnd())
        {
            outPlayer.Update(Time.deltaTime);
            yield return null;
        }

        // The entry curve is offset by how far the main camera has moved from its base position
        // (0, 3.611, -0.695), so the plane returns relative to the current view.
        Bezier2Player inPlayer = new Bezier2Player(ClearInCurve, Player.Instance.playerPlane.transform);
        Vector3 baseCameraPos = new Vector3(0, 3.611f, -0.695f);
        Vector3 mainCameraPos = Camera.main.transform.position;
        inPlayer.Init(mainCameraPos - baseCameraPos);
        while (!inPlayer.IsEnd())
        {
            inPlayer.Update(Time.deltaTime);
            yield return null;
        }

        // Only these four mission types are graded. For Challenge, PVP and the rest, Grade and the
        // three flags keep their earlier values.
        if (GlobalVariables.Instance.MissionType == MissionType.Story ||
            GlobalVariables.Instance.MissionType == MissionType.SpecialMission ||
            GlobalVariables.Instance.MissionType == MissionType.HardMission ||
            GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            //보스 몹 존재 체크
            int enemyCount = PatternManager.Instance.formationWave.EndCount;

            // 보스 몹 등장 시간 체크
            float clearTime;
            // The boss time is the wave's ClearTime minus startBossAttackTime when that is
            // positive. Otherwise LastBossTime is subtracted instead.
            if (PatternManager.Instance.formationWave.startBossAttackTime > 0)
            {
                clearTime = PatternManager.Instance.formationWave.ClearTime - PatternManager.Instance.formationWave.startBossAttackTime;
            }
            else
            {
                clearTime = PatternManager.Instance.formationWave.ClearTime - PatternManager.Instance.formationWave.LastBossTime;
            }
            DebugEx.LogWarning("<color=#ffff00><b>Boss Clear Time = " + clearTime +  "</b></color>");
            // 보스 몹 등장전 자폭자 횟수
            int changeCount = PlayerPlanes.Instance.ChangeCount;
            // 보스 몹 클리어 기준 시간
            int clearTimeMax = 0;
            // If there is no mission data, clearTimeMax stays 0, so bossTime holds only if
            // clearTime is negative.
            MissionInfozData d = GlobalVariables.Instance.GetMissionInfozData();
            if (d != null)
            {
                clearTimeMax = d.nBossClearTime;
            }

            // Each condition adds one star, so Grade ranges from 0 to 3. For example, killing
            // every enemy and finishing the boss in time, with TotalScore below 1000, gives 2.
            Grade = 0;
            killAll = (enemyCount == 0) ? true : false;
            // The noChange condition is decided by TotalScore alone: 1000 or more counts as met.
            noChange = (GlobalVariables.Instance.TotalScore >= 1000) ? true : false;
            bossTime = (clearTime < clearTimeMax) ? true : false;

            if (killAll) Grade += 1;
            if (noChange) Grade += 1;
            if (bossTime) Grade += 1;
        }

        SendClear();
    }

    /// <summary>
    /// Reports a cleared mission to the server, with a branch for each mission type. Every network
    /// branch shows the loading spinner, and on a failed reply opens a popup that either retries or
    /// goes to the main menu. fixedRaid decides whether a raid end first sends the finishing
    /// damage.
    /// </summary>
    private void SendClear(bool fixedRaid = true)
    {
        float PassiveBonusGhem = PlayerPlanes.Instance.PassiveBonusGhem;
        float PassiveBonusExp = PlayerPlanes.Instance.PassiveBonusExp;
        int killCount = GlobalVariables.Instance.KillCount;
        int killBossCount = GlobalVariables.Instance.BossKill;
        int remainingStar = Player.Instance.Coin;
        
        //팀 헬퍼 정보
        int friendIdx = -1;
        // Defaults sent when no friend helper is set: idx -1, helper type 3 and an empty ID. These
        // are the same values Challenge always sends.
        int teamHelperType = 3;
        string friendID = string.Empty;

        //주인장
        if (GlobalVariables.Instance.FriendHelper != null)
        {
            // The helper's type and ID are sent whenever a helper exists, but its idx only when
            // that helper is on the user's friend list. Otherwise the idx stays -1.
            if (UserData.Instance.IsFriend(GlobalVariables.Instance.FriendHelper.idx))
            {
                friendIdx = GlobalVariables.Instance.FriendHelper.idx;
            }

            teamHelperType = (int)GlobalVariables.Instance.FriendHelperType;
            friendID = GlobalVariables.Instance.FriendHelper.id;
        }

        // The mission name is read before any request is sent, and each branch stores it in
        // GameResultData.
        string missionName = LAUtils.GetMissionName();

        // Story clear. Experience and money are read before the request, so their change after the
        // reply gives the gain shown on the result screen.
        if (GlobalVariables.Instance.MissionType == MissionType.Story)
        {
            LoadingSpinner.Instance.Show();

            int missionIdx = GameData.missions.GetMission(GlobalVariables.Instance.StageId,
                GlobalVariables.Instance.MissionId).nIdx;

            int prevExp = UserData.Instance.Exp;
            int prevMoney = UserData.Instance.Money;
            AnalyticsManager.Play(AnalyticsManager.PlayAction.QuestSuccess, missionIdx.ToString(), false);
            NetworkManager.GameResult(
                missionIdx,                                                             // 임무 인덱스
                Grade,                                                                  // 등급
                killCount,                                                              // 킬수
                killBossCount,                                                          // 보스 킬수
                remainingStar,                                                          // 남은 별
                PassiveBonusGhem,                                                       // 보너스 경드
                PassiveBonusExp,                                                        // 보너스 경험치
                true,                                                                   // Clear 여부 (true-승리 / false-패배)
                friendIdx,                                                              // 대장
                teamHelperType,                                                         // 대장 유형
                friendID,                                                               // 대장 ID
                new NetworkManager.EventHandler((p) =>
                {
                    LoadingSpinner.Instance.Hide();

                    MSGSM_GAME_RESULT result = p as MSGSM_GAME_RESULT;
                    // A reply that is not a game result, or that reports failure, opens the error
                    // popup. Its retry button calls SendClear again with the default fixedRaid,
                    // which has no effect outside raids.
                    if ((result == null) || (result.MSGHeader.bResult == false))
                    {
                        DebugEx.LogError("Fail Game Result : " + result);
                        CommonPopup.Instance.SetPopup(
                                LanguageData.UIString(LanguageKey.Error_Title),
                                LanguageData.UIString(LanguageKey.GameResult_NetworkError_Desc),
                                () =>
                                {
                                    SendClear();
                                }, () =>
                                {
                                    LoadingSpinner.Instance.Hide();
                                    GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
                                    LoadMainMenu();
                                }, false);
                    }
                    else
                    {
                        // Gains are the change in UserData between sending and receiving. For
                        // example, 1200 experience before and 1350 after gives 150.
                        int expGetValue = UserData.Instance.Exp - prevExp;
                        int moneyGetValue = UserData.Instance.Money - prevMoney;

                        // The clear count is read after the reply and passed on to
                        // ShowClearPreQuest.
                        int PrevClearCount = UserData.Instance.ClearCount(missionIdx);

                        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
                        GlobalVariables.Instance.GameResultData =
                         new GameResultData(true, MissionType.Story, missionIdx, missionName, Grade,
                             prevMoney, moneyGetValue, Player.Instance.Coin, prevExp, expGetValue);
                        GlobalVariables.Instance.DespawnAll();
                        // The elapsed time goes in as whole minutes plus the remaining seconds. -1
                        // and 0 fill the last two arguments, where the SpecialMission branch
                        // passes the card-piece idx and amount from the reply.
                        StartCoroutine(ResultUI.ShowClearPreQuest(missionIdx, PrevClearCount, Grade, (int)PassedTime / 60, PassedTime % 60, killAll, noChange, bossTime,
                            expGetValue, moneyGetValue, -1, 0));
                        // The continue count goes back to 1 once the result is accepted, so the
                        // next run's first continue uses the first continue item again.
                        GlobalVariables.Continue_Count = 1;
                        UserData.Instance.ProcTemporaryUserData();
                    }
                })
            );
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission ||
            GlobalVariables.Instance.MissionType == MissionType.HardMission ||
            GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            LoadingSpinner.Instance.Show();

            // SpecialMission, HardMission and Arbeit all report through SpecialMissionIdx, and
            // their results are stored as MissionType.SpecialMission.
            int missionIdx = GlobalVariables.Instance.SpecialMissionIdx;

            int prevExp = UserData.Instance.Exp;
            int prevMoney = UserData.Instance.Money;

            NetworkManager.GameResult(
                missionIdx,                                                             // 임무 인덱스
                Grade,                                                                  // 등급
                killCount,                                                              // 킬수
                killBossCount,                                                          // 보스 킬수
                remainingStar,                                                          // 남은 별
                PassiveBonusGhem,                                                       // 보너스 경드
                PassiveBonusExp,                                                        // 보너스 경험치
                true,                                                                   // Clear 여부 (true-승리 / false-패배)
                friendIdx,                                                              // 대장
                teamHelperType,                                                         // 대장 유형
                friendID,                                                               // 대장 ID
                new NetworkManager.EventHandler((p) =>
                {
                    LoadingSpinner.Instance.Hide();

                    MSGSM_GAME_RESULT result = p as MSGSM_GAME_RESULT;
                    if ((result == null) || (result.MSGHeader.bResult == false))
                    {
                        DebugEx.LogError("Fail Game Result : " + result);
						CommonPopup.Instance.SetPopup(
                            LanguageData.UIString(LanguageKey.Error_Title),
                            LanguageData.UIString(LanguageKey.GameResult_NetworkError_Desc),
                            () =>
                            {
                                SendClear();
                            }, () =>
                            {
                                LoadingSpinner.Instance.Hide();
                                GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
                                LoadMainMenu();
                            }, false);
                    }
                    else
                    {
                        int expGetValue = UserData.Instance.Exp - prevExp;
                        int moneyGetValue = UserData.Instance.Money - prevMoney;

                        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
                        GlobalVariables.Instance.GameResultData =
                         new GameResultData(true, MissionType.SpecialMission, missionIdx, missionName, Grade,
                             prevMoney, moneyGetValue, Player.Instance.Coin, prevExp, expGetValue);
                        GlobalVariables.Instance.DespawnAll();
                        // Unlike Story, the previous clear count is passed as a fixed 1, and the
                        // card-piece reward from the reply is passed on.
                        StartCoroutine(ResultUI.ShowClearPreQuest(missionIdx, 1, Grade, (int)PassedTime / 60, PassedTime % 60, killAll, noChange, bossTime,
                            expGetValue, moneyGetValue, result.m_Data.nCardPieceIdx, result.m_Data.nCardPieceAmount));
                        GlobalVariables.Continue_Count = 1;
                        UserData.Instance.ProcTemporaryUserData();
                    }
                })
            );
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
        {
            LoadingSpinner.Instance.Show();
            int raidInfoIdx = GlobalVariables.Instance.RaidInfoIdx;
            int raidRoomIdx = GlobalVariables.Instance.RaidRoomIdx;
            int prevExp = UserData.Instance.Exp;
            int prevMoney = UserData.Instance.Money;

            // On a normal raid clear, the damage sent is one more than what the boss has left. For
            // example, BossHP 10000 with 9500 already dealt sends 501. Time-over and retries skip
            // this.
            if (fixedRaid)
            {
                RaidManager.Instance.SendDamage((int)RaidManager.BossHP - RaidManager.currentDamage + 1);
            }

            // The raid end carries RaidManager.IsClear as the outcome, with false passed in the
            // next position.
            NetworkManager.RaidEnd(raidInfoIdx, raidRoomIdx, killCount, remainingStar, PassiveBonusGhem, PassiveBonusExp,
                RaidManager.Instance.IsClear,
                false, // Clear 여부 (true-승리 / false-패배)
                friendIdx, // 대장
                new NetworkManager.EventHandler((p) =>
                {
                    LoadingSpinner.Instance.Hide();

                    MSGSM_Raid_End result = p as MSGSM_Raid_End;
                    if ((result == null) || (result.MSGHeader.bResult == false))
                    {
                        DebugEx.LogError("Fail Raid End : " + result);
                        CommonPopup.Instance.SetPopup(
                                LanguageData.UIString(LanguageKey.Error_Title),
                                LanguageData.UIString(LanguageKey.GameResult_NetworkError_Desc),
                                () =>
                                {
                                    SendClear(false);
                                }, () =>
                                {
                                    LoadingSpinner.Instance.Hide();

                                    GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
                                    LoadMainMenu();
                                }, false);
                    }
                    else
                    {
                        // Result data and the result panel are set only when the raid boss was
                        // cleared. A time-over returns to the raid room panel instead. Both cases
                        // show ShowClearRaid with the money gained.
                        if (RaidManager.Instance.IsClear)
                        {
                            int expGetValue = UserData.Instance.Exp - prevExp;
                            int moneyGetValue = UserData.Instance.Money - prevMoney;

                            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
                            GlobalVariables.Instance.GameResultData =
                                new GameResultData(true, MissionType.Raid, raidInfoIdx, missionName, 0,
                                    prevMoney, moneyGetValue, Player.Instance.Coin, prevExp, expGetValue);
                        }
                        else
                        {
                            // No GameResultData is written here, so the raid room is the panel
                            // shown after a time-over.
                            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_RAID_ROOM;
                        }
                        GlobalVariables.Instance.DespawnAll();
                        StartCoroutine(ResultUI.ShowClearRaid(GlobalVariables.Instance.TotalScore, UserData.Instance.Money - prevMoney));
                        GlobalVariables.Continue_Count = 1;
                    }
                })
            );
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            LoadingSpinner.Instance.Show();

            // Challenge clear. The mission index comes from the challenge stage and mission pair,
            // and no helper data is sent.
            MissionInfozData data = GameData.missions.GetChallengeMission(GlobalVariables.Instance.ChallengeStageIdx, GlobalVariables.Instance.ChallengeMissionIdx);
            int missionIdx = data.nIdx;

            int prevExp = UserData.Instance.Exp;
            int prevMoney = UserData.Instance.Money;

            AnalyticsManager.Play(AnalyticsManager.PlayAction.ChallengeSuccess, (UserData.Instance.ChallengeStage + 1).ToString(), false);
            NetworkManager.GameResult(
                missionIdx,                                                             // 임무 인덱스
                Grade,                                                                  // 등급
                killCount,                                                              // 킬수
                killBossCount,                                                          // 보스 킬수
                remainingStar,                                                          // 남은 별
                PassiveBonusGhem,                                                       // 보너스 경드
                PassiveBonusExp,                                                        // 보너스 경험치
                true,                                                                   // Clear 여부 (true-승리 / false-패배)
                -1,                                                                     // 대장
                3,                                                                      // 대장 유형
                string.Empty,                                                           // 대장 ID
                new NetworkManager.EventHandler((p) =>
                {
                    LoadingSpinner.Instance.Hide();

                    MSGSM_GAME_RESULT result = p as MSGSM_GAME_RESULT;
                    if ((result == null) || (result.MSGHeader.bResult == false))
                    {
                        DebugEx.LogError("Fail Game Result : " + result);
                        CommonPopup.Instance.SetPopup(
                                LanguageData.UIString(LanguageKey.Error_Title),
                                LanguageData.UIString(LanguageKey.GameResult_NetworkError_Desc),
                                () =>
                                {
                                    SendClear();
                                }, () =>
                                {
                                    LoadingSpinner.Instance.Hide();
                                    GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
                                    LoadMainMenu();
                                }, false);
                    }
                    else
                    {
                        // Only after GameResult succeeds are the challenge stage (advanced by one,
                        // at wave 0) and the card states saved. The result screen is built inside
                        // that second call's success callback.
                        SendChallengeUpdate(UserData.Instance.ChallengeStage + 1, 0, () =>
                        {
                            int expGetValue = UserData.Instance.Exp - prevExp;
                            int moneyGetValue = UserData.Instance.Money - prevMoney;
                            GlobalVariables.Instance.GameResultData =
                                new GameResultData(true, MissionType.Challenge, missionIdx, missionName, Grade,
                                    prevMoney, moneyGetValue, Player.Instance.Coin, prevExp, expGetValue);
                            GlobalVariables.Instance.DespawnAll();
                            UserData.Instance.ProcTemporaryUserData();
                            StartCoroutine(ResultUI.ShowClearChallengePreStep(GlobalVariables.Instance.TotalScore, moneyGetValue,
                                GlobalVariables.ChallengeStage, Grade));
                        });
                    }
                })
            );
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Tutorial)
        {
            // The tutorial makes no server call: the stage is despawned and loaded again.
            GlobalVariables.Instance.DespawnAll();
            ResourceManager.Instance.ReLoadStage();
        }
    }
    /// <summary>
    /// Saves challenge progress: the state of each card, the per-stage scores with this stage
    /// replaced, and the best total. successDel runs only once the server accepts the update.
    /// </summary>
    public void SendChallengeUpdate(int stageNum, int waveNum, VoidDelNoArg successDel)
    {
        List<_ChallengeCard> _challengeCards = new List<_ChallengeCard>();
        List<int> cardIdxs = new List<int>();
        // Planes taking part in this run report their live SP and HP. A plane with no PlaneData is
        // skipped, and one missing from ChallengeUserCards is only logged.
        for (int i = 0; i < PlayerPlanes.Instance.planes.Length; ++i)
        {
            var playerPlane = PlayerPlanes.Instance.planes[i];
            var playerPlaneBtn = PlayerPlanes.Instance.btns[i];
            if (playerPlane.PlaneData == null)
                continue;
            
            // The cards are stored by plane Idx, and cardIdxs records which card infos have
            // already been sent.
            if (UserData.Instance.ChallengeUserCards.ContainsKey(playerPlane.Idx))
            {
                var userChallenge = UserData.Instance.ChallengeUserCards[playerPlane.Idx];
                _ChallengeCard _challengeCard = new _ChallengeCard();
                _challengeCard.nIdx = userChallenge.Idx;
                _challengeCard.nPlayerCardInfoIdx = userChallenge.CardInfoIdx;
                _challengeCard.nSP = playerPlaneBtn.SkillEnergy;
                _challengeCard.nHP = (int)playerPlane.CurHP;

                _challengeCards.Add(_challengeCard);
                cardIdxs.Add(userChallenge.CardInfoIdx);
            }
            else
            {
                DebugEx.LogError("There is no userCard in userdata");
            }
        }

        // Cards not flown this run are sent with their stored SP and HP, so the server gets every
        // challenge card exactly once, matched by CardInfoIdx.
        foreach (var userChallenge in UserData.Instance.ChallengeUserCards.Values)
        {
            if (cardIdxs.Contains(userChallenge.CardInfoIdx))
                continue;
            
            _ChallengeCard _challengeCard = new _ChallengeCard();
            _challengeCard.nIdx = userChallenge.Idx;
            _challengeCard.nPlayerCardInfoIdx = userChallenge.CardInfoIdx;
            _challengeCard.nSP = userChallenge.SP;
            _challengeCard.nHP = userChallenge.HP;

            _challengeCards.Add(_challengeCard);
            cardIdxs.Add(userChallenge.CardInfoIdx);
        }

        int clearScore = GlobalVariables.Instance.TotalScore;
        int stage = UserData.Instance.ChallengeStage;

        // The score list is copied before this stage's slot is overwritten, so UserData is left
        // untouched. The stored stage is 1-based, so stage 3 writes index 2.
        List<int> cScores = new List<int>(UserData.Instance.ChallengeScores);
        cScores[stage - 1] = clearScore;

        // Adds up stages 1 through the current one. For example, scores [1000, 2000, 500] with a
        // clear of 1800 become [1000, 2000, 1800], for a total of 4800.
        int totalCScore = 0;
        for (int i = 0; i < stage; i++)
        {
            totalCScore += cScores[i];
        }

        // Paired with the PopSendState calls made elsewhere before requests. Here it comes before
        // UpdateRank and ChallengeUpdate.
        NetworkManager.PopSendState();

        int maxCScore = UserData.Instance.ChallengeBestScore;
        // The rank is updated only when the new total beats the stored best, and the reply to that
        // update is ignored. ChallengeUpdate always gets the higher of the two.
        if (totalCScore > maxCScore)
        {
            maxCScore = totalCScore;

            NetworkManager.UpdateRank(
               UserData.Instance.ChallengeInfoKey,
               maxCScore,
               new NetworkManager.EventHandler((p2) =>
               {
               }));
        }

        NetworkManager.ChallengeUpdate(
             UserData.Instance.ChallengeInfoKey,
             stageNum,
             waveNum,
             maxCScore,
             cScores,
             _challengeCards,
             new NetworkManager.EventHandler((p) =>
             {
                 MSGSM_ChallengeMissionUpdate result = p as MSGSM_ChallengeMissionUpdate;
                 if ((result == null) || (result.MSGHeader.bResult == false))
                 {
                     DebugEx.LogError("Fail Challenge Update : " + result);
                     CommonPopup.Instance.SetPopup(
                             LanguageData.UIString(LanguageKey.Error_Title),
                             LanguageData.UIString(LanguageKey.GameResult_NetworkError_Desc),
                             () =>
                             {
                                 // Retrying rebuilds the card list and score totals from the
                                 // current state with the same stage, wave and callback.
                                 SendChallengeUpdate(stageNum, waveNum, successDel);
                             }, () =>
                             {
                                 LoadingSpinner.Instance.Hide();
                                 GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
                                 LoadMainMenu();
                             }, false);
                 }
                 else
                 {
                     successDel();
                 }
             })
         );
    }
    /// <summary>
    /// Handles a loss. Tutorial missions go straight back to the main menu. Otherwise the mission
    /// index and name are resolved for the type, the defeat is reported where the type needs it,
    /// and the defeat screen starts. Its retry path calls Fail again, so the fail sound plays again
    /// on each retry.
    /// </summary>
    public void Fail()
    {
        AudioManager.Instance.stopBGM();
        AudioManager.Instance.playSoundEffect(FailAudioClip);
        float PassiveBonusGhem = PlayerPlanes.Instance.PassiveBonusGhem;
        float PassiveBonusExp = PlayerPlanes.Instance.PassiveBonusExp;

        // A failed tutorial mission sets TutorialStep to 3, reports nothing and reloads the main
        // menu.
        if (TutorialUI.IsTutorialMission())
        {
            GlobalVariables.Instance.DespawnAll();
            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
            TutorialUI.TutorialStep = 3;
            NetworkManager.PopSendState();
            Instance.LoadMainMenu();
            return;
        }

        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
        MissionType type = GlobalVariables.Instance.MissionType;
        string missionName = string.Empty;
        int missionIdx = 0;
        // Each type has its own source for the mission index and display name. An unknown type is
        // logged and keeps index 0 with an empty name.
        switch (type)
        {
            case MissionType.Story:
                {
                    missionIdx = GameData.missions.GetMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId).nIdx;
                    missionName = LAUtils.GetMissionName();
                    break;
                }
            case MissionType.SpecialMission:
                {
                    missionIdx = GlobalVariables.Instance.SpecialMissionIdx;
                    MissionInfozData data = GameData.missions.GetMission(missionIdx);
                    missionName = LanguageData.UIString(string.Format(LanguageKey.SpecialMission_x_y, data.nStageNum, data.nMissionNum));
                    break;
                }
            case MissionType.HardMission:
            case MissionType.Arbeit:
                {
                    missionIdx = GlobalVariables.Instance.SpecialMissionIdx;
                    missionName = LAUtils.GetMissionName();
                    break;
                }
            case MissionType.Raid:
                {
                    missionIdx = GlobalVariables.Instance.RaidInfoIdx;
                    missionName = LanguageData.raidName(GlobalVariables.Instance.RaidInfoIdx);
                    break;
                }
            case MissionType.RVR:
                {
                    missionIdx = GlobalVariables.Instance.RVRNodeIdx;
                    missionName = string.Format(LanguageData.UIString(LanguageKey.RVR_MissionName_Format), LanguageData.UIString(string.Format(LanguageKey.RVR_NodeName_x, GlobalVariables.Instance.RVRNodeIdx)));
                    break;
                }
            case MissionType.Challenge:
                {
                    missionIdx = GameData.missions.GetChallengeMission(GlobalVariables.Instance.ChallengeStageIdx, GlobalVariables.Instance.ChallengeMissionIdx).nIdx;
                    missionName = string.Empty;
                    break;
                }
            case MissionType.PVP:
                {
                    missionIdx = GlobalVariables.Instance.PVPStageId;
                    missionName = LanguageData.UIString(LanguageKey.PVP_Title_Label);
                    break;
                }
            default:
                {
                    DebugEx.LogError("unknown mission type");
                    break;
                }
        }

        // Story-type defeats report kills, boss kills and stars as 0 with a clear flag of false.
        // Grade and the condition flags are sent as they stand.
        if (GlobalVariables.Instance.MissionType == MissionType.Story || GlobalVariables.Instance.MissionType == MissionType.SpecialMission
            || GlobalVariables.Instance.MissionType == MissionType.HardMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            // Experience and money gains in the stored result are 0, and the current totals are
            // recorded as the previous values.
            NetworkManager.GameResult(
                missionIdx,     // 임무 인덱스
                Grade,   // 등급
                0,              // 킬수
                0,              // 보스 킬수          
                0,              // 남은 별
                PassiveBonusGhem,            // 보너스 경드
                PassiveBonusExp,            // 보너스 경험치
                false,          // Clear 여부 (true-승리 / false-패배)
                -1,             // 대장
                3,              // 대장 유형
                string.Empty,   // 대장 ID
                new NetworkManager.EventHandler((p) =>
                {
                    LoadingSpinner.Instance.Hide();

                    MSGSM_GAME_RESULT result = p as MSGSM_GAME_RESULT;
                    if ((result == null) || (result.MSGHeader.bResult == false))
                    {
                        DebugEx.LogError("Fail Game Result : " + result);
						CommonPopup.Instance.SetPopup(
                            LanguageData.UIString(LanguageKey.Error_Title),
                            LanguageData.UIString(LanguageKey.GameResult_NetworkError_Desc),
                            () =>
                            {
                                // The retry button runs the whole Fail method again, including its
                                // sounds and the mission lookup.
                                Fail();
                            }, () =>
                            {
                                LoadingSpinner.Instance.Hide();
                                GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
                                LoadMainMenu();
                            }, false);
                    }
                    else
                    {
                        GlobalVariables.Instance.GameResultData =
                          new GameResultData(false, type, missionIdx, missionName, 0,
                              UserData.Instance.Money, 0, 0, UserData.Instance.Exp, 0);
                        GlobalVariables.Instance.DespawnAll();
                        StartCoroutine(ResultUI.ShowDeafeatQuest(missionIdx, Grade, (int)PassedTime / 60, PassedTime % 60, killAll, noChange, bossTime));
                        GlobalVariables.Continue_Count = 1;
                        UserData.Instance.ProcTemporaryUserData();
                    }
                })
            );
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
        {
            int raidInfoIdx = GlobalVariables.Instance.RaidInfoIdx;
            int raidRoomIdx = GlobalVariables.Instance.RaidRoomIdx;

            // A raid defeat still sends one point of damage before the raid end request.
            RaidManager.Instance.SendDamage(1);

            // The defeat passes false for the outcome, true for the second flag, and -1 for the
            // helper.
            NetworkManager.RaidEnd(raidInfoIdx, raidRoomIdx, 0, 0, PassiveBonusGhem, PassiveBonusExp,
               false, // Clear 여부 (true-승리 / false-패배)
               true, // 소모 여부
               -1, // 대장 투입 안함
                new NetworkManager.EventHandler((p) =>
                {
                    LoadingSpinner.Instance.Hide();
                    
                    MSGSM_Raid_End result = p as MSGSM_Raid_End;
                    if ((result == null) || (result.MSGHeader.bResult == false))
                    {
                        DebugEx.LogError("Fail Raid End : " + result);
                        CommonPopup.Instance.SetPopup(
                                LanguageData.UIString(LanguageKey.Error_Title),
                                LanguageData.UIString(LanguageKey.GameResult_NetworkError_Desc),
                                () =>
                                {
                                    Fail();
                                }, () =>
                                {
                                    LoadingSpinner.Instance.Hide();
                                    GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
                                    LoadMainMenu();
                                }, false);
                    }
                    else
                    {
                        GlobalVariables.Instance.GameResultData =
                         new GameResultData(false, type, missionIdx, missionName, 0,
                             UserData.Instance.Money, 0, 0, UserData.Instance.Exp, 0);
                        GlobalVariables.Instance.DespawnAll();
                        StartCoroutine(ResultUI.ShowDefeatRaid(GlobalVariables.Instance.TotalScore));
                        GlobalVariables.Continue_Count = 1;
                    }
                })
            );
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.PVP)
        {
            // The PVP score is written into the shared PVP mission record before it is sent. The
            // result screen starts at once without waiting for the reply, which is only checked by
            // ASSERT.
            GlobalVariables.PVPMission.nScore = GlobalVariables.Instance.TotalScore;
            int killBoss = GlobalVariables.Instance.BossKill;

            // Every send state is popped here, where other paths pop only one.
            NetworkManager.PopAllSendState();
            NetworkManager.PVPResult(
                GlobalVariables.PVPMission,
                killBoss,
                new NetworkManager.EventHandler((p) =>
                {
                    MSGSM_PVP_Result result = p as MSGSM_PVP_Result;
                    ASSERT(result != null && result.MSGHeader.bResult, "PVPResult Failed");
                })
            );


            // The selected PVP tab decides which recent-games list is flagged for refresh: tab 0
            // sets recentGame_Req, any other tab sets recentGame_Acc.
            if (PVPPanel.SelectedTab == 0)
            {
                PVPPanel.recentGame_Req = true;
            }
            else
            {
                PVPPanel.recentGame_Acc = true;
            }

            GlobalVariables.Instance.DespawnAll();
            StartCoroutine(ResultUI.ShowResultPVP(GlobalVariables.PVPMission.nScore, (int)PassedTime / 60, PassedTime % 60, 0, 0));
        }
        else
        {
            // Every remaining type, Challenge and RVR included, ends here. There is no server
            // call, and the challenge defeat screen shows TotalScore.
            GlobalVariables.Instance.GameResultData =
              new GameResultData(false, type, missionIdx, missionName, 0,
                  UserData.Instance.Money, 0, 0, UserData.Instance.Exp, 0);
            GlobalVariables.Instance.DespawnAll();
            StartCoroutine(ResultUI.ShowDefeatChallenge(GlobalVariables.Instance.TotalScore));
        }
    }

    /// <summary>
    /// Both effect methods check the current state first, so repeated calls do not reactivate or
    /// deactivate the object.
    /// </summary>
    public void PlayDangerEffect()
    {
        if (!DangerEffect.activeSelf)
            DangerEffect.SetActive(true);
    }
    public void StopDangerEffect()
    {
        if (DangerEffect.activeSelf)
            DangerEffect.SetActive(false);
    }

    public void PlayHitEffect()
    {
        // Rewinding before playing restarts the hit fade even if the last one is still running.
        HitEffect.ResetToBeginning();
        HitEffect.PlayForward();
    }

    #region LoadMainMenu
    public void LoadMainMenu()
    {
        StartCoroutine(LoadMainMenuEnumerator());
    }
    /// <summary>
    /// Pauses the player and forces a garbage collection, then waits 0.7 seconds on scaled time
    /// before asking ResourceManager for the main menu scene. timeScale must be above 0 for that
    /// wait to end.
    /// </summary>
    private IEnumerator LoadMainMenuEnumerator()
    {
        Player.Instance.Pause();
        System.GC.Collect();

        yield return new WaitForSeconds(0.7f);

        ResourceManager.Instance.LoadMainMenuScene();
    }
    #endregion // LoadMainMenu

    public void ShowBlackSprite()
    {
        BlackSprite.gameObject.SetActive(true);
    }
    public void HideBlackSprite()
    {
        BlackSprite.gameObject.SetActive(false);
    }
    public void PlayWaveCloudEffect()
    {
        // The object is activated before its Animation is played, and when stopping, the animation
        // is stopped before the object is hidden.
        WaveCloudEffect.SetActive(true);
        WaveCloudEffect.animation.Play();
    }
    public void StopWaveCloudEffect()
    {
        WaveCloudEffect.animation.Stop();
        WaveCloudEffect.SetActive(false);
    }

    /// <summary>
    /// Turns on the score counter and stage label for Challenge, then resets the counter to zero.
    /// </summary>
    public void SetChallenge()
    {
        isShowScore = true;

        StageLabelObj.SetActive(true);
        StageTitleLabe.text = LanguageData.UIString(LanguageKey.Ingame_ChallengeStage_Label);
        ScoreObj.SetActive(true);

        // Shows progress as current stage over last stage. For example, stage 3 of 10 reads "3 /
        // 10".
        StageLabel.text = string.Format("{0} / {1}", UserData.Instance.ChallengeStage, GlobalVariables.ChallengeStageEnd);
        InitScore();
    }
    /// <summary>
    /// Raids show the boss HP bar and a timer label, which starts blank until the first SetTime
    /// call.
    /// </summary>
    public void SetRaid()
    {
        RaidBossHPBar.gameObject.SetActive(true);
        RaidBossHPBar.Init();

        RaidTimeLabel.text = string.Empty;
        RaidTimeLabel.gameObject.SetActive(true);
    }
    public void SetPVP()
    {
        isShowScore = true;
        ScoreObj.SetActive(true);
        InitScore();
    }
    /// <summary>
    /// Resets the target, the shown value and the remaining time together, so UpdateScore stays
    /// idle until SetScore is called.
    /// </summary>
    private void InitScore()
    {
        targetScore = 0;
        nowScore = 0;
        scoreTargetTime = 0;
        SetScoreLabel(0);
    }

    /// <summary>
    /// Starts a new 0.5-second count toward score, from whatever value is shown now. A call during
    /// a running count retargets it.
    /// </summary>
    public void SetScore(int score)
    {
        scoreTargetTime = 0.5f;
        targetScore = score;
    }
    /// <summary>
    /// Each frame, moves the shown score by the share of the remaining gap matching the share of
    /// remaining time used. Once a frame is longer than the time left, it jumps straight to the
    /// target.
    /// </summary>
    private void UpdateScore()
    {
        if (!isShowScore)
            return;

        if (scoreTargetTime <= 0)
            return;

        // For example, counting from 0 to 1000 with 0.5 seconds left and a 0.1-second frame gives
        // 0.2 of 1000, so 200 is shown and 0.4 seconds remain. The next 0.1-second frame adds 0.25
        // of 800, giving 400.
        float dt = Time.deltaTime;
        if (dt > scoreTargetTime)
        {
            scoreTargetTime = 0f;
            nowScore = targetScore;
        }
        else
        {
            float percent = dt / scoreTargetTime;
            int amount = Mathf.RoundToInt((targetScore - nowScore) * percent);

            nowScore += amount;
            scoreTargetTime -= dt;
        }

        SetScoreLabel(nowScore);
    }
    private void SetScoreLabel(int score)
    {
        // The label has seven digits, so anything from 10,000,000 up is shown as 9999999. Smaller
        // values are zero-padded: 12345 becomes "0012345".
        if (score >= 10000000)
        {
            score = 9999999;
        }

        ScroeLabel.SetText(string.Format("{0:0000000}", score));
    }
    /// <summary>
    /// Formats seconds as m:ss on the raid timer. 125 becomes "2:05" and negative values show
    /// "0:00". The label is rewritten only when the whole-second value changes.
    /// </summary>
    public void SetTime(int time)
    {
        if (time < 0)
        {
            time = 0;
        }

        if (this.time != time)
        {
            this.time = time;

            int min = time / 60;
            int sec = time % 60;

            RaidTimeLabel.text = string.Format("{0}:{1:00}", min, sec);
        }
    }

    /// <summary>
    /// Only logs an error when the condition is false; execution carries on.
    /// </summary>
    private void ASSERT(bool b, string message)
    {
        if (!b)
        {
            DebugEx.LogError(message);
        }
    }

    /// <summary>
    /// Queues one boss dialogue page. Nothing is shown until enableBossTextFrame is called.
    /// </summary>
    public void addBossTextFrame(int textureIdx, string textContent)
    {
        BossTextFrameInfo bossTextFrameInfo = new BossTextFrameInfo();

        bossTextFrameInfo.textureIdx = textureIdx;
        bossTextFrameInfo.textContent = textContent;
        BossTextFrameQueue.Enqueue(bossTextFrameInfo);
    }
    /// <summary>
    /// Sets BossTextCheck, shows the first queued page and opens the frame with its touch-arrow
    /// animation, then pauses the player, the pattern manager and the background. These stay paused
    /// until the queue is used up.
    /// </summary>
    public void enableBossTextFrame()
    {
        BossTextCheck = true;
        showBossTextFrame();
        BossTextFrame.SetActive(true);
        TouchArrowAnim.Play("Tutorial_touchArrow");
        Player.Instance.Pause();
        PatternManager.Instance.Pause();
        BackgroundManager.Instance.Pause();
    }
    /// <summary>
    /// Shows the next queued page. When none are left, it clears BossTextCheck and closes the frame
    /// through disableBossTextFrame.
    /// </summary>
    public void showBossTextFrame()
    {
        BossTextFrameInfo bossTextFrameInfo = new BossTextFrameInfo();

        if (BossTextFrameQueue.Count == 0)
        {
            BossTextCheck = false;
            disableBossTextFrame();
            return;
        }

        bossTextFrameInfo = (BossTextFrameInfo)BossTextFrameQueue.Dequeue(); ;
        BossTextInTexture.mainTexture = ResourceManager.Instance.BossPlaneTexture(bossTextFrameInfo.textureIdx);
        BossTextInLabel.text = bossTextFrameInfo.textContent;
    }
    /// <summary>
    /// Resumes everything paused in enableBossTextFrame and calls UseWingman on the player planes.
    /// </summary>
    public void disableBossTextFrame()
    {
        BossTextFrame.SetActive(false);
        Player.Instance.Resume();
        PatternManager.Instance.Resume();
        PlayerPlanes.Instance.UseWingman();
        BackgroundManager.Instance.Resume();
    }
    public void OnClickedBossTextFrame()
    {
        showBossTextFrame();
    }

    /// <summary>
    /// Reports whether the boss text frame is showing, based on the static BossTextCheck.
    /// </summary>
    public bool TutorialNow()
    {
        if (BossTextCheck == true)
            return true;
        return false;
    }

    /// <summary>
    /// Shows the continue offer, priced by the shop item for the current Continue_Count, and
    /// freezes time. It then waits frame by frame until one of the popup's buttons clears IsPause.
    /// A purchase restarts the player planes; declining plays the game-over voice and kills the
    /// player.
    /// </summary>
    public IEnumerator SetContinuePopup()
    {
        ShopInfozData data = GameData.shops.GetContinueItem(GlobalVariables.Continue_Count);
        ContinueBtnLabel.text = string.Format(LanguageData.UIString(LanguageKey.Ingame_Continue), data.nBuyValue);
        UserCashLabel.text = UserData.Instance.Cash.ToString();
        Continue.SetActive(true);
        Time.timeScale = 0f;
        IsPause = true;

        // The frame-by-frame yield keeps polling while timeScale is 0, because yield return null
        // does not depend on scaled time.
        while (IsPause)
        {
            yield return null;
        }

        // timeScale is set back to 1 on both paths before the player either continues or dies.
        if (iSContinue)
        {
            Continue.SetActive(false);
            Time.timeScale = 1f;
            PlayerPlanes.Instance.ContinueStart();
        }
        else
        {
            Continue.SetActive(false);
            Time.timeScale = 1f;
            Player.Instance.PlayGameOverVoiceSound();
            // 죽기
            Player.Instance.CallDeadF();
        }

        yield return null;
    }

    /// <summary>
    /// Buys the continue item. The item id moves up one per continue: with a Continue_Count of 1 it
    /// is FirstContinueGame, with 2 the next id.
    /// </summary>
    public void OnClickedContinueBtn()
    {
        NetworkManager.PopSendState();
        LoadingSpinner.Instance.Show();
        NetworkManager.BuyItem(ShopGameData.FirstContinueGame + GlobalVariables.Continue_Count - 1, true, new NetworkManager.EventHandler((p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_SHOP_BUY_ITEM result = p as MSGSM_SHOP_BUY_ITEM;
            // A failed purchase changes nothing, so the popup stays open and SetContinuePopup
            // keeps waiting.
            if (result == null || result.MSGHeader.bResult == false)
            {
            }
            else
            {
                if (UserData.Instance.Items.Count < 0)
                {
                    DebugEx.LogError("Shop Item Count Error");
                    return;
                }

                // Setting iSContinue before clearing IsPause ensures that SetContinuePopup, which
                // checks IsPause each frame, reads the continue choice once it moves on.
                iSContinue = true;
                IsPause = false;
                GlobalVariables.Continue_Count++;
                // Pairs with the PopSendState made at the start of the purchase.
                NetworkManager.PushSendState(false);
            }
        }));
    }
    /// <summary>
    /// Declining the continue lets SetContinuePopup move on to the death path.
    /// </summary>
    public void OnClickedEndBtn()
    {
        iSContinue = false;
        IsPause = false;
    }
    /// <summary>
    /// Only InstantShield is handled, by setting its timer to 0. Other item ids are ignored.
    /// </summary>
    public void RemoveItemEffect(int itemID)
    {
        switch (itemID)
        {
            case (int)IngameItem.InstantShield:
                ItemTimes.UpdateItem(ItemTimeUI.Key.InstantShield, 0);
                break;
        }
    }
    #endregion // Private Method
}
