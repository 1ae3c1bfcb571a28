using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PlayerSession;

public class MainMenuPlayerTests
{
    /// <summary>Plays the commands; returns the screens shown and the requests the server received.</summary>
    private static string Play(string commands, out List<string> received)
    {
        // The server must be up, with GAME_SERVER set, before Run starts the game, and its
        // requests are read before the using block disposes it.
        using (GameServer server = LoopbackServer.Start())
        {
            string screen = Run(commands);
            received = server.Received;
            return screen;
        }
    }

    [Fact]
    public void TheMainPanelRunsCleanOnTheChosenServerAndTheQuitPopupShowsTomorrowsReward()
    {
        List<string> received;
        // The first show catches the login screen's version label before logging in; the last one
        // follows ShowQuitPopup.
        string screen = Play("wait 1\nshow\n" + LogInToTheMainPanel + "wait 3\nshow\nsend MainMenuPanelManager ShowQuitPopup\nwait 2\nshow\n", out received);

        Assert.Contains("UIVersion/Label: label \"v 1\"", screen);
        // Only the strings' preload repeats when an earlier test of this process logged in (the game loads them once a run).
        Assert.Empty(FrameLoop.errors.FindAll(e => !e.StackTrace.Contains("LanguageData.PreLoad")));
        // The Login scene's NetworkManager, with the server ServerInfo chose, serves the main menu.
        Assert.Single(Object.FindObjectsOfType<NetworkManager>());
        // GAME_SERVER holds a whole address with scheme and port, yet Url holds only the host.
        Assert.Equal("127.0.0.1", NetworkManager.Instance.Url);
        Assert.Contains("formationUI/LevelTitleLabel: label \"Main_Level_Format 1\"", screen);
        Assert.Contains("MSGCM_GM_GetLoginEventInfo", received);
        Assert.Contains("CommonUI/CommonPopup/Popup/titleLabel: label \"Quit_Popup_Title\"", screen);
        Assert.Contains("CommonUI/CommonPopup/Popup/Exit/Tomorrow/Reward/Cash/valueLabel: label \"10\"", screen);
    }

    [Fact]
    public void MyInfoListsTheActiveItemsAndAnotherTitleIsSentToTheServer()
    {
        const string MyInfo = "MainMenuPanelManager/PanelRootObj/MyInfo(Clone)";
        const string Titles = "MainMenuPanelManager/TitlePopup/TitleList/Grid/";
        List<string> received;
        string screen = Play(LogInToTheMainPanel +
            "send MainMenuPanelManager OnClickedRank\nwait 1\nshow\n" +
            "send UserInfoUI OnTitleBtnClicked\nwait 1\nshow\n" +
            "click " + Titles + "001\nsend MainMenuPanelManager/TitlePopup OnClickConfirmBtn\nwait 2\n", out received);

        Assert.Contains(MyInfo + "/ItemList/Grid/000/ItemNameLabel: label \"Item_27\"", screen);
        Assert.Contains(MyInfo + "/ItemList/Grid/001/ItemNameLabel: label \"Item_34\"", screen);
        Assert.Contains(MyInfo + "/labelRanking: label \"Upgrade_Title_Label  Times_Format 0\"", screen);
        // Rows are named with three digits, so "00" + i matches only while i stays below 10.
        for (int i = 0; i < 3; i++)
            Assert.Contains(Titles + "00" + i + "/TitleLabel: label \"PlayerTitle_" + i + "\"", screen);
        Assert.Contains("MSGCM_Set_PlayerTitle", received);
    }
}
