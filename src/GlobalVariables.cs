using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State that lives across scenes: the mission being played and its deck, the scores of the
/// running game, the in-game prefabs and the fixed numbers of the game. One object, kept across
/// scene loads, made by CheckExist or on first use of Instance.
/// </summary>
public class GlobalVariables : MonoBehaviour
{
    private static GlobalVariables instance;

    public static GlobalVariables Instance
    {
        get
        {
            CheckExist();
            return instance;
        }
    }

    /// <summary>
    /// Makes the object when there is none yet.
    /// </summary>
    public static void CheckExist()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("GlobalVariables");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<GlobalVariables>();
        }
    }

    #region Fixed numbers
    /// <summary>Cards of one deck; the in-game arrays have one more slot, for the helper.</summary>
    public const int CardCountInDeck = 5;
    public const int CardMaxInFormation = 5;
    /// <summary>Planes of a game: the deck and the helper's plane.</summary>
    public const int CardMaxInGame = CardCountInDeck + 1;
    /// <summary>Saved decks ("Deck0" to "Deck4").</summary>
    public const int DeckCount = 5;
    public const int MaxStar = 5;
    public const int MaxSetDeckEffect = 3;

    public const int ChallengeStageStart = 1;
    public const int ChallengeStageEnd = 10;

    /// <summary>Player rank from which each mode opens.</summary>
    public const int RankEnableRaid = 10;
    public const int RankEnableChallenge = 15;
    public const int RankEnablePvP = 20;

    /// <summary>Seconds a card is held before its info opens.</summary>
    public const float LongTapTime = 0.5f;

    /// <summary>
    /// A server whose last keep-alive is this many milliseconds or more behind the server time
    /// counts as down.
    /// </summary>
    public const long validServerTimeGap = 60000;

    public static readonly Color DefaultColor = Color.white;
    public static readonly Color SelectColor = new Color(1f, 0.85f, 0.2f);
    public static readonly Color DisableColor = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>Last stage of the story.</summary>
    public static int StageMax
    {
        get { return GameData.missions != null ? GameData.missions.StageMax : 0; }
    }
    #endregion

    #region Shared between scenes
    /// <summary>Area of this build, one of the AreaCode strings.</summary>
    public static string areaCode = AreaCode.JP;

    /// <summary>Raid server of the room being entered; empty and 0 when there is none.</summary>
    public static string IP = string.Empty;
    public static int Port = 0;

    public static bool bIsLogined = false;

    /// <summary>Result level of the last special upgrade.</summary>
    public static int UpgradeResult = 0;

    /// <summary>Continue bought next in this game; the first is 1.</summary>
    public static int Continue_Count = 1;

    /// <summary>First chat index the chat box has not shown; -1 asks for the latest.</summary>
    public static int lastChatIdxForChatBox = -1;

    /// <summary>Tab the shop opens on; the shop sets it back to cash once it has opened.</summary>
    public static ShopPanel.eShopType InitShopTab = ShopPanel.eShopType.eCash;

    /// <summary>Challenge stage chosen on the challenge map.</summary>
    public static int ChallengeStage = ChallengeStageStart;

    /// <summary>Set while a gacha result has a high star card, which holds back the gacha offer.</summary>
    public static bool Check_nStar = false;

    /// <summary>The PVP match being played, sent back with its score.</summary>
    public static _PVPMission PVPMission = new _PVPMission();
    /// <summary>The opponent shown on the PVP result.</summary>
    public static PVPInfo pvpinfo = new PVPInfo();
    #endregion

    #region Mission being played
    public MissionType MissionType = MissionType.Story;
    public int StageId = 0;
    public int MissionId = 0;
    public int SpecialMissionIdx = 0;
    public string SpecialQuestStageName = string.Empty;
    /// <summary>Stage rules of a hard mission; null for every other mission.</summary>
    public StageInfozData stageInfozData = null;

    public int RaidInfoIdx = 0;
    public int RaidRoomIdx = 0;
    public int ChallengeStageIdx = 0;
    public int ChallengeMissionIdx = 0;
    public int ChallengeWaveIdx = 0;
    public int RVRNodeIdx = 0;
    public int PVPStageId = 0;

    /// <summary>Panel the main menu opens on when it is loaded; empty for the default.</summary>
    public string MainMenuPanelName = string.Empty;

    public FriendData FriendHelper = null;
    public FriendHelperType FriendHelperType = FriendHelperType.None;

    // The deck of the game: one entry per plane, the last for the helper. A card index of -1 is
    // an empty slot and -2 or less a locked one.
    public int[] BaseCardIdxz;
    public int[] CardIdxz;
    public int[] CardLevelz;
    public int[] CardLuckz;
    public _CardWingman[] CardWingmanz;
    public UserCardData[] UserCards;

    /// <summary>Item ids bought for the next game.</summary>
    public List<int> IngameItems = new List<int>();

    /// <summary>Set once a game has been started from the helper list, so it is started once.</summary>
    public bool StartedIngame = false;
    public bool IsResult = false;
    public GameResultData GameResultData = null;

    /// <summary>The login brought gifts, which the main panel then shows.</summary>
    public bool NowLoginGift = false;
    #endregion

    #region Score of the running game
    public int KillCount = 0;
    public int BossKill = 0;
    public int KillScore = 0;
    public int StarScore = 0;
    public int LiveScore = 0;

    public int TotalScore
    {
        get { return KillScore + StarScore + LiveScore; }
    }
    #endregion

    #region UI input
    private bool nowUIEventReceiver = true;
    private bool nowUI2EventReceiver = true;

    /// <summary>
    /// False while a popup, the spinner or the tutorial holds the screen; the menus then ignore
    /// touches and the back key.
    /// </summary>
    public bool NowUIEventReceiver
    {
        get { return nowUIEventReceiver; }
    }

    public void SetUIEventReceiver(bool value)
    {
        nowUIEventReceiver = value;
    }

    /// <summary>
    /// The same for the second UI layer, which only the tutorial blocks.
    /// </summary>
    public void SetUI2EventReceiver(bool value)
    {
        nowUI2EventReceiver = value;
    }
    #endregion

    #region Prefabs
    private PrefabData prop = new PrefabData("InGame/Prop_{0}", 1);
    private PrefabData planeSmoke = new PrefabData("InGame/PlaneSmoke_{0}", 1);
    private PrefabData planeBullet = new PrefabData("InGame/PlaneBullet_{0}", 1);
    private PrefabData bullet = new PrefabData("InGame/Bullet_{0}", 32);
    private PrefabData missile = new PrefabData("InGame/Missile_{0}", 8);
    private PrefabData missile2 = new PrefabData("InGame/Missile2_{0}", 1);
    private PrefabData splittingBullet = new PrefabData("InGame/SplittingBullet_{0}", 1);
    private PrefabData enemyLaser = new PrefabData("InGame/EnemyLaser_{0}", 8);
    private PrefabData enemySkill = new PrefabData("InGame/EnemySkill_{0}", 32);
    private PrefabData enemyHUD = new PrefabData("InGame/EnemyHUD_{0}", 1);
    private PrefabData enemyHUDBombTarget = new PrefabData("InGame/EnemyHUDBombTarget_{0}", 1);
    private PrefabData enemyHUDMeteoEff = new PrefabData("InGame/EnemyHUDMeteoEff_{0}", 1);
    private PrefabData coin = new PrefabData("InGame/Coin_{0}", 4);
    private PrefabData shieldItem = new PrefabData("InGame/ShieldItem_{0}", 1);
    private PrefabData magnetItem = new PrefabData("InGame/MagnetItem_{0}", 1);
    private PrefabData levelupItem = new PrefabData("InGame/LevelupItem_{0}", 1);
    private PrefabData activeSkill = new PrefabData("InGame/ActiveSkill_{0}", 32);
    private PrefabData hitEffect = new PrefabData("InGame/HitEffect_{0}", 1);
    private PrefabData shadow = new PrefabData("InGame/Shadow_{0}", 8);
    private PrefabData wingman = new PrefabData("InGame/Wingman_{0}", 64);
    private PrefabData enemy = new PrefabData("InGame/Enemy_{0}", 128);
    private PrefabData enemyMidBoss = new PrefabData("InGame/EnemyMidBoss_{0}", 32);
    private PrefabData enemyBoss = new PrefabData("InGame/EnemyBoss_{0}", 32);

    private bool isLoaded = false;
    private List<Action> loadCompletedHandlers = new List<Action>();

    /// <summary>
    /// True once the in-game prefabs are loaded.
    /// </summary>
    public bool IsLoaded
    {
        get { return isLoaded; }
    }

    /// <summary>
    /// Runs the handler once the prefabs are loaded, or at once when they already are.
    /// </summary>
    public void AddLoadCompletedHandler(Action handler)
    {
        if (handler == null)
        {
            return;
        }
        if (isLoaded)
        {
            handler();
            return;
        }
        loadCompletedHandlers.Add(handler);
    }

    public Transform Prop() { return prop.Get(0); }
    public Transform PlaneSmoke() { return planeSmoke.Get(0); }
    public Transform PlaneBullet() { return planeBullet.Get(0); }
    public Transform Bullet(int idx) { return bullet.Get(idx); }
    public Transform Missile(int idx) { return missile.Get(idx); }
    public Transform Missile2() { return missile2.Get(0); }
    public Transform SplittingBullet() { return splittingBullet.Get(0); }
    public Transform EnemyLaser(int idx) { return enemyLaser.Get(idx); }
    public Transform EnemySkill(int idx) { return enemySkill.Get(idx); }
    public Transform EnemyHUD() { return enemyHUD.Get(0); }
    public Transform EnemyHUDBombTarget() { return enemyHUDBombTarget.Get(0); }
    public Transform EnemyHUDMeteoEff() { return enemyHUDMeteoEff.Get(0); }
    public Transform Coin(int idx) { return coin.Get(idx); }
    public Transform ShieldItem() { return shieldItem.Get(0); }
    public Transform MagnetItem() { return magnetItem.Get(0); }
    public Transform LevelupItem() { return levelupItem.Get(0); }
    public Transform ActiveSkill(int idx) { return activeSkill.Get(idx); }
    public Transform HitEffect() { return hitEffect.Get(0); }
    public Transform Shadow(int idx) { return shadow.Get(idx); }
    public Transform Wingman(int idx) { return wingman.Get(idx); }
    public Transform Enemy(int idx) { return enemy.Get(idx); }
    public Transform EnemyMidBoss(int idx) { return enemyMidBoss.Get(idx); }
    public Transform EnemyBoss(int idx) { return enemyBoss.Get(idx); }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        StartCoroutine(LoadPrefabs());
    }

    private IEnumerator LoadPrefabs()
    {
        PrefabData[] all = new PrefabData[]
        {
            prop, planeSmoke, planeBullet, bullet, missile, missile2, splittingBullet, enemyLaser,
            enemySkill, enemyHUD, enemyHUDBombTarget, enemyHUDMeteoEff, coin, shieldItem,
            magnetItem, levelupItem, activeSkill, hitEffect, shadow, wingman, enemy, enemyMidBoss,
            enemyBoss,
        };
        for (int i = 0; i < all.Length; i++)
        {
            yield return StartCoroutine(all[i].LoadPrefabs());
        }

        isLoaded = true;
        // Handlers added while these run wait for nothing, since IsLoaded is already true.
        List<Action> handlers = new List<Action>(loadCompletedHandlers);
        loadCompletedHandlers.Clear();
        for (int i = 0; i < handlers.Count; i++)
        {
            handlers[i]();
        }
    }
    #endregion

    #region In-game helpers
    /// <summary>
    /// Puts an effect at the position, from the effect pool when the scene has one.
    /// </summary>
    public static Transform SpawnEffect(Transform prefab, Vector3 position)
    {
        if (prefab == null)
        {
            return null;
        }
        SpawnPool pool;
        if (PoolManager.Pools.TryGetValue(EffectPoolName, out pool))
        {
            return pool.Spawn(prefab, position, Quaternion.identity);
        }
        Transform effect = Instantiate(prefab) as Transform;
        effect.position = position;
        return effect;
    }

    private const string EffectPoolName = "Effects";

    /// <summary>
    /// Shakes the main camera for a moment and puts it back where it was.
    /// </summary>
    public static void ShakeCamera()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        Instance.StartCoroutine(Instance.Shake(cam.transform));
    }

    private bool shaking = false;

    private IEnumerator Shake(Transform tm)
    {
        // A shake during a shake only lengthens nothing; the first one puts the camera back.
        if (shaking)
        {
            yield break;
        }
        shaking = true;
        Vector3 origin = tm.localPosition;
        float time = 0f;
        while (time < 0.3f && tm != null)
        {
            float power = 0.05f * (1f - time / 0.3f);
            tm.localPosition = origin + new Vector3(UnityEngine.Random.Range(-power, power), 0f, UnityEngine.Random.Range(-power, power));
            time += Time.deltaTime;
            yield return null;
        }
        if (tm != null)
        {
            tm.localPosition = origin;
        }
        shaking = false;
    }

    /// <summary>
    /// Takes back every pooled object of the scene: bullets, enemies, items, effects.
    /// </summary>
    public void DespawnAll()
    {
        List<SpawnPool> pools = new List<SpawnPool>(PoolManager.Pools.Values);
        for (int i = 0; i < pools.Count; i++)
        {
            if (pools[i] != null)
            {
                pools[i].DespawnAll();
            }
        }
    }

    /// <summary>
    /// Tells the server that the mission set above starts, with the items used and the helper's
    /// payment type, and loads the Game scene on its reply, as it does for a raid or a PvP match; RVR loads at once.
    /// </summary>
    public void StartGame()
    {
        // The helper chosen on the friend wingman screen flies in the slot the formation left -1 for it.
        PlayingCardInfozData helperCard = FriendHelper == null ? null : GameData.playingCards.GetPlayingCard(FriendHelper.leaderCardIdx);
        if (helperCard != null && CardIdxz[CardCountInDeck] == -1)
        {
            BaseCardIdxz[CardCountInDeck] = helperCard.nBaseCardIdx;
            CardIdxz[CardCountInDeck] = FriendHelper.leaderCardIdx;
            CardLevelz[CardCountInDeck] = GameData.levels.GetLevel(FriendHelper.leaderCardExp, helperCard.nMaxLevel);
        }
        IsResult = false;
        GameResultData = null;
        Continue_Count = 1;
        MissionInfozData mission = GetMissionInfozData();
        if (mission == null)
        {
            // A raid enters its room and a PvP match starts on the server first, as a mission does.
            NetworkManager.EventHandler loadGame = delegate(Protocol p)
            {
                if (p != null)
                {
                    Application.LoadLevel("Game");
                }
            };
            if (MissionType == MissionType.Raid)
            {
                NetworkManager.RaidEnter(RaidInfoIdx, RaidRoomIdx, IngameItems, (int)FriendHelperType, IP, Port, loadGame);
            }
            else if (MissionType == MissionType.PVP)
            {
                NetworkManager.PVPStart(PVPMission, IngameItems, loadGame);
            }
            else
            {
                Application.LoadLevel("Game");
            }
            return;
        }
        NetworkManager.GameStart(mission.nIdx, IngameItems, (int)FriendHelperType, (p) =>
        {
            MSGSM_GAME_START reply = p as MSGSM_GAME_START;
            if (reply != null && reply.MSGHeader.bResult)
            {
                Application.LoadLevel("Game");
            }
        });
    }

    public IEnumerator WaitForOneSecond()
    {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Mission table row of the mission being played; null for raid, PVP and RVR.
    /// </summary>
    public MissionInfozData GetMissionInfozData()
    {
        switch (MissionType)
        {
            case MissionType.Story:
            case MissionType.Tutorial:
                return GameData.missions.GetMission(StageId, MissionId);
            case MissionType.SpecialMission:
            case MissionType.HardMission:
            case MissionType.Arbeit:
                return GameData.missions.GetMission(SpecialMissionIdx);
            case MissionType.Challenge:
                return GameData.missions.GetChallengeMission(ChallengeStageIdx, ChallengeMissionIdx);
        }
        return null;
    }

    /// <summary>
    /// Enemy strength of one formation of the mission being played.
    /// </summary>
    public MissionValueInfozData GetMissionValueInfozData(int formationNum)
    {
        switch (MissionType)
        {
            case MissionType.Story:
                return GameData.MissionValues.GetMissionValueStory(StageId, MissionId, formationNum);
            case MissionType.SpecialMission:
            case MissionType.Arbeit:
                return GameData.MissionValues.GetMissionValueSpecial(StageId, MissionId, formationNum);
            case MissionType.HardMission:
                return GameData.MissionValues.GetMissionValue(MissionType.HardMission, StageId, MissionId, formationNum);
            case MissionType.Raid:
                return GameData.MissionValues.GetMissionValueRaid(RaidInfoIdx, formationNum);
            case MissionType.PVP:
                return GameData.MissionValues.GetMissionValuePVP(StageId, MissionId, formationNum);
            case MissionType.RVR:
                return GameData.MissionValues.GetMissionValueRVR(StageId, MissionId, formationNum);
            case MissionType.Challenge:
                return GameData.MissionValues.GetMissionValueChallenge(ChallengeStageIdx, ChallengeMissionIdx, formationNum);
            case MissionType.Tutorial:
                return GameData.MissionValues.GetMissionValueTutorial(StageId, MissionId, formationNum);
        }
        return null;
    }
    #endregion

    #region Shop
    /// <summary>
    /// Buys a shop item. The spinner covers the request; success runs onSuccess, or shows the
    /// common success popup when there is none, and a failure shows the failure popup.
    /// </summary>
    public void BuyItem(int shopIdx, Action onSuccess)
    {
        Buy(shopIdx, false, onSuccess);
    }

    /// <summary>
    /// Buys a shop item that the server uses at once.
    /// </summary>
    public void BuyAndUseItem(int shopIdx, Action onSuccess)
    {
        Buy(shopIdx, true, onSuccess);
    }

    private void Buy(int shopIdx, bool isUseItem, Action onSuccess)
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.BuyItem(shopIdx, isUseItem, delegate(Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_SHOP_BUY_ITEM ack = p as MSGSM_SHOP_BUY_ITEM;
            if (ack == null || ack.MSGHeader.bResult == false)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_BuyFail_TitleLabel), LanguageData.UIString(LanguageKey.Common_BuyFail_DescLabel), null, null);
                return;
            }
            if (onSuccess != null)
            {
                onSuccess();
            }
            else
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_BuySuccess_TitleLabel), LanguageData.UIString(LanguageKey.Common_BuySuccess_DescLabel), null, null);
            }
        });
    }

    /// <summary>
    /// Uses amount of the inventory item invenIdx; onSuccess runs once the server agrees. A
    /// refusal only hides the spinner.
    /// </summary>
    public void UseItem(ItemInfozData itemInfo, int invenIdx, int amount, Action onSuccess)
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.UseItem(invenIdx, amount, delegate(Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Use_Item ack = p as MSGSM_Use_Item;
            if (ack == null || ack.MSGHeader.bResult == false)
            {
                DebugEx.LogError("UseItem failed : " + (itemInfo != null ? itemInfo.szItemName_Key : invenIdx.ToString()));
                return;
            }
            if (onSuccess != null)
            {
                onSuccess();
            }
        });
    }

    /// <summary>
    /// Icon sprite of an item in the item atlas.
    /// </summary>
    public static string GetItemIconSpriteName(int itemIdx)
    {
        return string.Format("ms_item_{0}", itemIdx);
    }
    #endregion

    #region Special upgrade
    /// <summary>
    /// Dice face of a special upgrade result, 0 the best and 5 the worst: the level is measured
    /// against 10 x (star + 1), the highest level of that star, in sixths.
    /// </summary>
    public static int GetSpecialEnchantDiceGrade(int star, int level)
    {
        int maxLevel = 10 * (star + 1);
        int sixth = Mathf.Clamp(level * 6 / Mathf.Max(maxLevel, 1), 0, 5);
        return 5 - sixth;
    }
    #endregion

    #region Daily event quests
    /// <summary>
    /// A mission that gives a bonus today: nQIdx is the mission index, nBonusType the kind of
    /// bonus and fValue its size.
    /// </summary>
    public class DailyEventQuest
    {
        public int nQIdx;
        public int nBonusType;
        public float fValue;

        public DailyEventQuest(_DailyEventQuestInfo info)
        {
            nQIdx = info.nQIdx;
            nBonusType = info.nBonusType;
            fValue = info.fValue;
        }
    }

    private List<DailyEventQuest> dailyEventQuests = new List<DailyEventQuest>();

    public void ClearDailyEventQuest()
    {
        dailyEventQuests.Clear();
    }

    public void AddDailyEventQuest(_DailyEventQuestInfo info)
    {
        dailyEventQuests.Add(new DailyEventQuest(info));
    }

    /// <summary>
    /// The bonus of the mission, or null when it has none today.
    /// </summary>
    public DailyEventQuest GetDailyEventQuestInfo(int missionIdx)
    {
        for (int i = 0; i < dailyEventQuests.Count; i++)
        {
            if (dailyEventQuests[i].nQIdx == missionIdx)
            {
                return dailyEventQuests[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Text of a bonus: the UI string "DailyEventQuest_Bonus_{type}" with the value filled in.
    /// </summary>
    public static string GetDailyEventDesc(DailyEventQuest quest)
    {
        string key = string.Format("DailyEventQuest_Bonus_{0}", quest.nBonusType);
        return string.Format(LanguageData.UIString(key), quest.fValue);
    }
    #endregion
}
