/*
 * Logs in through the Player and checks the achievement list with a reward claim, friend requests,
 * the friend list with player search, and the chat box. Play splits the output at each scene
 * header, so element 0 is what came before the first show and each later element is one show. The
 * request names are joined with commas, so the request checks match substrings of that one string.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static PlayerSession;

/// <summary>Achievements, friends and chat through the Player.</summary>
public class SocialPlayerTests
{
    /// <summary>Runs the commands after logging in; gives each screen shown and the requests the server received.</summary>
    private static string[] Play(string commands, out string received)
    {
        using (GameServer server = LoopbackServer.Start())
        {
            string screen = Run(LogInToTheMainPanel + commands);
            received = string.Join(",", server.Received);
            // Splitting on the prefix alone works whatever scene name follows it.
            return screen.Split("[scene ");
        }
    }

    [Fact]
    public void AchievementsListBasicDailyAndWeeklyRowsAndAFinishedOneIsClaimed()
    {
        string received;
        string screen = Play("send " + Panels + "Main(Clone) OnClickAchievementBtn\nwait 3\nshow\n" +
            "click " + Panels + "Achievement(Clone)/ScrollView/Grid/002/TakeRewardBtn\nwait 3\n", out received)[1];
        string rows = Panels + "Achievement(Clone)/ScrollView/Grid/";

        // Basic: 0 of 1 (not claimable), 1 of 2 buddies invited, 3 of 3 added (claimable); then today's daily and this week's weekly.
        Assert.Contains(rows + "000/TakeRewardBtn: button (disabled)", screen);
        Assert.Contains(rows + "001/ProgressLabel: label \"1/2\"", screen);
        // The newline pins the end of the line, so a button still marked disabled would not match.
        Assert.Contains(rows + "002/TakeRewardBtn: button" + Environment.NewLine, screen);
        // Regex.Escape keeps the path's parentheses literal, and either title may land in either
        // row, so the test doesn't fix which periodic mission each row holds.
        Assert.Matches(Regex.Escape(rows + "003/TitleLabel: label") + " \"PeriodicAchievement_(SpecialMissionClear|CreateRoomRaidMission)_Title\"", screen);
        Assert.Matches(Regex.Escape(rows + "004/TitleLabel: label") + " \"PeriodicAchievement_(SpecialMissionClear|CreateRoomRaidMission)_Title\"", screen);
        Assert.Contains("MSGCM_Req_Achievement", received);
    }

    [Fact]
    public void FriendRequestsAreAcceptedAndFriendsListedAndSearched()
    {
        string received;
        // Five shows: the friend tab's requests, the accept result, the friend list, the search
        // tab with its recommended players, and the search for Ace.
        string[] screens = Play("send MainMenuPanelManager OnClickedFriendTab\nwait 3\nshow\n" +
            "click " + Panels + "FriendRequestAccept(Clone)/ScrollView/Grid/000/TopBtn\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 3\nshow\n" +
            "send CommonUI/CommonPopup ClickedConfirmBtn\nsend MainMenuPanelManager/friendMenu OnClickedFriendListBtn\nwait 3\nshow\n" +
            "send MainMenuPanelManager/friendMenu OnClickedSearchFriendBtn\nwait 3\nshow\n" +
            "type " + Panels + "FriendSearch(Clone)/inputLabel Ace\nsend " + Panels + "FriendSearch(Clone) OnClickedSearchBtn\nwait 3\nshow\n", out received);
        string requests = Panels + "FriendRequestAccept(Clone)/ScrollView/Grid/", friends = Panels + "FriendList(Clone)/ScrollView/Grid/";
        string search = Panels + "FriendSearch(Clone)/ScrollView/Grid/";

        // The friend tab opens the two requests; accepting the first tells its result.
        Assert.Contains(requests + "000/NickNameLabel: label \"Raven\"", screens[1]);
        Assert.Contains(requests + "001/NickNameLabel: label \"Viper\"", screens[1]);
        Assert.Contains("MSGCM_Buddy_AcceptAdd", received);
        Assert.Contains("CommonUI/CommonPopup/Popup/descLabel: label \"Friend_Accept_ResultDesc Raven\"", screens[2]);
        Assert.Contains(friends + "000/NickNameLabel: label \"Wingmate\"", screens[3]);
        Assert.Contains(friends + "001/NickNameLabel: label \"Rival\"", screens[3]);
        // Two recommended players, then the one the search found.
        Assert.Contains(search + "000/NickNameLabel: label \"Ace\"", screens[4]);
        Assert.Contains(search + "001/NickNameLabel: label \"Blaze\"", screens[4]);
        Assert.Contains(search + "000/NickNameLabel: label \"Ace\"", screens[5]);
        // After the search only Ace remains; Blaze, recommended before, has no row.
        Assert.DoesNotContain(search + "001/", screens[5]);
        Assert.Contains("MSGCM_Buddy_Search", received);
    }

    [Fact]
    public void ChatListsTheReceivedMessagesAndTheOneSent()
    {
        string received;
        string screen = Play("send UserInfoUI OnChatBtnClicked\nwait 3\n" +
            "type MainMenuPanelManager/ChatBoxUI/inputLabel Count me in\nsend MainMenuPanelManager/ChatBoxUI OnSendBtnClicked\nwait 3\nshow\n", out received)[1];
        string items = "MainMenuPanelManager/ChatBoxUI/pool/";

        // Newest on top: the message sent, then the two received.
        Assert.Contains(items + "000/label: label \"[ffffff][Lv. 0 Pilot][-]\nCount me in\"", screen);
        Assert.Contains(items + "001/label: label \"[ffffff][Lv. 0 Rival][-]\nRaid at nine?\"", screen);
        Assert.Contains(items + "002/label: label \"[ffffff][Lv. 0 Wingmate][-]\nGood flight!\"", screen);
        Assert.Contains("MSGCM_CHAT_SEND", received);
    }
}
