/*
 * Each test builds its input by hand or loads the shipped tables, then checks one of the game's
 * classes against it. The classes covered are ShopData reading a SimpleJSON node, Protocol objects
 * making a MiniJSON round trip, SpawnPoolController reusing pooled items, and CardDictionaryPanel
 * filling a grid. The rest are ChallengeInfoData picking the running season and AchievementHelper
 * reading a counter that UserData holds. ChallengeInfoData.Instance and UserData.Instance are
 * singletons, and these tests overwrite their contents. The card dictionary test assembles the
 * panel hierarchy in code before selecting a tab.
 */
using System.Collections;
using Xunit;

/// <summary>
/// The outside libraries (SimpleJSON, MiniJSON, PoolManager) through the game's own classes, and
/// the main-menu list items over the shipped tables.
/// </summary>
public class LibsMenuTests
{
    [Fact]
    public void ShopDataReadsRecordsThroughSimpleJson()
    {
        // The second record carries only idx and desc, which lets the test check how absent keys
        // are read.
        string text = "{\"records\":[{\"idx\":3,\"item_name\":\"Stamina\",\"item_name_key\":\"Shop_Stamina\",\"buy_type\":1,\"buy_value\":\"40\",\"amount\":5},{\"idx\":4,\"desc\":\"x\"}]}";

        ShopData shop = new ShopData();
        // Init is given the root object, and both entries of its records array become ShopInfo
        // entries in order.
        shop.Init(SimpleJSON.JSON.Parse(text).AsObject);

        Assert.Equal(2, shop.ShopInfo.Count);
        Assert.Equal(3, shop.ShopInfo[0].nIdx);
        Assert.Equal("Stamina", shop.ShopInfo[0].szItemName);
        Assert.Equal("Shop_Stamina", shop.ShopInfo[0].szItemName_key);
        // buy_value is a JSON string, "40", but it is read into an int field as 40.
        Assert.Equal(40, shop.ShopInfo[0].nBuyValue);
        Assert.Equal(5, shop.ShopInfo[0].nAmount);
        // Absent keys read as null strings and 0 ints.
        Assert.Null(shop.ShopInfo[1].szItemName);
        Assert.Equal(0, shop.ShopInfo[1].nAmount);
        Assert.Equal("x", shop.ShopInfo[1].szDesc);
    }

    [Fact]
    public void ProtocolRoundTripsThroughMiniJson()
    {
        _ChallengeMission sent = new _ChallengeMission();
        // A space and embedded quotes in the key check that serialization escapes them.
        sent.szChallengeInfoKey = "2026-12 \"winter\"";
        sent.nStage = 7;
        sent.nBestScore = 123456;
        sent.BestScores.Add(10);
        sent.BestScores.Add(20);
        _ChallengeCard card = new _ChallengeCard();
        card.nIdx = 5;
        card.nPlayerCardInfoIdx = 44;
        card.nHP = 90;
        sent.UsedCards.Add(card);

        // Protocol.ToString is Json.Serialize over SerializeField, as NetworkManager sends it.
        string text = sent.ToString();
        IDictionary parsed = (IDictionary)MiniJSON.Json.Deserialize(text);
        // MiniJSON returns whole numbers as long, so DeserializeField has to convert them back to
        // the int fields.
        Assert.IsType<long>(parsed["nStage"]);

        _ChallengeMission received = new _ChallengeMission();
        received.DeserializeField(parsed);

        Assert.Equal(sent.szChallengeInfoKey, received.szChallengeInfoKey);
        Assert.Equal(7, received.nStage);
        Assert.Equal(123456, received.nBestScore);
        // List order survives the round trip.
        Assert.Equal(new[] { 10, 20 }, received.BestScores.ToArray());
        Assert.Single(received.UsedCards);
        Assert.Equal(44, received.UsedCards[0].nPlayerCardInfoIdx);
        Assert.Equal(90, received.UsedCards[0].nHP);

        _PlayerCard playerCard = new _PlayerCard();
        playerCard.bLocking = true;
        // A nested object, m_WingManInfo, must also be serialized and restored.
        playerCard.m_WingManInfo.nLevel = 3;
        _PlayerCard playerCardCopy = new _PlayerCard();
        playerCardCopy.DeserializeField((IDictionary)MiniJSON.Json.Deserialize(playerCard.ToString()));
        Assert.True(playerCardCopy.bLocking);
        Assert.Equal(3, playerCardCopy.m_WingManInfo.nLevel);
    }

