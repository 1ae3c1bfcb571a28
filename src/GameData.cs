/*
 * Loads the static game-data tables from the asset bundle named by infozBundleName and exposes
 * each one through a public static wrapper field. LoadFromBundle works only on its first call,
 * running one loader per table in a fixed order. Each loader fetches its asset by a path constant,
 * casts it, and then either wraps it in a matching GameData object or hands it to a helper. A
 * separate reflection-based route rebuilds an asset's dataArray from row dictionaries held in
 * InfozTable. Two special-mission lists are also kept here, with builders that filter the full
 * list into the today list by weekday or by stage.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GameData
{
    /// <summary>
    /// Reports whether LoadFromBundle has already been entered. The flag is raised before the first
    /// loader runs, and nothing in this class clears it.
    /// </summary>
    public static bool IsLoaded { get { return isLoaded; } }
    private static bool isLoaded = false;

    /// <summary>
    /// Bundle name passed to ResourceManager.LoadInfozAsset by every bundle loader in this class,
    /// LoadStringInfoz included.
    /// </summary>
    public static readonly string infozBundleName = "Infoz2";

    #region Infoz
    /// <summary>
    /// Base folder under a Resources directory. stringInfozPath appends String/ to it.
    /// </summary>
    private static readonly string infozPath = "Data/Infoz/";
    private static readonly string InfozURL = "http://cdn4.zalvetia.com/GU_MS/Infoz/infoz_";

    /// <summary>
    /// Maps a table name to its row list, where each row is a Dictionary&lt;string, object&gt;
    /// keyed by property name. While this is null, LoadInfoz returns null without reading it.
    /// </summary>
    public static Dictionary<string, object> InfozTable { get; private set; }
    /// <summary>
    /// Static initializers run in declaration order, so this line must stay below infozPath. If it
    /// were moved above, the concatenation would see null and yield just String/.
    /// </summary>
    private static string stringInfozPath = infozPath + "String/";
    /// <summary>
    /// Each path constant below names one asset inside the bundle and sits beside the static field
    /// its loader fills. Each field stays null until its loader runs.
    /// </summary>
    private static readonly string StageInfozPath = "StageInfoz";
    private static readonly string missionInfozPath = "MissionInfoz";
    public static MissionGameData missions = null;
    private static readonly string exploreInfozPath = "ExploreInfoz";
    public static ExploreGameData explores = null;
    private static readonly string activeSkillInfozPath = "ActiveSkillInfoz";
    public static ActiveSkillGameData activeSkills = null;
    private static readonly string wingmanInfozPath = "WingmanInfoz";
    public static WingmanGameData wingmans = null;
    private static readonly string playingCardInfozPath = "PlayingCardInfoz";
    public static PlayingCardGameData playingCards = null;
    private static readonly string setDeckInfozPath = "SetDeckInfoz";
    public static SetDeckGameData setDeckGameData = null;
    private static readonly string girlInfozPath = "GirlInfoz";
    public static GirlGameData girls = null;
    private static readonly string girlTextureInfozPath = "GirlTextureInfoz";
    public static GirlTextureGameData girlTextures = null;
    private static readonly string levelInfozPath = "LevelInfoz";
    public static LevelGameData levels = null;
    private static readonly string rankInfozPath = "RankInfoz";
    public static RankGameData ranks = null;
    private static readonly string iapInfozPath = "IAPInfoz";
    public static IAPGameData iaps = null;
    private static readonly string ghemInfozPath = "GhemInfoz";
    public static GhemGameData ghems = null;
    private static readonly string shopInfozPath = "ShopInfoz";
    public static ShopGameData shops = null;
    private static readonly string itemInfozPath = "ItemInfoz";
    public static ItemGameData items = null;
    private static readonly string subWeaponInfozPath = "SubWeaponInfoz";
    public static SubWeaponGameData subWeapons = null;
    private static readonly string gachaInfozPath = "GachaInfoz";
    public static GachaGameData gachas = null;
    private static readonly string raidInfozPath = "RaidInfoz";
    public static RaidGameData raids = null;
    private static readonly string InfozBranchInfoPath = "InfozBranch";
    public static InfozBranchGameData infozBranchs = null;
    private static readonly string PopupInfoPath = "PopupInfoz";
    public static PopupGameData popups = null;
    private static readonly string globalInfoPath = "GlobalInfo";
    public static GlobalGameData globals = null;
    private static readonly string UpgradeBaseCostInfozPath = "UpgradeBaseCostInfoz";
    public static UpgradeBaseCostGameData UpgradeBaseCosts = null;
    private static readonly string UpgradeMaterialCostInfozPath = "UpgradeMaterialCostInfoz";
    public static UpgradeMaterialCostGameData UpgradeMaterialCosts = null;
    private static readonly string UpgradeActiveSkillCostInfozPath = "UpgradeActiveSkillCostInfoz";
    public static UpgradeActiveSkillCostGameData UpgradeActiveSkillCosts = null;
    private static readonly string UpgradeEvadeSkillCostInfozPath = "UpgradeEvadeSkillCostInfoz";
    public static UpgradeEvadeSkillCostGameData UpgradeEvadeSkillCosts = null;
    /// <summary>
    /// The asset name and its type spell WingMan with a capital M, while the field and the loader
    /// use Wingman. This string must match the asset name, not the field name.
    /// </summary>
    private static readonly string UpgradeWingmanCostInfozPath = "UpgradeWingManCostInfoz";
    public static UpgradeWingmanCostGameData UpgradeWingmanCosts = null;
    private static readonly string MissionValueInfozPath = "MissionValueInfoz";
    public static MissionValueGameData MissionValues = null;
    private static readonly string BulletPatternInfozPath = "BulletPatternInfoz";
    public static BulletPatternGameData BulletPatterns = null;
    private static readonly string MovingPatternInfozPath = "MovingPatternInfoz";
    public static MovingPatternGameData MovingPatterns = null;
    private static readonly string EnemyPhaseInfozPath = "EnemyPhaseInfoz";
    public static EnemyPhaseGameData EnemyPhases = null;
    private static readonly string BulletPhaseInfozPath = "BulletPhaseInfoz";
    public static BulletPhaseGameData BulletPhases = null;
    private static readonly string EnemyInfozPath = "EnemyInfoz";
    public static EnemyGameData enemies = null;
    private static readonly string RewardInfozPath = "RewardInfoz";
    public static RewardGameData rewards = null;
    private static readonly string RewardBoxInfozPath = "RewardBoxInfoz";
    public static RewardBoxGameData rewardBoxes = null;
    private static readonly string AchievementInfozPath = "AchievementInfoz";
    public static AchievementGameData achievements = null;
    private static readonly string DailyAchievementInfozPath = "DailyAchievementInfoz";
    public static DailyAchievementGameData dailyAchievements = null;
    private static readonly string WeeklyAchievementInfozPath = "WeeklyAchievementInfoz";
    public static WeeklyAchievementGameData weeklyAchievements = null;
    private static readonly string PlayerTitleInfozPath = "PlayerTitleInfoz";
    public static PlayerTitleGameData playerTitles = null;
    private static readonly string PassiveSkillInfozPath = "PassiveSkillInfoz";
    public static PassiveSkillGameData passiveSkillInfoz = null;
    private static readonly string TutorialInfozPath = "TutorialInfoz";
    public static TutorialGameData tutorialInfoz = null;
    /// <summary>
    /// Has no path constant, because LoadGirlEvent builds it with the parameterless constructor and
    /// reads no asset.
    /// </summary>
    public static GirlEventGameData girlEvents = null;
    private static readonly string FavGirlFavorabilityInfozPath = "FavGirlFavorabilityInfoz";
    public static GirlFavorabilityGameData girlFavorabilties = null;
    private static readonly string FavGirlEventLocationInfozPath = "FavGirlEventLocationInfoz";
    public static GirlEventLocationGameData GirlEventLocationInfoz = null;
    private static readonly string FavGirlListInfozPath = "FavGirlListInfoz";
    public static GirlListGameData GirlListInfoz = null;
    private static readonly string FavGirlPresentInfozPath = "FavGirlPresentInfoz";
    public static GirlPresentGameData GirlPresents = null;
    private static readonly string FavGirlDetailPresentInfozPath = "FavGirlDetailPresentInfoz";
    public static GirlDetailPresentGameData GirlDetailPresents = null;
    private static readonly string VIPLevelInfozPath = "VIPLevelInfoz";
    public static VIPLevelGameData VIPLevels = null;
    private static readonly string LoadingCardInfozPath = "LoadingCardInfoz";
    public static LoadingCardGameData LoadingCardInfoz = null;
    private static readonly string EvadeSkillLevelInfozPath = "EvadeSkillLevelInfoz";
    public static EvadeSkillLevelGameData evadeSkillLevels = null;
    private static readonly string PVPInfozPath = "PVPInfoz";
    public static PVPGameData pvps = null;
    private static readonly string KeepAliveRewardInfozPath = "KeepAliveRewardInfoz";
    public static KeepAliveRewardGameData KeepAliveRewards = null;
    private static readonly string IAPNStoreInfozPath = "IAPNStoreInfoz";
    public static IAPNStoreGameData IAPNStores = null;
    private static readonly string IAPOneStoreInfozPath = "IAPOneStoreInfoz";
    public static IAPOneStoreGameData IAPOneStores = null;
    private static readonly string IAPGoogleStoreInfozPath = "IAPGoogleStoreInfoz";
    public static IAPGoogleStoreGameData IAPGoogleStores = null;
    private static readonly string IAPAmazonStoreInfozPath = "IAPAmazonStoreInfoz";
    public static IAPAmazonStoreGameData IAPAmazonStores = null;
    private static readonly string AdRewardInfozPath = "AdRewardInfoz";
    public static AdRewardGameData AdRewards = null;
    private static readonly string UpgradeOperationBaseCostInfozPath = "UpgradeOperationBaseCostInfoz";
    public static UpgradeOperationBaseCostGameData upgradeOperationBaseCost = null;
    private static readonly string bossCutSceneInfozPath = "BossCutSceneInfoz";
    public static BossCutSceneGameData bossCutScene = null;
    /// <summary>
    /// Differs from DailyAchievementInfozPath only by its lowercase first letter. This one names
    /// the gInfo_ asset read by LoadDailyAchievementInfoz, not the one read by
    /// LoadDailyAchievement. The weekly pair below follows the same pattern.
    /// </summary>
    private static readonly string dailyAchievementInfozPath = "gInfo_DailyAchievementInfoz";
    public static gInfo_DailyAchievementGameData gInfo_dailyAchievement = null;
    private static readonly string weeklyAchievementInfozPath = "gInfo_WeeklyAchievementInfoz";
    public static gInfo_WeeklyAchievementGameData gInfo_weeklyAchievement = null;

    /// <summary>
    /// Unlike the other paths, this one has no wrapper field. LoadModelBundleInfoz passes the asset
    /// straight to ModelBundles.Init.
    /// </summary>
    private static readonly string modelBundleInfozPath = "ModelBundleInfoz";
    #endregion

    /// <summary>
    /// Full set of special-mission rows. Both Build methods read it but never change it.
    /// </summary>
    public static List<_SpecialMissionInfo> specialMissionInfoList = new List<_SpecialMissionInfo>();
    /// <summary>
    /// Holds the output of whichever Build method ran last. Both clear and refill it, so the
    /// weekday filter and the stage filter overwrite each other's results.
    /// </summary>
    public static List<_SpecialMissionInfo> todaySpecialMissionInfoList = new List<_SpecialMissionInfo>();

    /// <summary>
    /// Holds no instance state; every member of the class is static, so creating an instance
    /// affects no loaded data.
    /// </summary>
    public GameData()
    {
    }

    /// <summary>
    /// On the first call, runs every loader in the listed order; later calls return without doing
    /// anything. A loader whose asset is missing passes null on to its wrapper constructor, except
    /// LoadGlobal, which checks for null and logs.
    /// </summary>
    public static void LoadFromBundle(int version)
    {
        if (isLoaded)
        {
            return;
        }
        // The flag goes up before any loader runs, so a repeated or re-entrant call returns at
        // once, even while the first call is still in progress.
        isLoaded = true;
        LoadInfozBranch();
        LoadPopup();
        LoadGlobal();

        LoadStage();
        LoadMission();
        LoadMissionValue();
        LoadExplore();
        LoadRaid();

        LoadPlayingCard();
        LoadSetDeck();
        LoadActiveSkill();
        LoadWingman();

        LoadGirl();
        LoadGirlTexture();
        LoadSubWeapon();

        LoadGirlEvent();
        LoadFavGirlFavorability();
        LoadFavGirlEventLocationInfoz();
        LoadFavGirlListInfoz();
        LoadFavGirlPresentInfoz();
        LoadFavGirlDetailPresentInfoz();

        LoadLevel();
        LoadRank();
        LoadIAP();
        LoadGhem();
        LoadShop();
        LoadItem();
        LoadGacha();

        LoadUpgradeBaseCost();
        LoadUpgradeMaterialCost();
        LoadUpgradeActiveSkillCostInfoz();
        LoadUpgradeEvadeSkillCostInfoz();
        LoadUpgradeWingmanCostInfoz();

        LoadBulletPattern();
        LoadMovingPattern();
        LoadEnemyPhase();
        LoadBulletPhase();
        LoadEnemy();

        LoadReward();
        LoadRewardBox();

        LoadAchievement();
        LoadDailyAchievement();
        LoadWeeklyAchievement();
        LoadPlayerTitle();

        LoadPassiveSkillInfo();
        LoadTutorialInfoz();
        LoadVIPLevelInfoz();

        LoadEvadeSkillLevelInfoz();
        LoadLoadingCardInfoz();

        LoadPVP();
        LoadKeepAliveRewardInfoz();
        LoadIAPNStoreInfoz();
        LoadIAPOneStoreInfoz();
        LoadIAPGoogleStoreInfoz();
        LoadIAPAmazonStoreInfoz();
        LoadFavGirlListInfoz();
        LoadAdRewardInfoz();
        // These two loaders lack the Load prefix but follow the same fetch, cast and wrap pattern
        // as the rest.
        UpgradeOperationBaseCostInfoz();
        BossCutSceneInfoz();
        LoadDailyAchievementInfoz();
        LoadWeeklyAchievementInfoz();
        LoadModelBundleInfoz();
        // Logged once, after every loader above has returned.
        DebugEx.Log("++++ Load ZZZZZ ++++");
    }

    /// <summary>
    /// Builds a new T from the rows stored under name in InfozTable instead of from the bundle. T
    /// must declare a public field named dataArray whose initial value is already an array, because
    /// the element type is read from that value. Each public property of the element type is filled
    /// from the row entry with the same name. The finished array then replaces the field's initial
    /// one.
    /// </summary>
    private static T LoadInfozFromTable<T>(string name)
        where T : ScriptableObject
    {
        // Needs InfozTable to be non-null, and throws KeyNotFoundException when name is not a key.
        // If the entry is not an IList, table is null and table.Count below throws.
        System.Collections.IList table = InfozTable[name] as System.Collections.IList;

        System.Type infozType = typeof(T);
        T obj = (T)System.Activator.CreateInstance(infozType);

        FieldInfo dataInfo = infozType.GetField("dataArray");
        // The new instance's initial dataArray is read only to learn its concrete array type. If
        // the field starts out null, obj1.GetType() throws.
        object obj1 = dataInfo.GetValue(obj);
        object[] dataArray = obj1 as object[];

        System.Type valueType = obj1.GetType();
        System.Type elemType = valueType.GetElementType();
        // Each public property returned here is assigned for every row, so every row needs an
        // entry for each property name. A property without a setter makes SetValue throw.
        PropertyInfo[] properties = elemType.GetProperties();

        System.Type genericListType = typeof(List<>);
        System.Type specificListType = genericListType.MakeGenericType(elemType);

        System.Collections.IList dataList = System.Activator.CreateInstance(specificListType) as System.Collections.IList;

        for (int i = 0; i < table.Count; ++i)
        {
            // Each row must be a Dictionary<string, object>. Any other type makes tableElem null,
            // and the lookup below throws.
            Dictionary<string, object> tableElem = table[i] as Dictionary<string, object>;
            object objElem = System.Activator.CreateInstance(elemType);
            for (int j = 0; j < properties.Length; ++j)
            {
                PropertyInfo prop = properties[j];
                // A key missing from the row throws KeyNotFoundException. Row keys with no
                // matching property are ignored.
                object val = tableElem[prop.Name];
                // Convert.ChangeType coerces the stored value to the property type: a long 7
                // becomes int 7, and the string "3" becomes int 3. A null value for a value-type
                // property, or a value that cannot convert, throws.
                prop.SetValue(objElem, System.Convert.ChangeType(val, prop.PropertyType), null);
            }

            dataList.Add(objElem);
        }

        // Creates an array of the same type as the original field, sized to the row count. Three
        // rows give length 3, and an empty table gives a zero-length array.
        System.Array array = System.Activator.CreateInstance(valueType, dataList.Count) as System.Array;
        for (int i = 0; i < dataList.Count; ++i)
        {
            array.SetValue(dataList[i], i);
        }

        // Replaces the initial array on this newly created instance only; no loaded asset is
        // modified.
        dataInfo.SetValue(obj, array);

        return obj;
    }

    /// <summary>
    /// Looks up the table whose key equals T's simple type name. For example,
    /// LoadInfoz&lt;GachaInfoz&gt;() reads InfozTable["GachaInfoz"].
    /// </summary>
    private static T LoadInfoz<T>()
        where T : ScriptableObject
    {
        if (InfozTable != null)
        {
            System.Type type = typeof(T);
            string fileName = type.Name;

            return LoadInfozFromTable<T>(fileName);
        }
        // Returned while InfozTable is null, so callers must handle a null result.
        return null;   
    }

    /// <summary>
    /// Loads from a Resources folder, not the bundle: a name such as Menu resolves to
    /// Data/Infoz/String/Menu. The as cast yields null both when nothing is found and when the
    /// asset is of another type.
    /// </summary>
    public static StringInfoz LoadStringInfozFromResource(string name)
    {
        return Resources.Load(stringInfozPath + name) as StringInfoz;
    }

    /// <summary>
    /// Same lookup as LoadStringInfozFromResource, but through the bundle. Here name is the asset
    /// name inside the bundle, with no folder prefix added.
    /// </summary>
    public static StringInfoz LoadStringInfoz(string name)
    {
        return ResourceManager.LoadInfozAsset(infozBundleName, name) as StringInfoz;
    }

    /// <summary>
    /// Unlike most loaders, this one keeps no field in this class. The asset, or null if the cast
    /// fails, is handed to InfozHelper.Instance.
    /// </summary>
    public static void LoadStage()
    {
        StageInfoz stageInfoz = ResourceManager.LoadInfozAsset(infozBundleName, StageInfozPath) as StageInfoz;

        InfozHelper.Instance.SetStageInfoz(stageInfoz);
    }

    /// <summary>
    /// Typical loader shape: fetch from the bundle by path, cast with as, then wrap. A missing or
    /// mistyped asset becomes null, and that null reaches the wrapper constructor unchecked.
    /// </summary>
    public static void LoadMission()
    {
        MissionInfoz missionInfoz = ResourceManager.LoadInfozAsset(infozBundleName, missionInfozPath) as MissionInfoz;
        missions = new MissionGameData(missionInfoz);
    }

    public static void LoadExplore()
    {
        ExploreInfoz exploreInfoz = ResourceManager.LoadInfozAsset(infozBundleName, exploreInfozPath) as ExploreInfoz;
        explores = new ExploreGameData(exploreInfoz);
    }

    public static void LoadActiveSkill()
    {
        ActiveSkillInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, activeSkillInfozPath) as ActiveSkillInfoz;
        activeSkills = new ActiveSkillGameData(sInfoz);
    }

    public static void LoadWingman()
    {
        WingmanInfoz wInfoz = ResourceManager.LoadInfozAsset(infozBundleName, wingmanInfozPath) as WingmanInfoz;
        wingmans = new WingmanGameData(wInfoz);
    }

    public static void LoadPlayingCard()
    {
        PlayingCardInfoz pInfoz = ResourceManager.LoadInfozAsset(infozBundleName, playingCardInfozPath) as PlayingCardInfoz;
        playingCards = new PlayingCardGameData(pInfoz);
    }

    public static void LoadSetDeck()
    {
        SetDeckInfoz gInfoz = ResourceManager.LoadInfozAsset(infozBundleName, setDeckInfozPath) as SetDeckInfoz;
        setDeckGameData = new SetDeckGameData(gInfoz);
    }

    public static void LoadGirl()
    {
        GirlInfoz gInfoz = ResourceManager.LoadInfozAsset(infozBundleName, girlInfozPath) as GirlInfoz;
        girls = new GirlGameData(gInfoz);
    }

    public static void LoadGirlTexture()
    {
        GirlTextureInfoz gInfoz = ResourceManager.LoadInfozAsset(infozBundleName, girlTextureInfozPath) as GirlTextureInfoz;
        girlTextures = new GirlTextureGameData(gInfoz);
    }

    public static void LoadLevel()
    {
        LevelInfoz levelInfoz = ResourceManager.LoadInfozAsset(infozBundleName, levelInfozPath) as LevelInfoz;
        levels = new LevelGameData(levelInfoz);
    }

    public static void LoadRank()
    {
        RankInfoz rankInfoz = ResourceManager.LoadInfozAsset(infozBundleName, rankInfozPath) as RankInfoz;
        ranks = new RankGameData(rankInfoz);
    }

    public static void LoadIAP()
    {
        IAPInfoz iapInfoz = ResourceManager.LoadInfozAsset(infozBundleName, iapInfozPath) as IAPInfoz;
        iaps = new IAPGameData(iapInfoz);
    }

    public static void LoadGhem()
    {
        GhemInfoz ghemInfoz = ResourceManager.LoadInfozAsset(infozBundleName, ghemInfozPath) as GhemInfoz;
        ghems = new GhemGameData(ghemInfoz);
    }

    public static void LoadShop()
    {
        ShopInfoz shopInfoz = ResourceManager.LoadInfozAsset(infozBundleName, shopInfozPath) as ShopInfoz;
        shops = new ShopGameData(shopInfoz);
    }

    public static void LoadItem()
    {
        ItemInfoz itemInfoz = ResourceManager.LoadInfozAsset(infozBundleName, itemInfozPath) as ItemInfoz;
        items = new ItemGameData(itemInfoz);
    }

    public static void LoadSubWeapon()
    {
        SubWeaponInfoz subWeaponInfoz = ResourceManager.LoadInfozAsset(infozBundleName, subWeaponInfozPath) as SubWeaponInfoz;
        subWeapons = new SubWeaponGameData(subWeaponInfoz);
    }

    public static void LoadGacha()
    {
        GachaInfoz gachaInfoz = ResourceManager.LoadInfozAsset(infozBundleName, gachaInfozPath) as GachaInfoz;
        gachas = new GachaGameData(gachaInfoz);
    }

    public static void LoadRaid()
    {
        RaidInfoz raidInfoz = ResourceManager.LoadInfozAsset(infozBundleName, raidInfozPath) as RaidInfoz;
        raids = new RaidGameData(raidInfoz);
    }

    public static void LoadInfozBranch()
    {
        InfozBranch infozBranch = ResourceManager.LoadInfozAsset(infozBundleName, InfozBranchInfoPath) as InfozBranch;
        infozBranchs = new InfozBranchGameData(infozBranch);
    }

    public static void LoadPopup()
    {
        PopupInfoz popupInfoz = ResourceManager.LoadInfozAsset(infozBundleName, PopupInfoPath) as PopupInfoz;
        popups = new PopupGameData(popupInfoz);
    }

    /// <summary>
    /// Checks for null before wrapping. On failure it logs an error and leaves globals unchanged,
    /// which is still null during the single LoadFromBundle pass.
    /// </summary>
    public static void LoadGlobal()
    {
        GlobalInfo globalInfo = ResourceManager.LoadInfozAsset(infozBundleName, globalInfoPath) as GlobalInfo;
        if (globalInfo != null)
        {
            globals = new GlobalGameData(globalInfo);
        }
        else
        {
            DebugEx.LogError("Error: Cannot load " + globalInfoPath);
        }
    }

    public static void LoadUpgradeBaseCost()
    {
        UpgradeBaseCostInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, UpgradeBaseCostInfozPath) as UpgradeBaseCostInfoz;
        UpgradeBaseCosts = new UpgradeBaseCostGameData(sInfoz);
    }

    public static void LoadUpgradeMaterialCost()
    {
        UpgradeMaterialCostInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, UpgradeMaterialCostInfozPath) as UpgradeMaterialCostInfoz;
        UpgradeMaterialCosts = new UpgradeMaterialCostGameData(sInfoz);
    }

    public static void LoadUpgradeActiveSkillCostInfoz()
    {
        UpgradeActiveSkillCostInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, UpgradeActiveSkillCostInfozPath) as UpgradeActiveSkillCostInfoz;
        UpgradeActiveSkillCosts = new UpgradeActiveSkillCostGameData(sInfoz);
    }

    public static void LoadUpgradeEvadeSkillCostInfoz()
    {
        UpgradeEvadeSkillCostInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, UpgradeEvadeSkillCostInfozPath) as UpgradeEvadeSkillCostInfoz;
        UpgradeEvadeSkillCosts = new UpgradeEvadeSkillCostGameData(sInfoz);
    }

    public static void LoadUpgradeWingmanCostInfoz()
    {
        UpgradeWingManCostInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, UpgradeWingmanCostInfozPath) as UpgradeWingManCostInfoz;
        UpgradeWingmanCosts = new UpgradeWingmanCostGameData(sInfoz);
    }

    public static void LoadMissionValue()
    {
        MissionValueInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, MissionValueInfozPath) as MissionValueInfoz;
        MissionValues = new MissionValueGameData(sInfoz);
    }

    public static void LoadBulletPattern()
    {
        BulletPatternInfoz bpInfoz = ResourceManager.LoadInfozAsset(infozBundleName, BulletPatternInfozPath) as BulletPatternInfoz;
        BulletPatterns = new BulletPatternGameData(bpInfoz);
    }

    public static void LoadMovingPattern()
    {
        MovingPatternInfoz mpInfoz = ResourceManager.LoadInfozAsset(infozBundleName, MovingPatternInfozPath) as MovingPatternInfoz;
        MovingPatterns = new MovingPatternGameData(mpInfoz);
    }

    public static void LoadEnemyPhase()
    {
        EnemyPhaseInfoz ePhase = ResourceManager.LoadInfozAsset(infozBundleName, EnemyPhaseInfozPath) as EnemyPhaseInfoz;
        EnemyPhases = new EnemyPhaseGameData(ePhase);
    }

    public static void LoadBulletPhase()
    {
        BulletPhaseInfoz bPhase = ResourceManager.LoadInfozAsset(infozBundleName, BulletPhaseInfozPath) as BulletPhaseInfoz;
        BulletPhases = new BulletPhaseGameData(bPhase);
    }

    public static void LoadEnemy()
    {
        EnemyInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, EnemyInfozPath) as EnemyInfoz;
        enemies = new EnemyGameData(sInfoz);
    }

    public static void LoadReward()
    {
        RewardInfoz rInfoz = ResourceManager.LoadInfozAsset(infozBundleName, RewardInfozPath) as RewardInfoz;
        rewards = new RewardGameData(rInfoz);
    }

    public static void LoadRewardBox()
    {
        RewardBoxInfoz rInfoz = ResourceManager.LoadInfozAsset(infozBundleName, RewardBoxInfozPath) as RewardBoxInfoz;
        rewardBoxes = new RewardBoxGameData(rInfoz);
    }

    public static void LoadAchievement()
    {
        AchievementInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, AchievementInfozPath) as AchievementInfoz;
        achievements = new AchievementGameData(sInfoz);
    }

    public static void LoadDailyAchievement()
    {
        DailyAchievementInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, DailyAchievementInfozPath) as DailyAchievementInfoz;
        dailyAchievements = new DailyAchievementGameData(sInfoz);
    }

    public static void LoadWeeklyAchievement()
    {
        WeeklyAchievementInfoz sInfoz = ResourceManager.LoadInfozAsset(infozBundleName, WeeklyAchievementInfozPath) as WeeklyAchievementInfoz;
        weeklyAchievements = new WeeklyAchievementGameData(sInfoz);
    }

    public static void LoadPlayerTitle()
    {
        PlayerTitleInfoz pInfoz = ResourceManager.LoadInfozAsset(infozBundleName, PlayerTitleInfozPath) as PlayerTitleInfoz;
        playerTitles = new PlayerTitleGameData(pInfoz);
    }

    public static void LoadPassiveSkillInfo()
    {
        PassiveSkillInfoz pInfoz = ResourceManager.LoadInfozAsset(infozBundleName, PassiveSkillInfozPath) as PassiveSkillInfoz;
        passiveSkillInfoz = new PassiveSkillGameData(pInfoz);
    }

    public static void LoadTutorialInfoz()
    {
        TutorialInfoz tutoInfoz = ResourceManager.LoadInfozAsset(infozBundleName, TutorialInfozPath) as TutorialInfoz;
        tutorialInfoz = new TutorialGameData(tutoInfoz);
    }

    /// <summary>
    /// Reads no asset; the wrapper is built through its parameterless constructor. LoadFromBundle
    /// calls this before the favorability loaders.
    /// </summary>
    public static void LoadGirlEvent()
    {
        girlEvents = new GirlEventGameData();
    }

    public static void LoadFavGirlFavorability()
    {
        FavGirlFavorabilityInfoz favInfoz = ResourceManager.LoadInfozAsset(infozBundleName, FavGirlFavorabilityInfozPath) as FavGirlFavorabilityInfoz;
        girlFavorabilties = new GirlFavorabilityGameData(favInfoz);
    }

    public static void LoadFavGirlEventLocationInfoz()
    {
        FavGirlEventLocationInfoz favInfoz = ResourceManager.LoadInfozAsset(infozBundleName, FavGirlEventLocationInfozPath) as FavGirlEventLocationInfoz;
        GirlEventLocationInfoz = new GirlEventLocationGameData(favInfoz);
    }

    public static void LoadFavGirlListInfoz()
    {
        FavGirlListInfoz favInfoz = ResourceManager.LoadInfozAsset(infozBundleName, FavGirlListInfozPath) as FavGirlListInfoz;
        GirlListInfoz = new GirlListGameData(favInfoz);
    }

    public static void LoadFavGirlPresentInfoz()
    {
        FavGirlPresentInfoz favInfoz = ResourceManager.LoadInfozAsset(infozBundleName, FavGirlPresentInfozPath) as FavGirlPresentInfoz;
        GirlPresents = new GirlPresentGameData(favInfoz);
    }

    public static void LoadFavGirlDetailPresentInfoz()
    {
        FavGirlDetailPresentInfoz favInfoz = ResourceManager.LoadInfozAsset(infozBundleName, FavGirlDetailPresentInfozPath) as FavGirlDetailPresentInfoz;
        GirlDetailPresents = new GirlDetailPresentGameData(favInfoz);
    }

    public static void LoadVIPLevelInfoz()
    {
        VIPLevelInfoz viInfoz = ResourceManager.LoadInfozAsset(infozBundleName, VIPLevelInfozPath) as VIPLevelInfoz;
        VIPLevels = new VIPLevelGameData(viInfoz);
    }

    public static void LoadLoadingCardInfoz()
    {
        LoadingCardInfoz lInfoz = ResourceManager.LoadInfozAsset(infozBundleName, LoadingCardInfozPath) as LoadingCardInfoz;
        LoadingCardInfoz = new LoadingCardGameData(lInfoz);
    }

    public static void LoadEvadeSkillLevelInfoz()
    {
        EvadeSkillLevelInfoz evInfoz = ResourceManager.LoadInfozAsset(infozBundleName, EvadeSkillLevelInfozPath) as EvadeSkillLevelInfoz;
        evadeSkillLevels = new EvadeSkillLevelGameData(evInfoz);
    }

    public static void LoadPVP()
    {
        PVPInfoz pvpInfoz = ResourceManager.LoadInfozAsset(infozBundleName, PVPInfozPath) as PVPInfoz;
        pvps = new PVPGameData(pvpInfoz);
    }

    public static void LoadKeepAliveRewardInfoz()
    {
        KeepAliveRewardInfoz keepAliveInfoz = ResourceManager.LoadInfozAsset(infozBundleName, KeepAliveRewardInfozPath) as KeepAliveRewardInfoz;
        KeepAliveRewards = new KeepAliveRewardGameData(keepAliveInfoz);
    }

    public static void LoadIAPNStoreInfoz()
    {
        IAPNStoreInfoz iapNStoreInfoz = ResourceManager.LoadInfozAsset(infozBundleName, IAPNStoreInfozPath) as IAPNStoreInfoz;
        IAPNStores = new IAPNStoreGameData(iapNStoreInfoz);
    }

    public static void LoadIAPOneStoreInfoz()
    {
        IAPOneStoreInfoz iapOneStoreInfoz = ResourceManager.LoadInfozAsset(infozBundleName, IAPOneStoreInfozPath) as IAPOneStoreInfoz;
        IAPOneStores = new IAPOneStoreGameData(iapOneStoreInfoz);
    }

    public static void LoadIAPGoogleStoreInfoz()
    {
        IAPGoogleStoreInfoz iapGoogleStoreInfoz = ResourceManager.LoadInfozAsset(infozBundleName, IAPGoogleStoreInfozPath) as IAPGoogleStoreInfoz;
        IAPGoogleStores = new IAPGoogleStoreGameData(iapGoogleStoreInfoz);
    }

    public static void LoadIAPAmazonStoreInfoz()
    {
        IAPAmazonStoreInfoz iapAmazonStoreInfoz = ResourceManager.LoadInfozAsset(infozBundleName, IAPAmazonStoreInfozPath) as IAPAmazonStoreInfoz;
        IAPAmazonStores = new IAPAmazonStoreGameData(iapAmazonStoreInfoz);
    }

    public static void LoadAdRewardInfoz()
    {
        AdRewardInfoz adRewardInfoz = ResourceManager.LoadInfozAsset(infozBundleName, AdRewardInfozPath) as AdRewardInfoz;
        AdRewards = new AdRewardGameData(adRewardInfoz);
    }

    public static void UpgradeOperationBaseCostInfoz()
    {
        UpgradeOperationBaseCostInfoz upgradeOperationBaseCostInfoz = ResourceManager.LoadInfozAsset(infozBundleName, UpgradeOperationBaseCostInfozPath) as UpgradeOperationBaseCostInfoz;
        upgradeOperationBaseCost = new UpgradeOperationBaseCostGameData(upgradeOperationBaseCostInfoz);
    }

    public static void BossCutSceneInfoz()
    {
        BossCutSceneInfoz bossCutSceneInfoz = ResourceManager.LoadInfozAsset(infozBundleName, bossCutSceneInfozPath) as BossCutSceneInfoz;
        bossCutScene = new BossCutSceneGameData(bossCutSceneInfoz);
    }

    /// <summary>
    /// After building the wrapper, also writes a colored log line through DebugEx. The weekly
    /// loader below does the same.
    /// </summary>
    public static void LoadDailyAchievementInfoz()
    {
        gInfo_DailyAchievementInfoz gInfoz = ResourceManager.LoadInfozAsset(infozBundleName, dailyAchievementInfozPath) as gInfo_DailyAchievementInfoz;
        gInfo_dailyAchievement = new gInfo_DailyAchievementGameData(gInfoz);
        DebugEx.Log("<color=#ffaa00>Loaded gInfo_DailyAchievementInfoz</color>");
    }

    public static void LoadWeeklyAchievementInfoz()
    {
        gInfo_WeeklyAchievementInfoz gInfoz = ResourceManager.LoadInfozAsset(infozBundleName, weeklyAchievementInfozPath) as gInfo_WeeklyAchievementInfoz;
        gInfo_weeklyAchievement = new gInfo_WeeklyAchievementGameData(gInfoz);
        DebugEx.Log("<color=#ffaa00>Loaded gInfo_WeeklyAchievementInfoz</color>");
    }

    /// <summary>
    /// The asset is handed to ModelBundles.Init rather than stored in a field of this class.
    /// </summary>
    public static void LoadModelBundleInfoz()
    {
        ModelBundleInfoz infoz = ResourceManager.LoadInfozAsset(infozBundleName, modelBundleInfozPath) as ModelBundleInfoz;
        ModelBundles.Init(infoz);
    }

    /// <summary>
    /// Rebuilds todaySpecialMissionInfoList from the rows whose nDayWeek equals the numeric value
    /// of dayOfWeek, keeping their original order.
    /// </summary>
    public static void BuildTodaySpecialMissionInfo(DayOfWeek dayOfWeek)
    {
        todaySpecialMissionInfoList.Clear();

        for (int i = 0; i < specialMissionInfoList.Count; ++i)
        {
            // DayOfWeek numbers Sunday as 0 through Saturday as 6, so for Wednesday only rows with
            // nDayWeek 3 are kept. Duplicate rows in the source list stay duplicated.
            if (specialMissionInfoList[i].nDayWeek == (int)dayOfWeek)
            {
                todaySpecialMissionInfoList.Add(specialMissionInfoList[i]);
            }
        }
    }

    /// <summary>
    /// Fills the same output list as BuildTodaySpecialMissionInfo. It keeps rows whose nMissionType
    /// equals GlobalVariables.Instance.MissionType and whose nStageNum equals stageId.
    /// </summary>
    public static void BuildSpecialMissionInfo(int stageId)
    {
        todaySpecialMissionInfoList.Clear();

        for (int i = 0; i < specialMissionInfoList.Count; ++i)
        {
            // Both conditions must hold, so with stageId 12, a stage-12 row of another mission
            // type is skipped. The mission type is read from the global singleton on each pass, so
            // it must be set before this runs.
            if (specialMissionInfoList[i].nMissionType == (int)GlobalVariables.Instance.MissionType && specialMissionInfoList[i].nStageNum == stageId)
            {
                todaySpecialMissionInfoList.Add(specialMissionInfoList[i]);
            }
        }
    }
}
