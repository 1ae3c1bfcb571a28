/*
 * Plays the game through scripted text commands against a loopback server, then checks what the
 * screens print, what the server received and the global state left behind. Every test starts a
 * LoopbackServer in a using block, so the server is disposed when the test ends. Each test passes
 * one command script to PlayerSession's Run, which returns all the printed output. Each "show"
 * prints a segment that begins with "[scene ", so splitting on that marker makes screens[n] the
 * n-th shown screen, and screens[0] holds whatever came before the first. Start supplies the two
 * shows that every stage entry shares.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static PlayerSession;

public class StagesPlayerTests
{
    /// <summary>From the closed points popup: the formation's start, then the helper list's answer.</summary>
    private static string Start(string helper)
    {
        // Adds two shows. The first comes three seconds after the formation's start and is the
        // helper list; the helper command then runs, and the second show, three seconds later, is
        // the game scene. A helper command may hold shows of its own, and those land between the
        // two.
        return "send " + Panels + "FormationSelect(Clone) OnClickedStartBtn\nwait 3\nshow\n" + helper + "\nwait 3\nshow\n";
    }

    [Fact]
    public void TodaysWeekdayStageStartsWithAHelperAndOffersContinueWhenTheSquadDies()
    {
        // Weekdays open their own dungeon, weekends all five.
        DayOfWeek day = DateTime.Now.DayOfWeek;
        // On a weekend Monday's dungeon is also open, so Monday is used, which keeps the button
        // and pool names below valid on every day.
        if (day == DayOfWeek.Saturday || day == DayOfWeek.Sunday) day = DayOfWeek.Monday;
        using (GameServer server = LoopbackServer.Start())
        {
            // The pool entry is the weekday's number padded to three digits, so on a Tuesday (2)
            // the stage clicked is 002_001. After the start come twenty seconds of play, then the
            // continue, then the pause menu's way back to the main menu, giving shows 1 to 5.
            string screen = Run(LogInToTheMainPanel + "send MainMenuPanelManager OnClickEtcTab\nwait 2\n" +
                "click " + Panels + "World(Clone)/BtnWeekdayDungeon\nwait 3\nclick " + Panels + "WeekdayDungeonList(Clone)/Btn" + day + "\nwait 3\n" +
                "send " + Panels + "SpecialQuest(Clone)/pool/" + ((int)day).ToString("000") + "_001 OnClicked\nwait 3\n" +
                Start("click " + Panels + "FriendsWingman(Clone)/ScrollView/Grid/001/MidBtn") + "wait 20\nshow\nclick GameUI/Continue/ContinueBtn\nwait 2\nshow\nclick GameUI/pauseBtn\nclick GameUI/pause/MainBtn\nwait 3\nshow\n");
            string[] screens = screen.Split("[scene ");

            // The helper list shows the cash and ghem helpers; the one chosen goes with MSGCM_GAME_START.
            Assert.Contains("Grid/000/TypeLabel: label \"FriendHelper_CashHelper_Label\"", screens[1]);
            // Row 001 is the ghem helper and is the row the script clicked, which is why the
            // chosen type below is GhemHelper.
            Assert.Contains("Grid/001/TypeLabel: label \"FriendHelper_GhemHelper_Label\"", screens[1]);
            Assert.StartsWith("Game]", screens[2]);
            Assert.Equal(FriendHelperType.GhemHelper, GlobalVariables.Instance.FriendHelperType);
            // IndexOf gives the first position of each message in the received list, so this
            // checks that the start was sent after the special-mission check.
            Assert.True(server.Received.IndexOf("MSGCM_GAME_START") > server.Received.IndexOf("MSGCM_CheckSpecialMission"));
            // The rammers bring the squad down: continue is offered with time stopped; continuing buys it and time runs on.
            Assert.Contains("GameUI/Continue/ContinueBtn: button", screens[3]);
            // Screen 4 follows the continue click, and the button being gone shows the continue
            // was taken.
            Assert.DoesNotContain("GameUI/Continue/ContinueBtn", screens[4]);
            Assert.Contains("MSGCM_SHOP_BUY_ITEM", server.Received);
            // The pause menu's main button leads back to the main menu scene.
            Assert.StartsWith("MainMenu]", screens[5]);
        }
    }

    [Fact]
    public void TheHelperListShowsTheFriendsAfterADragAndAFriendGoesWithTheStart()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            string list = Panels + "FriendsWingman(Clone)/ScrollView";
            // The drag moves the list by 400 on its second axis, and the helper command shows the
            // list again afterwards. Screens 1 and 2 are therefore the list before and after the
            // drag, and screen 3 is the game.
            string screen = Run(LogInToTheMainPanel + "send MainMenuPanelManager ChangePanelToNextMission\nwait 3\n" +
                Start("drag " + list + " 0 400\nwait 1\nshow\nclick " + list + "/Grid/004/MidBtn"));
            string[] screens = screen.Split("[scene ");

            // Two helpers, two recommended players, then the two friends: the last row comes in with the drag.
            Assert.DoesNotContain("NickNameLabel: label \"Rival\"", screens[1]);
            // Rows count from 000, and row 004 is both the friend that scrolls in and the row
            // clicked, so its nickname becomes the FriendHelper.
            Assert.Contains(list + "/Grid/003/NickNameLabel: label \"Wingmate\"", screens[2]);
            Assert.Contains(list + "/Grid/004/NickNameLabel: label \"Rival\"", screens[2]);
            Assert.StartsWith("Game]", screens[3]);
            Assert.Equal("Rival", GlobalVariables.Instance.FriendHelper.nickName);
            Assert.Contains("MSGCM_GAME_START", server.Received);
        }
    }

    [Fact]
    public void AHardStagePlaysItsBossWaveWithAnActiveSkillAndPause()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            // No helper is taken here (OnClickedNotFriend). Eight seconds in, the skill is fired
            // and shown, then the pause button is clicked and thirty seconds pass. The output
            // holds a single show, so it is searched whole.
            string screen = Run(LogInToTheMainPanel + "send MainMenuPanelManager OnClickEtcTab\nwait 2\n" +
                "click " + Panels + "World(Clone)/BtnHardDungeon\nwait 3\nclick " + Panels + "HardDungeonList(Clone)/Btn_000\nwait 3\n" +
                "send " + Panels + "SpecialQuest(Clone)/pool/001_001 OnClicked\nwait 3\n" +
                Start("send " + Panels + "FriendsWingman(Clone) OnClickedNotFriend") + "wait 8\nclick GameUI/SkillBtn\nwait 1\nshow\n" +
                "click GameUI/pauseBtn\nwait 30\n");

            // The skill's effect is out; thirty paused seconds pass without the boss wave ending.
            Assert.Contains("\nActiveSkillEffect(Clone)\n", screen);
            // A timeScale of 0 confirms the pause stopped game time, which is why the wave could
            // not end.
            Assert.Equal(0f, Time.timeScale);
            Assert.False(PatternManager.Instance.IsEnd);

            // Further commands run on the same session after Run has returned, and their output
            // goes to TextWriter.Null, so only state is checked. Resuming and then forty seconds
            // of play end the boss wave with one boss kill.
            GamePlayer.PlayerProgram.Execute("click GameUI/pause/ResumeBtn", TextWriter.Null);
            GamePlayer.PlayerProgram.Execute("wait 40", TextWriter.Null);
            Assert.Equal(1, GlobalVariables.Instance.BossKill);
            Assert.True(PatternManager.Instance.IsEnd);
        }
    }

    [Fact]
    public void TheStoryStagesResultDrawsItsRewardBoxes()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            // Without a helper, the result screen is shown forty seconds after the start, and the
            // single show is searched whole.
            string screen = Run(LogInToTheMainPanel + "send MainMenuPanelManager ChangePanelToNextMission\nwait 3\n" +
                Start("send " + Panels + "FriendsWingman(Clone) OnClickedNotFriend") + "wait 40\nshow\n");

            // The won card and the player's five other reward boxes, one in each box.
            Assert.Contains("MSGCM_RewardBox", server.Received);
            // The regex accepts any box index from 0 to 5, so each card name must appear in some
            // box, but the order of cards across boxes is not checked.
            foreach (int card in new[] { 0, 1, 2, 3, 4, 5 })
                Assert.Matches("GameUI/ResultUI/dictionaryCardItems_[0-5]/LabelName: label \"CardName_" + card + "\"", screen);
            Assert.Contains("GameUI/ResultUI/ObtainGhemLabelInLabel_Quest: label", screen);
        }
    }

    [Fact]
    public void AStoryStageFliesTheChosenHelpersLeaderCardInTheHelperSlot()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            // Row 002 is clicked, and the first show (the helper list) prints that row's card
            // sprite before the game starts.
            string screen = Run(LogInToTheMainPanel + "send MainMenuPanelManager ChangePanelToNextMission\nwait 3\n" +
                Start("click " + Panels + "FriendsWingman(Clone)/ScrollView/Grid/002/MidBtn"));
            string[] screens = screen.Split("[scene ");

            // Row 002 is a recommended player: his leader card flies in the last slot, the helper's.
            string card = Regex.Match(screens[1], "Grid/002/CardItem/CharSprite: sprite (\\S+)").Groups[1].Value;
            Assert.Equal(FriendHelperType.Recommend, GlobalVariables.Instance.FriendHelperType);
            Assert.StartsWith("Game]", screens[2]);
            // The trailing newline makes the sprite name match in full rather than as the prefix
            // of a longer name.
            Assert.Contains("PlayerPlanes/btns_5/SpriteCharacter: sprite " + card + "\n", screens[2]);
        }
    }

    [Fact]
    public void ANewPlayerIsLedFromTheNicknameThroughTheTutorialMission()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            // Login key 2 is a new player: no nickname, no cards.
            string input = Panels + "Input(Clone)/";
            // LogIn(2) is followed at once by a show, so screens[1] is the state before the
            // nickname. Typing Ace and pressing OK gives screens[2], the red button starts the
            // tutorial mission (screens[3]), and ten more seconds give screens[4], after the
            // mission.
            string screen = Run(LogIn(2) + "show\ntype " + input + "NickPopupNicknameLabel Ace\nclick " + input + "NickNameOKBtn\nwait 3\nshow\n" +
                "click " + input + "RedBtn\nwait 3\nshow\nwait 10\nshow\n");
            string[] screens = screen.Split("[scene ");

            Assert.Contains("CommonUI/Tutorial(Clone)/UIObj/RightNPC", screens[1]);
            Assert.Contains("CommonUI/Tutorial(Clone)/UIObj/RightBottomTextBox/Label: label \"Tutor_1_0\"", screens[2]);
            Assert.StartsWith("Game]", screens[3]);
            // Positions in the received list give the order: nickname change, then user info, then
            // the game start.
            Assert.True(server.Received.IndexOf("MSGCM_Change_NickName") < server.Received.IndexOf("MSGCM_InitUserInfo"));
            Assert.True(server.Received.IndexOf("MSGCM_InitUserInfo") < server.Received.IndexOf("MSGCM_GAME_START"));
            Assert.Equal(MissionType.Tutorial, GlobalVariables.Instance.MissionType);
            // The cleared mission is played once and leads back to the main panel, at step 2: the story button's prompt.
            Assert.StartsWith("MainMenu]", screens[4]);
            Assert.Contains("CommonUI/Tutorial(Clone)/UIObj/RightTopTextBox/Label: label \"Tutor_2_0\"", screens[4]);
            // FindAll with exact equality counts the start messages, and exactly one shows the
            // mission was not started again.
            Assert.Single(server.Received.FindAll(m => m == "MSGCM_GAME_START"));
            Assert.Equal(2, TutorialUI.TutorialStep);
        }
    }

    [Fact]
    public void TheTutorialsStoryPromptLeadsToTheStageListAndItsNextPrompt()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            string input = Panels + "Input(Clone)/";
            // The nickname steps run without shows. The thirteen-second wait covers the three plus
            // ten seconds of the previous test before the story button is clicked and the main
            // panel's story handler is sent. One show at the end means the output is searched
            // whole.
            string screen = Run(LogIn(2) + "type " + input + "NickPopupNicknameLabel Ace\nclick " + input + "NickNameOKBtn\nwait 3\n" +
                "click " + input + "RedBtn\nwait 13\nclick CommonUI/Tutorial(Clone)/UIObj/StoryBtnObj(Clone)\nwait 3\n" +
                "send " + Panels + "Main(Clone) OnClickStoryBtn\nwait 3\nshow\n");

            Assert.Contains(Panels + "Quest(Clone)", screen);
            Assert.Contains("CommonUI/Tutorial(Clone)/UIObj/RightBottomTextBox/Label: label \"Tutor_3_0\"", screen);
        }
    }
}