    [Fact]
    public void SpawnPoolControllerReusesDespawnedItems()
    {
        UnityEngine.FrameLoop.Reset();
        UnityEngine.GameObject poolObj = new UnityEngine.GameObject("CardListPool");
        SpawnPool pool = poolObj.AddComponent<SpawnPool>();
        UnityEngine.GameObject prefab = new UnityEngine.GameObject("ListItem");

        SpawnPoolController controller = new SpawnPoolController();
        // Set to the name of the pool's object. The counts below show that items spawn into that
        // pool and are parented under it.
        controller.POOL_NAME = "CardListPool";
        controller.ListItemPrefab = prefab;

        UnityEngine.Transform first = controller.CreateListItem<UnityEngine.Transform>();
        UnityEngine.Transform second = controller.CreateListItem<UnityEngine.Transform>();
        Assert.NotSame(first, second);
        Assert.Equal(2, pool.Count);
        Assert.Same(poolObj.transform, first.parent);

        controller.DespawnAll();
        // Despawning removes the items from the pool's count and deactivates them instead of
        // destroying them.
        Assert.Equal(0, pool.Count);
        Assert.False(first.gameObject.activeSelf);

        // A despawned instance comes back instead of a new one.
        UnityEngine.Transform again = controller.CreateListItem<UnityEngine.Transform>();
        // Either earlier instance may come back, so the test accepts both, and reuse makes it
        // active again.
        Assert.True(again == first || again == second);
        Assert.True(again.gameObject.activeSelf);
        Assert.Equal(1, pool.Count);
        // The pool now holds only the reused item, at index 0.
        Assert.Same(again, pool[0]);
    }

