/*
 * Loads the shipped table and model bundles in every test through LoadShippedTables. The tests
 * then check that the design and string tables answer lookups, that unknown keys give null or
 * zero, and that stage and model loads follow the tables. LoadShippedTables captures standard
 * error while loading and returns it, so a test can look for logged errors.
 */
using Xunit;

public class TablesTests
{
    /// <summary>
    /// Downloads the shipped table and plane model bundles the way LoginUI does (stepping the coroutine and reading
    /// its progress), then loads the design tables and the string tables; returns what was logged.
    /// </summary>
    private static string LoadShippedTables()
    {
        UnityEngine.FrameLoop.Reset();
        // An InfozHelper component is created before the downloads start.
        new UnityEngine.GameObject("InfozHelper").AddComponent<InfozHelper>();

        System.IO.TextWriter stderr = System.Console.Error;
        System.IO.StringWriter log = new System.IO.StringWriter();
        // Standard error is swapped for a StringWriter so that everything logged during the load
        // is collected.
        System.Console.SetError(log);
        try
        {
            foreach (System.Collections.IEnumerator download in new[] { ResourceManager.Instance.DownloadInfozBundle(), ResourceManager.Instance.DownloadPlayerModelBundle(0) })
            {
                float progress = 0f;
                // Each frame advances the coroutine once and steps the frame loop; the loop ends
                // when the coroutine finishes or after 3000 frames. The cast unboxes Current, so
                // every yielded value must be a boxed float.
                for (int frame = 0; frame < 3000 && download.MoveNext(); frame++)
                {
                    progress = (float)download.Current;
                    UnityEngine.FrameLoop.Step();
                }
                // progress holds the last yielded value, so a download that stops short of 1, or
                // runs into the frame cap first, fails here.
                Assert.Equal(1f, progress);
            }

            // The tables are read only after both bundles have been downloaded.
            GameData.LoadFromBundle(1);
            LanguageData.Load();
        }
        finally
        {
            // Restoring in finally means a failing assertion does not leave standard error
            // redirected for later tests.
            System.Console.SetError(stderr);
        }
        return log.ToString();
    }

    [Fact]
    public void ShippedTablesLoadAndAnswerTheLookups()
    {
        string log = LoadShippedTables();

        // Any logged "Error: " line fails the load.
        Assert.DoesNotContain("Error: ", log);
        Assert.Equal("001_00", GameData.playingCards.GetPlayingCard(1).szGirlTexture);
        Assert.Equal(1, InfozHelper.Instance.GetStageInfo((int)MissionType.Story, 1).nStageNum);
        Assert.Equal(2, GameData.missions.GetMission(1, 2).nMissionNum);
        Assert.Equal(24, GameData.items.GetItemIdxByType(ItemGameData.Type.InstantShield));
        // These string lookups are expected to return their keys unchanged.
        Assert.Equal("Error_Title", LanguageData.UIString(LanguageKey.Error_Title));
        Assert.Equal("Mission_1_2", LanguageData.MissionNameString("Mission_1_2"));
        Assert.NotNull(GameData.girlEvents.GetEventInfoz(2));
    }

    [Fact]
    public void LookupsMissWithNullOrZero()
    {
        LoadShippedTables();

        Assert.Equal(10000, GameData.enemies.GetEnemy("Boss01").nHp);
        // An unknown enemy name gives null rather than a row.
        Assert.Null(GameData.enemies.GetEnemy("NoSuchEnemy"));
        Assert.Equal(5, GameData.evadeSkillLevels.GetEvadeSkillLevel(2).nNum);
        Assert.Null(GameData.evadeSkillLevels.GetEvadeSkillLevel(99));
        Assert.Null(GameData.explores.GetExplore(-1));
        // Skill 99 gives 0f damage, while skill 0 at level 1 gives BaseDamageValue(1, 1f).
        Assert.Equal(0f, GameData.activeSkills.GetDamage(99, 1, 4));
        Assert.Equal(LAUtils.BaseDamageValue(1, 1f), GameData.activeSkills.GetDamage(0, 1, 4));
        Assert.Null(ResourceManager.LoadInfozAsset("NoSuchBundle", "MissionInfoz"));
    }

    [Fact]
    public void StageAndModelLoadsFollowTheTables()
    {
        LoadShippedTables();

        System.Collections.Generic.List<MissionData> stage = ResourceManager.Instance.LoadStageDirect(1);
        Assert.Equal(3, stage.Count);
        Assert.Equal(1, stage[0].BossIdx);
        Assert.Equal(Elemental.Red, stage[0].Elemental);
        Assert.Equal(new[] { Elemental.Red, Elemental.Green }, stage[0].pattern.elementals);
        Assert.Equal(2, ResourceManager.Instance.LoadChallengeDirect(1).Count);

        bool failed = false;
        // The third argument is the failure callback, and RunUntil runs frames for at most one
        // second waiting for it.
        ResourceManager.Instance.LoadStage(99, null, () => failed = true);
        UnityEngine.FrameLoop.RunUntil(() => failed, 1f);
        Assert.True(failed);

        Assert.Equal("Plane_000", ResourceManager.Instance.LoadPlayerModelDirect(0).name);
        Assert.Null(ResourceManager.Instance.LoadPlayerModelDirect(99));
        Assert.NotNull(ResourceManager.Instance.LoadIllust("000_00"));
    }
}
