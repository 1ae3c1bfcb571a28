using UnityEngine;
using Xunit;
using static PlayerSession;

/// <summary>Raid, PvP, challenge and explore, played through the Player from the main panel.</summary>
public class BattleModesPlayerTests
{
    /// <summary>Plays the commands after logging in; returns the screens shown.</summary>
    private static string Play(string commands, out GameServer server)
    {
        server = LoopbackServer.Start();
        return Run(LogInToTheMainPanel + commands);
    }

    [Fact]
    public void ARaidRoomMadeFromTheListIsEnteredShowsItsScoreAndEndsWhenItsTimeIsUp()
    {
        GameServer server;
        string screen = Play(
            "send " + Panels + "Main(Clone) OnClickRaidBtn\nwait 3\nshow\n" +
            "send " + Panels + "Raid(Clone) OnNewRoomBtnClicked\nwait 3\nshow\n" +
            "send " + Panels + "RaidNewRoom(Clone)/DragPanel/Grid/000 OnClicked\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 3\n" +
            "send " + Panels + "RaidRoom(Clone) OnStartBtnClicked\nwait 3\n" +
            "send " + Panels + "FormationSelect(Clone) OnClickedStartBtn\nwait 3\n" +
            "send " + Panels + "FriendsWingman(Clone) OnClickedNotFriend\nwait 1\nshow\nwait 19\nshow\nwait 170\nshow\n", out server);
        using (server)
        {
            // The player's cleared room and the friend's running one; then the two raids open now, the past one left out.
            Assert.Contains(Panels + "Raid(Clone)/DragPanel/Grid/000/HPValueLabel: label \"0K / 100K\"", screen);
            Assert.Contains(Panels + "Raid(Clone)/DragPanel/Grid/001/HPValueLabel: label \"150K / 200K\"", screen);
            Assert.Contains(Panels + "RaidNewRoom(Clone)/DragPanel/Grid/001/TitleLabel: label \"RaidName_1\"", screen);
            Assert.DoesNotContain(Panels + "RaidNewRoom(Clone)/DragPanel/Grid/002/", screen);
            // The room made is entered; the raid plays in the Game scene, sends its damage and shows the room's ranking.
            Assert.Contains("[scene Game]", screen);
            Assert.True(server.Received.IndexOf("MSGCM_Raid_Start") < server.Received.IndexOf("MSGCM_Raid_Enter"));
            Assert.Equal(3, GlobalVariables.Instance.RaidRoomIdx);
            Assert.Contains("MSGCM_Raid_Attack", server.Received);
            Assert.Contains("GameUI/RaidScoreUI/nicks_0: label \"Pilot\"", screen);
            Assert.Contains("GameUI/RaidScoreUI/scoreLeft_0: label \"5000\"", screen);
            // Its three minutes run down; with the boss alive, the raid ends at zero and shows its result.
            Assert.Contains("GameUI/RaidTimeLabel: label \"3:00\"", screen);
            Assert.Contains("GameUI/RaidTimeLabel: label \"0:00\"", screen);
            Assert.Contains("MSGCM_Raid_End", server.Received);
            Assert.Contains("GameUI/ResultUI/ResultLabel_Raid: label", screen);
        }
    }

    [Fact]
    public void PvPOpensAtItsRankListsItsOpponentsAndPlaysAMatchUntilTheSquadIsDown()
    {
        GameServer server;
        string screen = Play(
            "send " + Panels + "Main(Clone) OnClickPVPBtn\nwait 3\nshow\n" +
            "send " + Panels + "PVP(Clone)/DragPanel/Grid/001 OnClickedMidBtn\nwait 3\n" +
            "send " + Panels + "FormationSelect(Clone) OnClickedStartBtn\nwait 5\nshow\nwait 115\nshow\n", out server);
        using (server)
        {
            // A random opponent first, then the friend of PvP rank.
            Assert.Contains(Panels + "PVP(Clone)/DragPanel/Grid/000/NickNameLabel: label \"PVP_AnonymousEnemy_Label\"", screen);
            Assert.Contains(Panels + "PVP(Clone)/DragPanel/Grid/001/NickNameLabel: label \"Rival\"", screen);
            Assert.Contains("[scene Game]", screen);
            Assert.Equal(MissionType.PVP, GlobalVariables.Instance.MissionType);
            Assert.NotNull(PatternManager.Instance.formationWave);
            // The match starts on the server; its waves come again until the squad is down, and then its score is sent and shown.
            Assert.True(server.Received.IndexOf("MSGCM_PVP_Start") < server.Received.IndexOf("MSGCM_PVP_Result"));
            Assert.Contains("GameUI/ResultUI/PlayTimeLabelInLabel_PVP: label \"0:", screen);
        }
    }

