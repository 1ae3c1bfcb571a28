using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>Agree to the terms, log in once the version is checked, and tap the title screen.</summary>
    private const string LogInToTheMainMenu =
        "wait 1\nsend LoginUI OnClickAgree\nwait 3\nsend LoginUI Login 1\nwait 20\n" +
        "send MainMenuPanelManager/PanelRootObj/Title(Clone) OnClicked\nwait 3\n";

    [Fact]
    public void LoginThroughThePlayerReachesTheMainPanelWithThePlayersData()
    {
        FrameLoop.Reset();
        using (GameServer server = LoopbackServer.Start())
        {
            StringWriter output = new StringWriter();
            GamePlayer.PlayerProgram.Run(new StringReader(LogInToTheMainMenu + "show\nquit\n"), output);
            string screen = output.ToString();

            Assert.Contains("[scene MainMenu]", screen);
            Assert.Contains("MainMenuPanelManager/PanelRootObj/Main(Clone)", screen);
            Assert.Contains("UserInfoUI/NicknameLabel: label \"Pilot\"", screen);
            Assert.Contains("MSGCM_Login", server.Received);
        }
    }

    [Fact]
    public void AStoryStageStartedFromTheMenuPlaysThroughToItsResult()
    {
        FrameLoop.Reset();
        using (GameServer server = LoopbackServer.Start())
        {
            StringWriter output = new StringWriter();
            // Stage 1-1 with the player's deck and no helper: main menu, formation, wingman list, play.
            GamePlayer.PlayerProgram.Run(new StringReader(
                LogInToTheMainMenu + "send CommonUI/CommonPopup ClickedCancelBtn\nwait 1\n" +
                "send MainMenuPanelManager ChangePanelToNextMission\nwait 3\n" +
                "send MainMenuPanelManager/PanelRootObj/FormationSelect(Clone) OnClickedStartBtn\nwait 3\n" +
                "send MainMenuPanelManager/PanelRootObj/FriendsWingman(Clone) OnClickedNotFriend\nwait 40\nshow\nquit\n"), output);
            string screen = output.ToString();

            // The first wave's enemy is shot down, both waves pass and the result screen shows the clear.
            Assert.Contains("[scene Game]", screen);
            Assert.True(GlobalVariables.Instance.KillCount >= 1);
            Assert.True(PatternManager.Instance.IsEnd);
            Assert.Contains("GameUI/ResultUI/PlayTimeLabelInLabel_Quest: label", screen);
            Assert.Contains("MSGCM_GAME_RESULT", server.Received);
        }
    }
}
