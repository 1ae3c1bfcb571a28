using UnityEngine;
using Xunit;
using static PlayerSession;

public class PlayerTests
{
    [Fact]
    public void LoginThroughThePlayerReachesTheMainPanelWithThePlayersData()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            string screen = Run(LogIn(1) + "show\n");

            Assert.Contains("[scene MainMenu]", screen);
            Assert.Contains("MainMenuPanelManager/PanelRootObj/Main(Clone)", screen);
            Assert.Contains("UserInfoUI/NicknameLabel: label \"Pilot\"", screen);
            Assert.Contains("MSGCM_Login", server.Received);
        }
    }

    [Fact]
    public void AStoryStageStartedFromTheMenuPlaysThroughToItsResult()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            // Stage 1-1 with the player's deck and no helper: main menu, formation, wingman list, play.
            string screen = Run(LogInToTheMainPanel +
                "send MainMenuPanelManager ChangePanelToNextMission\nwait 3\n" +
                "send MainMenuPanelManager/PanelRootObj/FormationSelect(Clone) OnClickedStartBtn\nwait 3\n" +
                "send MainMenuPanelManager/PanelRootObj/FriendsWingman(Clone) OnClickedNotFriend\nwait 40\nshow\n");

            // The first wave's enemy is shot down, both waves pass and the result screen shows the clear.
            Assert.Contains("[scene Game]", screen);
            Assert.True(GlobalVariables.Instance.KillCount >= 1);
            Assert.True(PatternManager.Instance.IsEnd);
            Assert.Contains("GameUI/ResultUI/PlayTimeLabelInLabel_Quest: label", screen);
            Assert.Contains("MSGCM_GAME_RESULT", server.Received);
        }
    }
}