    [Fact]
    public void CardDictionaryTabListsOneItemPerCardWithNameAndMaxLevel()
    {
        ShippedTables.Load();

        // The dictionary panel as the MainMenu scene carries it: a clipped scroll view over a grid,
        // with the list item prefab as template.
        UnityEngine.GameObject panelObj = new UnityEngine.GameObject("CardDictionary");
        UnityEngine.GameObject scrollObj = new UnityEngine.GameObject("Scroll");
        scrollObj.transform.parent = panelObj.transform;
        UIPanel clip = scrollObj.AddComponent<UIPanel>();
        // A 600 by 1200 clip region over 150 by 200 vertical cells gives the scroll view a visible
        // area for the items.
        clip.baseClipRegion = new UnityEngine.Vector4(0f, 0f, 600f, 1200f);
        CustomDraggablePanel dragPanel = scrollObj.AddComponent<CustomDraggablePanel>();
        UnityEngine.GameObject gridObj = new UnityEngine.GameObject("Grid");
        gridObj.transform.parent = scrollObj.transform;
        dragPanel.Grid = gridObj.AddComponent<UIGrid>();
        dragPanel.Grid.arrangement = UIGrid.Arrangement.Vertical;
        dragPanel.Grid.cellWidth = 150f;
        dragPanel.Grid.cellHeight = 200f;
        UnityEngine.GameObject template = new UnityEngine.GameObject("DictionaryCardItem");
        template.AddComponent<DictionaryCardItem>();
        UnityEngine.FrameLoop.FillBlankReferences(template);
        // The template stays inactive. Counting only active items later leaves it and any unused
        // clones out.
        template.SetActive(false);
        dragPanel.TemplatePrefab = template;
        CardDictionaryPanel panel = panelObj.AddComponent<CardDictionaryPanel>();
        panel.dragPanel = dragPanel;
        UnityEngine.FrameLoop.FillBlankReferences(panelObj);
        // One frame runs before the tab is selected, so the new components are set up first.
        UnityEngine.FrameLoop.Step();

        // The dictionary lists the cards of the tab's star that are neither secret (tag 3) nor
        // evolved (sub star other than 1).
        System.Collections.Generic.List<PlayingCardInfozData> expected = new System.Collections.Generic.List<PlayingCardInfozData>();
        // The expected list is built straight from the tables, independently of the panel, for
        // star 1, which SelectBtn1 shows.
        for (int i = 0; i < GameData.playingCards.Size; i++)
        {
            PlayingCardInfozData info = GameData.playingCards.GetPlayingCard(i);
            if (info.nStar == 1 && info.nTag != 3 && info.nSubStar == 1)
                expected.Add(info);
        }
        Assert.NotEmpty(expected);

        panel.SelectBtn1();

        System.Collections.Generic.List<DictionaryCardItem> items = new System.Collections.Generic.List<DictionaryCardItem>();
        foreach (DictionaryCardItem item in gridObj.GetComponentsInChildren<DictionaryCardItem>())
        {
            if (item.gameObject.activeSelf)
                items.Add(item);
        }
        Assert.Equal(expected.Count, items.Count);
        foreach (PlayingCardInfozData info in expected)
        {
            // Items are matched to table rows by reference, so each expected card must have its
            // own item.
            DictionaryCardItem item = items.Find(x => x.CardData == info);
            Assert.NotNull(item);
            Assert.Equal(LanguageData.CardName(info.nName_Idx), item.LabelName.text);
            // The level label is the max-level UI format filled with the card's nMaxLevel.
            Assert.Equal(string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), info.nMaxLevel), item.LabelLevel.text);
        }
    }

    [Fact]
    public void ChallengeInfoDataFindsTheSeasonCoveringToday()
    {
        // Dates come from LAUtils.CurrentDateTime, the server-adjusted clock, so the seasons line
        // up with the time ChallengeInfoData compares against.
        System.DateTime today = LAUtils.CurrentDateTime;
        System.DateTime lastMonth = today.AddDays(-40);
        MSGSM_ChallengeMission_Info msg = new MSGSM_ChallengeMission_Info();
        msg.m_Data.gInfo_ChallengeMissionInfo.Add("old", Season("S1", lastMonth.AddDays(-7), lastMonth));
        // The old season runs from 47 to 40 days ago, and the current one runs from today to six
        // days ahead.
        msg.m_Data.gInfo_ChallengeMissionInfo.Add("now", Season("S2", today, today.AddDays(6)));

        ChallengeInfoData.Instance.UpdateInfo(msg);

        Assert.Equal("S2", ChallengeInfoData.Instance.TodayInfo().szKey);
        // Season stores plain day-of-month fields, so the old season's end day equals
        // lastMonth.Day.
        Assert.Equal(lastMonth.Day, ChallengeInfoData.Instance.GetInfo("S1").nEndDay);
        // An unknown key gives null.
        Assert.Null(ChallengeInfoData.Instance.GetInfo("S3"));

        // A reply without a running season leaves none for today.
        msg.m_Data.gInfo_ChallengeMissionInfo.Remove("now");
        // UpdateInfo replaces the earlier seasons rather than adding to them, so the removed
        // season no longer counts for today.
        ChallengeInfoData.Instance.UpdateInfo(msg);
        Assert.Null(ChallengeInfoData.Instance.TodayInfo());
    }

    /// <summary>
    /// Splits each date into year, month and day fields and drops the time of day.
    /// </summary>
    private static _ChallengeInfo Season(string key, System.DateTime start, System.DateTime end)
    {
        _ChallengeInfo info = new _ChallengeInfo();
        info.szKey = key;
        info.nStartYear = start.Year;
        info.nStartMonth = start.Month;
        info.nStartDay = start.Day;
        info.nEndYear = end.Year;
        info.nEndMonth = end.Month;
        info.nEndDay = end.Day;
        return info;
    }

    [Fact]
    public void DailyAchievementIsSatisfiedWhenItsCounterReachesTheGoal()
    {
        ShippedTables.Load();
        _PCInfo pcInfo = new _PCInfo();
        // The daily upgrade counter that the achievement reads is set to 3.
        pcInfo.m_Data.Daily_nTotal_Upgrade = 3;
        // An empty card list under each key from Deck0 up to one below DeckCount gives UpdateData
        // a deck for every index.
        for (int i = 0; i < GlobalVariables.DeckCount; i++)
            pcInfo.m_PlayerCardIdxDeckz.Add("Deck" + i, new System.Collections.Generic.List<int>());
        UserData.Instance.UpdateData(pcInfo);

        DailyAchievementInfozData upgradeThree = new DailyAchievementInfozData();
        upgradeThree.nType = (int)DailyWeeklyAchievementType.Upgrade;
        upgradeThree.nValue0 = 3;
        DailyAchievementInfozData upgradeFour = new DailyAchievementInfozData();
        upgradeFour.nType = (int)DailyWeeklyAchievementType.Upgrade;
        upgradeFour.nValue0 = 4;

        // The current value is the daily upgrade counter, 3.
        Assert.Equal(3, AchievementHelper.GetDailyAchievementValueNow(upgradeThree));
        Assert.True(AchievementHelper.DailyAchievementConditionSatisfied(upgradeThree));
        // A counter of 3 meets a goal of 3 but not a goal of 4.
        Assert.False(AchievementHelper.DailyAchievementConditionSatisfied(upgradeFour));
    }
}
