/*
 * Plays the girl-event and option screens end to end, as text scripts of send, click, wait and
 * show commands run through PlayerSession.Run against a LoopbackServer. Each test starts its own
 * server, and the using block disposes it when the test ends. The assertions search the text that
 * Run returns for object paths with their sprite or label contents. They also check the message
 * names the server recorded in Received. Taking the text after the last "[scene" isolates the
 * final screen, so a test can check where the flow ended up and not just what it passed through.
 */
using UnityEngine;
using Xunit;
using static PlayerSession;

public class GirlEventPlayerTests
{
    /// <summary>
    /// Panels comes from the static import of PlayerSession and prefixes the path of every spawned
    /// panel.
    /// </summary>
    private const string Script = Panels + "GirlScript(Clone)";

    /// <summary>Taps the text box through the script's two lines, waits out the ride home and taps the result.</summary>
    private const string PlayToTheResult =
        "send " + Script + " OnClickBox\nwait 1\nsend " + Script + " OnClickBox\nwait 2\n" +
        "send " + Script + " OnClickBox\nwait 1\nsend " + Script + " OnClickBox\nwait 7\nshow\n" +
        "send " + Script + " OnClickedResultPopup\nwait 3\n";

    [Fact]
    public void TheGirlListLeadsToHerDetailsADateAndAPresent()
    {
        // Each test gets a fresh server, so Received holds only this test's messages.
        using (GameServer server = LoopbackServer.Start())
        {
            // The list, the second girl's details, a date at the first location, then the department store's first present.
            string screen = Run(LogInToTheMainPanel +
                "send " + Panels + "Main(Clone) OnClickGirlsEventBtn\nwait 3\nshow\n" +
                "click " + Panels + "GirlEvent(Clone)/GirlEventListUI/favGirlsParentObj/02\n" +
                "send " + Panels + "GirlEvent(Clone) OnClickDetailBtn\nwait 3\nshow\n" +
                "send MainMenuPanelManager ChangePrevPanel\nwait 3\n" +
                "send " + Panels + "GirlEvent(Clone) OnClickLocationBtn\nwait 3\n" +
                "click " + Panels + "GirlEventLocation(Clone)/GirlEventLocationListUI/favLocationParentObj/01\n" +
                "send " + Panels + "GirlEventLocation(Clone) OnClickStartBtn\nwait 6\n" + PlayToTheResult +
                "send " + Panels + "GirlEvent(Clone) OnClickLocationBtn\nwait 3\n" +
                "send " + Panels + "GirlEventLocation(Clone) OnClickDepartmentStoreBtn\nwait 7\n" +
                "send " + Script + "/ShopUI/items_0 OnClicked\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 3\n" +
                PlayToTheResult + "show\n");

            // Slot 01 shows mini002 and slot 02 shows mini005. Clicking slot 02 therefore opens
            // girl 5, as the profile label below confirms.
            Assert.Contains("favGirlsParentObj/01/spriteGirl: sprite mini002", screen);
            Assert.Contains("favGirlsParentObj/02/spriteGirl: sprite mini005", screen);
            // Labels show the format key followed by its argument key rather than translated text,
            // so the match is on keys.
            Assert.Contains("GirlEventDetailInfo(Clone)/profileNameLabel: label \"FavorGirl_Profile_Name_Format GirlName_5\"", screen);
            // The date's line gives 30 favour, the present's 20; each result is sent and leads back to the girl list.
            Assert.Contains("GirlScript(Clone)/ResultExpValueLabel: label \"30\"", screen);
            Assert.Contains("GirlScript(Clone)/ResultExpValueLabel: label \"20\"", screen);
            // Searching only the last screen proves that the second result returned to the girl
            // list.
            Assert.Contains(Panels + "GirlEvent(Clone)/profileNameLabel: label \"FavorGirl_Profile_Name_Format GirlName_5\"",
                screen.Substring(screen.LastIndexOf("[scene")));
            // Exactly two updates are expected, one for the date's result and one for the
            // present's.
            Assert.Equal(2, server.Received.FindAll(r => r == "MSGCM_Update_Girl").Count);
            Assert.Contains("MSGCM_Shop_Buy_Girl_Present", server.Received);
        }
    }

    [Fact]
    public void ADateWhereTheGirlHasNoScenePlaysNothingAndBackLeavesTheScript()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            // The event tables hold dates at the first two locations only.
            string screen = Run(LogInToTheMainPanel +
                "send " + Panels + "Main(Clone) OnClickGirlsEventBtn\nwait 3\n" +
                "click " + Panels + "GirlEvent(Clone)/GirlEventListUI/favGirlsParentObj/01\n" +
                "send " + Panels + "GirlEvent(Clone) OnClickLocationBtn\nwait 3\n" +
                "click " + Panels + "GirlEventLocation(Clone)/GirlEventLocationListUI/favLocationParentObj/03\n" +
                "send " + Panels + "GirlEventLocation(Clone) OnClickStartBtn\nwait 7\n" +
                "send MainMenuPanelManager ChangePrevPanel\nwait 3\nshow\n");

            // After a start with no scene, going back lands on the location panel and no script
            // panel remains.
            Assert.Contains(Panels + "GirlEventLocation(Clone)", screen);
            Assert.DoesNotContain(Script, screen);
        }
    }

    [Fact]
    public void FromTheEtcTabOptionOpensTheVolumeSettingsAndConfirmSavesThem()
    {
        using (GameServer server = LoopbackServer.Start())
        {
            // All popup buttons and labels sit under this path inside the World panel.
            const string popup = Panels + "World(Clone)/VolumeSettingPopup/AnimObj/";
            // Music up two steps and effects down one from the default 0.5, then confirm.
            string screen = Run(LogInToTheMainPanel +
                "send MainMenuPanelManager OnClickEtcTab\nwait 2\nclick " + Panels + "World(Clone)/BtnOption\nwait 2\nshow\n" +
                "click " + popup + "BGMUpBtn\nclick " + popup + "BGMUpBtn\nclick " + popup + "EffectDownBtn\n" +
                "click " + popup + "ConfirmBtn\nwait 2\nshow\n");
            string last = screen.Substring(screen.LastIndexOf("[scene"));

            Assert.Contains(popup + "TitleLabel: label \"Etc_GameOption_Btn\"", screen);
            // The popup path is absent from the last screen, so confirming closed the popup.
            Assert.DoesNotContain(popup, last);
            // Two steps up from 0.5 give 0.6 and one step down gives 0.45, so each click moves the
            // volume by 0.05. The values are checked to three decimals.
            Assert.Equal(0.6f, PlayerPrefs.GetFloat("CurrentBGMVolume"), 3);
            Assert.Equal(0.45f, PlayerPrefs.GetFloat("CurrentEffectVolume"), 3);
            // Besides being saved to PlayerPrefs, the new music volume is applied to the live
            // AudioManager.
            Assert.Equal(0.6f, AudioManager.Instance.BackGroundMusicVolume, 3);
        }
    }
}