    [Fact]
    public void ChallengeListsItsStagesStartsOneAndRanksThePlayer()
    {
        GameServer server;
        string screen = Play(
            "send " + Panels + "Main(Clone) OnClickedRankingBtn\nwait 3\nshow\n" +
            "send " + Panels + "Main(Clone)/RankingPopup OnClickedCloseBtn\nwait 2\n" +
            "send " + Panels + "Main(Clone) OnClickChallengeBtn\nwait 3\nshow\n" +
            "click " + Panels + "Challenge(Clone)/Stage2\nwait 2\nshow\n" +
            "click " + Panels + "Challenge(Clone)/Stage1\nwait 2\nclick " + Panels + "Challenge(Clone)/StagePopup/OkBtn\nwait 3\n" +
            "click MainMenuPanelManager/CardList/List/pool/001\nwait 1\nclick " + Panels + "ChallengeDeck(Clone)/Formation/Card0\nwait 1\n" +
            // Card 3 put in slot 1, then the slot emptied with the remove entry.
            "click MainMenuPanelManager/CardList/List/pool/003\nclick " + Panels + "ChallengeDeck(Clone)/Formation/Card1\nwait 1\n" +
            "click MainMenuPanelManager/CardList/List/pool/000\nclick " + Panels + "ChallengeDeck(Clone)/Formation/Card1\nwait 1\nshow\n" +
            "send " + Panels + "ChallengeDeck(Clone) OnClickStartBtn\nwait 5\nshow\n", out server);
        using (server)
        {
            // The season's rows and the player's own rank.
            Assert.Contains(Panels + "Main(Clone)/RankingPopup/DragPanel/Grid/001/nickLabel: label \"Wingmate\"", screen);
            Assert.Contains(Panels + "Main(Clone)/RankingPopup/MyItem/rankLabel: label \"3\"", screen);
            // Ten stages, the first one current: a later one cannot be started; the first starts in the Game scene.
            Assert.Contains(Panels + "Challenge(Clone)/Stage10/numLabel: label \"10\"", screen);
            Assert.Contains(Panels + "Challenge(Clone)/StagePopup/OkBtn: button (disabled)", screen);
            Assert.Contains(Panels + "ChallengeDeck(Clone)/Formation/Card0/Active/CharSprite", screen);
            Assert.DoesNotContain(Panels + "ChallengeDeck(Clone)/Formation/Card1/Active", screen);
            Assert.Contains("MSGCM_ChallengeMissionUpdate", server.Received);
            Assert.Contains("GameUI/StageLabel: label \"1 / 10\"", screen);
        }
    }

    [Fact]
    public void ExploreShowsItsSlotsSendsACardAndEndsOne()
    {
        GameServer server;
        string explore = Panels + "Explore(Clone)/";
        string screen = Play(
            "send MainMenuPanelManager ChangePanel Explore\nwait 3\nshow\n" +
            "send " + explore + "Slot1 OnClickedExploreStartBtn\nwait 3\n" +
            "click MainMenuPanelManager/CardList/List/pool/005\nwait 1\nclick MainMenuPanelManager/SimpleCardInfo/DefaultObj/SelectBtn\nwait 3\nshow\n" +
            "send " + Panels + "ExploreTime(Clone) OnClickedStartExploreBtn\nwait 3\n" +
            "send " + explore + "Slot0 OnClickedExploreRewardBtn\nwait 5\nshow\n", out server);
        using (server)
        {
            // A finished mission, a free slot and the next slot to buy.
            Assert.Contains(explore + "Slot0/RemainTimeHourLabel: label \"+12\"", screen);
            Assert.Contains(explore + "Slot2/BuySlotCashLabel: label \"30\"", screen);
            Assert.Contains(Panels + "ExploreTime(Clone)/Time0BtnLabel: label \"Common_Time_Hour 1\"", screen);
            Assert.Contains("MSGCM_Explore_Start", server.Received);
            Assert.Contains("MSGCM_Explore_End", server.Received);
            // The card is at the start of level 1 (the level table read by level).
            Assert.Contains(explore + "resultPopup/expPercentLabel: label \"0.00 %\"", screen);
        }
    }
}
