using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Downloads the game's asset bundles through AssetBundleManager and loads what the screens need
/// from them: design tables, textures, models, sounds and the missions of a stage. A texture or
/// sound that no bundle holds comes from Resources, which gives a blank one when there is none.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
    public delegate void voidDelNoArg();
    public delegate void voidDelListMissionData(List<MissionData> missions);

    /// <summary>
    /// Numbered bundles. Background bundles count from 1, the others from 0 (see LoginUI).
    /// </summary>
    public static readonly int BossModelBundleNum = 1;
    public static readonly int BGTextureBundleNum = 1;
    public static readonly int GirlTextureBundleNum = 1;
    public static readonly int PlayerModelBundleNum = 1;

    private static readonly string AtlasBundleName = "Atlas";
    private static readonly string SoundBundleName = "Sound";
    private static readonly string BGMBundleName = "BGM";
    private static readonly string PlaneIconBundleName = "PlaneIcon";
    private static readonly string GirlEventBGBundleName = "GirlEventBG";
    private static readonly string BossCutSceneBundleName = "BossCutScene";
    private static readonly string EnemyModelBundleName = "EnemyModel";
    private static readonly string MidBossModelBundleName = "MidBossModel";
    private static readonly string PackagePopupImageBundleName = "PackagePopupImage";
    private static readonly string BossModelBundleFormat = "BossModel_{0}";
    private static readonly string BGTextureBundleFormat = "BGTexture_{0}";
    private static readonly string GirlTextureBundleFormat = "GirlTexture_{0}";
    private static readonly string PlayerModelBundleFormat = "PlayerModel_{0}";
    private static readonly string VoiceBundleFormat = "Voice_{0}";

    /// <summary>
    /// Resources folders used when no bundle holds the asset.
    /// </summary>
    private static readonly string TextureResourcePath = "Textures/";
    private static readonly string VoiceResourcePath = "Sound/Voice/";

    /// <summary>
    /// The stage of the last stage load; tutorial starts and reloads play it again.
    /// </summary>
    private int loadedStageNum = 1;

    private List<AudioClip> bgms = new List<AudioClip>();

    #region Infoz
    /// <summary>
    /// A table from a downloaded bundle; null, with an error, when the bundle is not downloaded or
    /// has no such table.
    /// </summary>
    public static Object LoadInfozAsset(string bundleName, string assetName)
    {
        AssetBundle bundle = AssetBundleManager.Instance.GetAssetBundle(bundleName);
        if (bundle == null)
        {
            DebugEx.LogError("ResourceManager: bundle not downloaded : " + bundleName);
            return null;
        }

        Object asset = bundle.Load(assetName);
        if (asset == null)
        {
            DebugEx.LogError("ResourceManager: no " + assetName + " in " + bundleName);
        }
        return asset;
    }
    #endregion

    #region Download
    public IEnumerator DownloadInfozBundle() { return DownloadBundle(GameData.infozBundleName); }
    public IEnumerator DownloadAtlas() { return DownloadBundle(AtlasBundleName); }
    public IEnumerator DownloadSoundBundle() { return DownloadBundle(SoundBundleName); }
    public IEnumerator DownloadBGMBundle() { return DownloadBundle(BGMBundleName); }
    public IEnumerator DownloadPlaneIconBundle() { return DownloadBundle(PlaneIconBundleName); }
    public IEnumerator DownloadGirlEventBGBundle() { return DownloadBundle(GirlEventBGBundleName); }
    public IEnumerator DownloadBossCutSceneBundle() { return DownloadBundle(BossCutSceneBundleName); }
    public IEnumerator DownloadEnemyModelBundle() { return DownloadBundle(EnemyModelBundleName); }
    public IEnumerator DownloadMidBossModelBundle() { return DownloadBundle(MidBossModelBundleName); }
    public IEnumerator DownloadPackagePopupImage() { return DownloadBundle(PackagePopupImageBundleName); }
    public IEnumerator DownloadBossModelBundle(int idx) { return DownloadBundle(string.Format(BossModelBundleFormat, idx)); }
    public IEnumerator DownloadBGTextureBundle(int idx) { return DownloadBundle(string.Format(BGTextureBundleFormat, idx)); }
    public IEnumerator DownloadGirlTextureBundle(int idx) { return DownloadBundle(string.Format(GirlTextureBundleFormat, idx)); }
    public IEnumerator DownloadPlayerModelBundle(int idx) { return DownloadBundle(string.Format(PlayerModelBundleFormat, idx)); }

    /// <summary>
    /// Starts downloading a girl's voice bundle in the background; a girl with no voice file has
    /// none.
    /// </summary>
    public void DownloadVoice(string voiceFileName)
    {
        if (string.IsNullOrEmpty(voiceFileName))
        {
            return;
        }
        StartCoroutine(DownloadBundle(string.Format(VoiceBundleFormat, voiceFileName)));
    }

    /// <summary>
    /// Runs AssetBundleManager's download and yields its progress as a boxed float each frame, from
    /// 0 to 1; LoginUI steps it by hand and reads Current as a float. The last value is always 1,
    /// also when the download failed (AssetBundleManager has logged it).
    /// </summary>
    private IEnumerator DownloadBundle(string bundleName)
    {
        IEnumerator download = AssetBundleManager.Instance.Download(bundleName, AssetBundleLoadHelper.AssetBundleURL, null);
        while (download.MoveNext())
        {
            WWW www = download.Current as WWW;
            if (www != null)
            {
                while (!www.isDone)
                {
                    yield return www.progress;
                }
            }
            else
            {
                yield return 0f;
            }
        }
        yield return 1f;
    }

    /// <summary>
    /// Loads every music clip of the BGM bundle so that playing one does not wait.
    /// </summary>
    public IEnumerator LoadAllBGMs()
    {
        bgms.Clear();
        AssetBundle bundle = AssetBundleManager.Instance.GetAssetBundle(BGMBundleName);
        if (bundle == null)
        {
            DebugEx.LogError("ResourceManager: bundle not downloaded : " + BGMBundleName);
            yield break;
        }

        Object[] clips = bundle.LoadAll(typeof(AudioClip));
        for (int i = 0; i < clips.Length; ++i)
        {
            bgms.Add(clips[i] as AudioClip);
            yield return null;
        }
    }
    #endregion

    #region Common
    /// <summary>
    /// The first of the named bundles that is downloaded and holds the asset; null when none does.
    /// </summary>
    private static Object LoadFromBundles(string assetName, Type type, params string[] bundleNames)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return null;
        }
        for (int i = 0; i < bundleNames.Length; ++i)
        {
            AssetBundle bundle = AssetBundleManager.Instance.GetAssetBundle(bundleNames[i]);
            if (bundle != null && bundle.Contains(assetName))
            {
                Object asset = bundle.Load(assetName, type);
                if (asset != null)
                {
                    return asset;
                }
            }
        }
        return null;
    }

    private static string[] NumberedBundles(string format, int first, int count)
    {
        string[] names = new string[count];
        for (int i = 0; i < count; ++i)
        {
            names[i] = string.Format(format, first + i);
        }
        return names;
    }

    /// <summary>
    /// A texture from the bundles, else from Resources/Textures/ (a blank texture when missing).
    /// </summary>
    private static Texture LoadTexture(string assetName, params string[] bundleNames)
    {
        Texture texture = LoadFromBundles(assetName, typeof(Texture), bundleNames) as Texture;
        if (texture == null)
        {
            texture = Resources.Load(TextureResourcePath + assetName, typeof(Texture)) as Texture;
        }
        return texture;
    }
    #endregion

    #region Texture
    /// <summary>
    /// Girl illustrations are named "girl_grade", e.g. "002_01".
    /// </summary>
    public Texture LoadIllust(string name)
    {
        return LoadTexture(name, NumberedBundles(GirlTextureBundleFormat, 0, GirlTextureBundleNum));
    }

    public Texture LoadIllustIdx(int girlIdx)
    {
        return LoadIllust(string.Format("{0:000}_00", girlIdx));
    }

    public Texture LoadFavGirlTexture(int girlIdx, int grade)
    {
        return LoadIllust(string.Format("{0:000}_{1:00}", girlIdx, grade));
    }

    public Texture LoadGirlTexture(string name)
    {
        return LoadIllust(name);
    }

    /// <summary>
    /// The illustration of a playing card; an unknown card gives null.
    /// </summary>
    public Texture LoadGirlTexture(int cardIdx)
    {
        PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(cardIdx);
        if (card == null)
        {
            DebugEx.LogError("ResourceManager: no card " + cardIdx);
            return null;
        }
        return LoadIllust(card.szGirlTexture);
    }

    public Texture BossPlaneTexture(int bossIdx)
    {
        return LoadTexture(string.Format("Boss{0:00}_Plane", bossIdx), BossCutSceneBundleName);
    }

    public Texture BossGirlTexture(int bossIdx)
    {
        return LoadTexture(string.Format("Boss{0:00}_Girl", bossIdx), BossCutSceneBundleName);
    }

    public Texture LoadGirlEventBG(int idx)
    {
        return LoadTexture(string.Format("GirlEventBG_{0:00}", idx), GirlEventBGBundleName);
    }

    public Texture LoadingTexture(int idx)
    {
        return LoadTexture(string.Format("Loading_{0:00}", idx), NumberedBundles(BGTextureBundleFormat, 1, BGTextureBundleNum));
    }

    public Texture PackagePopupTexture(int idx)
    {
        return PackagePopupTexture(string.Format("PackagePopup_{0:00}", idx));
    }

    public Texture PackagePopupTexture(string name)
    {
        return LoadTexture(name, PackagePopupImageBundleName);
    }

    /// <summary>
    /// A stage background: from the named bundle, else from the background bundles.
    /// </summary>
    public Texture LoadBGTexture(string bundleName, string assetName)
    {
        List<string> bundles = new List<string>();
        bundles.Add(bundleName);
        bundles.AddRange(NumberedBundles(BGTextureBundleFormat, 1, BGTextureBundleNum));
        return LoadTexture(assetName, bundles.ToArray());
    }

    public UIAtlas LoadAtlas(string name)
    {
        return LoadFromBundles(name, typeof(UIAtlas), AtlasBundleName) as UIAtlas;
    }
    #endregion

    #region Sound
    /// <summary>
    /// One line of a girl's voice, e.g. "girl02" + "_touch"; a blank clip when it is missing.
    /// </summary>
    public AudioClip LoadVoice(string voiceFileName, string postFix)
    {
        string clipName = voiceFileName + postFix;
        AudioClip clip = LoadFromBundles(clipName, typeof(AudioClip), string.Format(VoiceBundleFormat, voiceFileName)) as AudioClip;
        if (clip == null)
        {
            clip = Resources.Load(VoiceResourcePath + clipName, typeof(AudioClip)) as AudioClip;
        }
        return clip;
    }
    #endregion

    #region Model
    /// <summary>
    /// The model of a plane, from the bundle ModelBundleInfoz names for it; null when it has none.
    /// </summary>
    public Object LoadPlayerModelDirect(int planeIdx)
    {
        string bundleName = ModelBundles.PlayerModelBundleName(planeIdx);
        string assetName = ModelBundles.PlayerModelAssetName(planeIdx);
        if (bundleName == null)
        {
            return null;
        }
        return LoadFromBundles(assetName, typeof(GameObject), bundleName);
    }

    /// <summary>
    /// Hands the model to onLoaded on the next frame, or calls onFailed when there is none.
    /// </summary>
    public void LoadPlayerModel(int planeIdx, AssetBundleManager.OnFinshLoadDelegate onLoaded, voidDelNoArg onFailed)
    {
        StartCoroutine(LoadPlayerModelCoroutine(planeIdx, onLoaded, onFailed));
    }

    private IEnumerator LoadPlayerModelCoroutine(int planeIdx, AssetBundleManager.OnFinshLoadDelegate onLoaded, voidDelNoArg onFailed)
    {
        yield return null;

        Object model = LoadPlayerModelDirect(planeIdx);
        if (model != null)
        {
            if (onLoaded != null)
            {
                onLoaded(model);
            }
        }
        else
        {
            DebugEx.LogError("ResourceManager: no model for plane " + planeIdx);
            if (onFailed != null)
            {
                onFailed();
            }
        }
    }

    public Object LoadEnemyModel(string bundleName, string assetName)
    {
        return LoadFromBundles(assetName, typeof(GameObject), bundleName, EnemyModelBundleName, MidBossModelBundleName);
    }
    #endregion

    #region Stage
    /// <summary>
    /// The missions of one stage of a type, in mission number order, as the quest lists show them.
    /// </summary>
    private List<MissionData> LoadMissions(MissionType type, int stageNum)
    {
        List<MissionInfozData> rows = new List<MissionInfozData>();
        for (int i = 0; i < GameData.missions.Size; ++i)
        {
            MissionInfozData row = GameData.missions.GetMission(i);
            if (row != null && row.nMissionType == (int)type && row.nStageNum == stageNum)
            {
                rows.Add(row);
            }
        }
        rows.Sort((a, b) => a.nMissionNum.CompareTo(b.nMissionNum));

        loadedStageNum = stageNum;

        List<MissionData> missions = new List<MissionData>();
        for (int i = 0; i < rows.Count; ++i)
        {
            missions.Add(ToMissionData(rows[i]));
        }
        return missions;
    }

    private static MissionData ToMissionData(MissionInfozData row)
    {
        MissionData mission = new MissionData();
        mission.BossIdx = row.nBossIdx;
        mission.BossFormationNum = row.nBossFormationNum;
        mission.Elemental = (Elemental)row.nElementalType;
        mission.BackgroundAssetName = row.szBackgroundAssetName;
        // Up to three enemy elements; 0 (None) ends the list.
        int[] elementals = { row.nPatternElemental0, row.nPatternElemental1, row.nPatternElemental2 };
        for (int i = 0; i < elementals.Length && elementals[i] != (int)Elemental.None; ++i)
        {
            mission.pattern.elementals.Add((Elemental)elementals[i]);
        }
        return mission;
    }

    public List<MissionData> LoadStageDirect(int stageNum) { return LoadMissions(MissionType.MT_STORY, stageNum); }
    public List<MissionData> LoadChallengeDirect(int stageNum) { return LoadMissions(MissionType.MT_CHALLENGE, stageNum); }
    public List<MissionData> LoadRaidDirect(int stageNum) { return LoadMissions(MissionType.MT_RAID, stageNum); }
    public List<MissionData> LoadTutorialDirect(int stageNum) { return LoadMissions(MissionType.MT_TUTORIAL, stageNum); }
    public List<MissionData> LoadHardMissionDirect(int stageNum) { return LoadMissions(MissionType.MT_HARD, stageNum); }
    public List<MissionData> LoadArbeitMissionDirect(int stageNum) { return LoadMissions(MissionType.MT_ARBEIT, stageNum); }
    public List<MissionData> LoadSpecialMissionDirect(int stageNum) { return LoadMissions(MissionType.MT_SPECIAL, stageNum); }

    /// <summary>
    /// Loads a story stage on the next frame; a stage with no missions calls onFailed.
    /// </summary>
    public void LoadStage(int stageNum, voidDelListMissionData onLoaded, voidDelNoArg onFailed)
    {
        StartCoroutine(LoadStageCoroutine(stageNum, onLoaded, onFailed));
    }

    private IEnumerator LoadStageCoroutine(int stageNum, voidDelListMissionData onLoaded, voidDelNoArg onFailed)
    {
        yield return null;

        List<MissionData> missions = LoadStageDirect(stageNum);
        if (missions.Count > 0)
        {
            if (onLoaded != null)
            {
                onLoaded(missions);
            }
        }
        else if (onFailed != null)
        {
            onFailed();
        }
    }
    #endregion

    #region Scene
    /// <summary>
    /// Plays a mission (by its row in the mission table) with the mission ids GlobalVariables holds.
    /// </summary>
    public void LoadMission(int missionIdx)
    {
        if (GameData.missions.GetMission(missionIdx) == null)
        {
            DebugEx.LogError("ResourceManager: no mission " + missionIdx);
            return;
        }
        GlobalVariables.Instance.StartGame();
    }

    /// <summary>
    /// Plays a mission of the tutorial stage loaded last.
    /// </summary>
    public void LoadForTutorial(MissionData mission, int missionNum)
    {
        GlobalVariables.Instance.MissionType = MissionType.Tutorial;
        GlobalVariables.Instance.StageId = loadedStageNum;
        GlobalVariables.Instance.MissionId = missionNum;
        GlobalVariables.Instance.StartGame();
    }

    /// <summary>
    /// Ends a cleared tutorial mission: the tutorial moves on to step 2 (the first story mission)
    /// on the main menu.
    /// </summary>
    public void ReLoadStage()
    {
        TutorialUI.TutorialStep = 2;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
        LoadMainMenuScene();
    }

    public void LoadMainMenuScene()
    {
        Application.LoadLevel("MainMenu");
    }
    #endregion
}
