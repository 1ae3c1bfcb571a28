using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The card screens through the Player: hangar, card info, lists, upgrade, evolve, sale, pieces, dictionary, gacha.</summary>
public class CardsPlayerTests
{
    private const string LogIn =
        "wait 1\nsend LoginUI OnClickAgree\nwait 3\nsend LoginUI Login 1\nwait 20\n" +
        "send MainMenuPanelManager/PanelRootObj/Title(Clone) OnClicked\nwait 3\nsend CommonUI/CommonPopup ClickedCancelBtn\nwait 1\n";
    private const string Root = "MainMenuPanelManager/PanelRootObj/";
    private const string Decks = "MainMenuPanelManager/FormationList/List/";
    private const string Cards = "MainMenuPanelManager/CardList/List/pool/";

    /// <summary>Logs in, plays the commands and quits; returns what the screen showed.</summary>
    private static string Play(string commands, out GameServer server)
    {
        FrameLoop.Reset();
        server = LoopbackServer.Start();
        StringWriter output = new StringWriter();
        GamePlayer.PlayerProgram.Run(new StringReader(LogIn + commands + "quit\n"), output);
        return output.ToString();
    }

    [Fact]
    public void TheHangarSwitchesDecksOpensCardInfoAndListsTheCardsAndSetDecks()
    {
        GameServer server;
        string[] screens = Play("send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Decks + "NextBtn\nwait 1\nshow\n" +
            "click " + Decks + "Deck1/Card0\nwait 2\nshow\nclick " + Root + "CardInfo(Clone)/PrevBtn\nwait 2\nshow\n" +
            "send MainMenuPanelManager ChangePanel Inventory\nwait 2\nshow\nsend MainMenuPanelManager/CardList/List SortStar\nwait 1\nshow\n" +
            "send MainMenuPanelManager ChangePanel SetDeck\nwait 2\nshow\n", out server).Split("[scene ");
        using (server)
        {
            // The second deck (cards 6 and 7: card rows 0 and 4), then card 6's info, and back.
            Assert.Contains(Decks + "Deck1/Card0/CharSprite: sprite icon_000_00", screens[1]);
            Assert.Contains(Decks + "Deck1/Card1/CharSprite: sprite icon_004_00", screens[1]);
            Assert.DoesNotContain(Decks + "Deck0/", screens[1]);
            Assert.Contains(Root + "CardInfo(Clone)/LabelPlaneName: label \"CardName_0\"", screens[2]);
            Assert.DoesNotContain("CardInfo(Clone)", screens[3]);
            Assert.Contains(Root + "Hangar(Clone)/CardInvenCountLabel: label \"7 / 100\"", screens[3]);
            // The five cards by the time they were got, then by stars (card row 4, three stars, first).
            Assert.Contains(Cards + "000/CharSprite: sprite icon_001_00", screens[4]);
            Assert.Contains(Cards + "004/CharSprite: sprite icon_004_00", screens[4]);
            Assert.Contains(Cards + "000/CharSprite: sprite icon_004_00", screens[5]);
            // One row for each set deck.
            Assert.Contains(Root + "SetDeck(Clone)/DragPanel/Grid/000/labelIdx: label \"1\"", screens[6]);
            Assert.Contains(Root + "SetDeck(Clone)/DragPanel/Grid/001/labelIdx: label \"2\"", screens[6]);
        }
    }

    [Fact]
    public void UpgradeNeedsMaterialsSendsTheRequestWithTwoAndShowsItsResult()
    {
        GameServer server;
        const string Upgrade = Root + "CardUpgrade(Clone)/";
        const string PickCard1 = "send MainMenuPanelManager ChangePanel CardUpgradeSelect\nwait 2\nclick " + Cards + "000\nwait 1\n";
        string[] screens = Play(PickCard1 + "click MainMenuPanelManager/SimpleCardInfo/UpgradeObj/SpecialUpgrade\nwait 2\nshow\n" +
            PickCard1 + "click MainMenuPanelManager/SimpleCardInfo/UpgradeObj/BasicUpgrade\nwait 2\n" +
            "click " + Upgrade + "StartUpgradeBtn\nwait 1\nshow\nsend CommonUI/CommonPopup ClickedCancelBtn\nwait 1\n" +
            // Cards 8 and 9, in no deck, are the materials.
            "click " + Upgrade + "SelectAllBtn\nwait 2\nclick " + Cards + "005\nclick " + Cards + "006\n" +
            "click " + Root + "CardUpgradeSelectMaterialAll(Clone)/OKBtn\nwait 2\nclick " + Upgrade + "StartUpgradeBtn\nwait 5\nshow\n", out server).Split("[scene ");
        using (server)
        {
            Assert.Contains(Root + "SpecialUpgrade(Clone)/cardItem/CharSprite: sprite icon_001_00", screens[1]);
            Assert.Contains("CommonUI/CommonPopup/descLabel: label \"Upgrade_Error_MaterialDesc\"", screens[2]);
            Assert.Contains("MSGCM_Player_Upgrade", server.Received);
            Assert.Contains(Upgrade + "upgradePopup/popupTitleNameLabel: label \"CardName_1\"", screens[3]);
            Assert.Contains(Upgrade + "upgradePopup/successLabel: label \"Upgrade_Success_1\"", screens[3]);
        }
    }
}
