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
            Assert.Contains(Root + "Hangar(Clone)/CardInvenCountLabel: label \"5 / 100\"", screens[3]);
            // The five cards by the time they were got, then by stars (card row 4, three stars, first).
            Assert.Contains(Cards + "000/CharSprite: sprite icon_001_00", screens[4]);
            Assert.Contains(Cards + "004/CharSprite: sprite icon_004_00", screens[4]);
            Assert.Contains(Cards + "000/CharSprite: sprite icon_004_00", screens[5]);
            // One row for each set deck.
            Assert.Contains(Root + "SetDeck(Clone)/DragPanel/Grid/000/labelIdx: label \"1\"", screens[6]);
            Assert.Contains(Root + "SetDeck(Clone)/DragPanel/Grid/001/labelIdx: label \"2\"", screens[6]);
        }
    }
}
