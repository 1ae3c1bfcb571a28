using UnityEngine;
using Xunit;
using static PlayerSession;

/// <summary>The card screens through the Player: hangar, card info, lists, upgrade, evolve, sale, pieces, dictionary, gacha.</summary>
public class CardsPlayerTests
{
    private const string Root = Panels;
    private const string Decks = "MainMenuPanelManager/FormationList/List/";
    private const string Cards = "MainMenuPanelManager/CardList/List/pool/";

    /// <summary>Logs in, plays the commands and quits; returns what the screen showed.</summary>
    private static string Play(string commands, out GameServer server)
    {
        server = LoopbackServer.Start();
        return Run(LogInToTheMainPanel + commands);
    }

    [Fact]
    public void TheHangarSwitchesDecksOpensCardInfoAndListsTheCardsAndSetDecks()
    {
        GameServer server;
        string[] screens = Play("click " + Root + "Main(Clone)/formationUI/Slot0\nwait 2\nshow\nclick " + Root + "CardInfo(Clone)/PrevBtn\nwait 2\n" +
            // Back on the main panel, the points received popup shows again.
            "send CommonUI/CommonPopup ClickedCancelBtn\nwait 1\n" +
            "send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Decks + "NextBtn\nwait 1\nshow\n" +
            "click " + Decks + "Deck1/Card0\nwait 2\nshow\nclick " + Root + "CardInfo(Clone)/PrevBtn\nwait 2\nshow\n" +
            "click " + Root + "Hangar(Clone)/InventoryBtn\nwait 2\nshow\n" +
            "click MainMenuPanelManager/CardList/List/SortBtn\nwait 1\nclick MainMenuPanelManager/CardList/List/SortPopup/SortStar\nwait 1\nshow\n" +
            "send MainMenuPanelManager ChangePanel SetDeck\nwait 2\nshow\n", out server).Split("[scene ");
        using (server)
        {
            // The main panel's front card (card 1), the hangar's second deck (cards 6 and 7: card rows 0 and 4), card 6's info, and back.
            Assert.Contains(Root + "CardInfo(Clone)/LabelPlaneName: label \"CardName_1\"", screens[1]);
            Assert.Contains(Decks + "Deck1/Card0/Active/CharSprite: sprite icon_000_00", screens[2]);
            Assert.Contains(Decks + "Deck1/Card1/Active/CharSprite: sprite icon_004_00", screens[2]);
            Assert.DoesNotContain(Decks + "Deck0/", screens[2]);
            Assert.Contains(Root + "CardInfo(Clone)/LabelPlaneName: label \"CardName_0\"", screens[3]);
            Assert.DoesNotContain("CardInfo(Clone)", screens[4]);
            Assert.Contains(Root + "Hangar(Clone)/CardInvenCountLabel: label \"10 / 100\"", screens[4]);
            // The cards by the time they were got (card 1 first), then by stars (card row 4, three stars, first).
            Assert.Contains(Cards + "000/Active/CharSprite: sprite icon_001_00", screens[5]);
            Assert.Contains(Cards + "004/Active/CharSprite: sprite icon_004_00", screens[5]);
            Assert.Contains(Cards + "000/Active/CharSprite: sprite icon_004_00", screens[6]);
            // One row for each set deck.
            Assert.Contains(Root + "SetDeck(Clone)/DragPanel/Grid/000/labelIdx: label \"1\"", screens[7]);
            Assert.Contains(Root + "SetDeck(Clone)/DragPanel/Grid/001/labelIdx: label \"2\"", screens[7]);
        }
    }

    [Fact]
    public void TheFormationEditorChangesADeckSendsTheDecksAndTheHangarShowsIt()
    {
        GameServer server;
        const string Editor = "click " + Root + "Hangar(Clone)/FormationBtn\nwait 2\n";
        // Deck 0 holds cards 1, 2 and 3: card 6 goes in slot 1, the remove entry (row 000) empties slot 2 but not the leader's,
        // and card 8, of card 1's kind, put in slot 1 swaps with the leader.
        string[] screens = Play("send MainMenuPanelManager ChangePanel Hangar\nwait 2\n" + Editor +
            "click " + Decks + "Deck0/Card1\nclick " + Cards + "004\nwait 1\nclick " + Cards + "000\nclick " + Decks + "Deck0/Card2\nwait 1\n" +
            "click " + Decks + "Deck0/Card0\nclick " + Cards + "000\nwait 1\nclick " + Cards + "006\nclick " + Decks + "Deck0/Card1\nwait 1\nshow\n" +
            "send MainMenuPanelManager ChangePrevPanel\nwait 3\nshow\n" +
            "send MainMenuPanelManager ChangePanelToNextMission\nwait 3\nclick " + Root + "FormationSelect(Clone)/FormationSettingBtn\nwait 2\nshow\n" +
            "send MainMenuPanelManager ChangePrevPanel\nwait 3\nshow\n", out server).Split("[scene ");
        using (server)
        {
            // Card 9, on an expedition, cannot join.
            Assert.Contains(Cards + "007/disableSprite: sprite card_disable", screens[1]);
            Assert.Equal(3, server.Received.FindAll(name => name == "MSGCM_Cardz_Set").Count);
            Assert.Contains(Root + "Hangar(Clone)/FormationBtn", screens[2]);
            Assert.Contains(Decks + "Deck0/Card0/Active/CharSprite: sprite icon_000_00", screens[2]);
            Assert.Contains(Decks + "Deck0/Card1/Active/LabelLevel: label \"Lv.MAX\"", screens[2]);
            Assert.Contains(Decks + "Deck0/Card1/Active/CharSprite: sprite icon_001_00", screens[2]);
            Assert.DoesNotContain(Decks + "Deck0/Card2/Active", screens[2]);
            // From the formation select and back to it.
            Assert.Contains("MainMenuPanelManager/CommonTitle/TitleLabel: label \"Hangar_Formation_Btn\"", screens[3]);
            Assert.Contains(Root + "FormationSelect(Clone)/FormationSettingBtn", screens[4]);
            Assert.Contains(Decks + "Deck0/Card0/Active/CharSprite: sprite icon_000_00", screens[4]);
        }
    }

    [Fact]
    public void UpgradeNeedsMaterialsTakesOnlyEnabledCardsAndEmptiesTheSlotsAfterItsResult()
    {
        GameServer server;
        const string Upgrade = Root + "CardUpgrade(Clone)/";
        const string PickCard1 = "send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Root + "Hangar(Clone)/UpgradeBtn\nwait 2\nclick " + Cards + "000\nwait 1\n";
        string[] screens = Play(PickCard1 + "click MainMenuPanelManager/SimpleCardInfo/UpgradeObj/SpecialUpgrade\nwait 2\nshow\n" +
            PickCard1 + "click MainMenuPanelManager/SimpleCardInfo/UpgradeObj/BasicUpgrade\nwait 2\n" +
            "click " + Upgrade + "StartUpgradeBtn\nwait 1\nshow\nsend CommonUI/CommonPopup ClickedCancelBtn\nwait 1\n" +
            // Of the base card 1, card 2 in a deck, card 9 exploring, the locked card 10 and card 8, only card 8 is taken.
            "click " + Upgrade + "SelectAllBtn\nwait 2\nclick " + Cards + "000\nclick " + Cards + "001\nclick " + Cards + "006\nclick " + Cards + "007\nclick " + Cards + "005\n" +
            "click " + Root + "CardUpgradeSelectMaterialAll(Clone)/OKBtn\nwait 2\nshow\nclick " + Upgrade + "StartUpgradeBtn\nwait 5\nshow\n", out server).Split("[scene ");
        using (server)
        {
            Assert.Contains(Root + "SpecialUpgrade(Clone)/cardItem/CharSprite: sprite icon_001_00", screens[1]);
            Assert.Contains("CommonUI/CommonPopup/Popup/descLabel: label \"Upgrade_Error_MaterialDesc\"", screens[2]);
            Assert.DoesNotContain("Upgrade_Error_MaterialDesc", screens[3]);
            // Card 8, a one-star card at its max level 20, counts a tenth of its level's exp (a level's exp is read at its level's row).
            Assert.Contains(Upgrade + "LabelExpGetValue: label \"3710\"", screens[3]);
            Assert.Contains(Upgrade + "Material0/Active/LabelLevel: label \"Lv.MAX\"", screens[3]);
            Assert.DoesNotContain(Upgrade + "Material1/", screens[3]);
            Assert.Contains("MSGCM_Player_Upgrade", server.Received);
            Assert.Contains(Upgrade + "upgradePopup/popupTitleNameLabel: label \"CardName_1\"", screens[4]);
            Assert.Contains(Upgrade + "upgradePopup/successLabel: label \"Upgrade_Success_1\"", screens[4]);
            Assert.DoesNotContain(Upgrade + "Material0/", screens[4]);
        }
    }

    [Fact]
    public void EvolveWithItsMaterialSendsTheRequestAndShowsTheEvolvedCard()
    {
        GameServer server;
        const string Select = "click MainMenuPanelManager/SimpleCardInfo/DefaultObj/SelectBtn\nwait 2\n";
        // Card 6 (card row 0, at its max level) evolves into card row 1 with card 8 as its one-star material.
        string[] screens = Play("send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Root + "Hangar(Clone)/EvolveBtn\nwait 2\nclick " + Cards + "003\nwait 1\n" + Select +
            "click " + Root + "CardEvolve(Clone)/Material0\nwait 2\nclick " + Cards + "005\nwait 1\n" + Select + "show\n" +
            "click " + Root + "CardEvolve(Clone)/EvolveBtn\nwait 5\nshow\n", out server).Split("[scene ");
        using (server)
        {
            Assert.Contains(Root + "CardEvolve(Clone)/resultCardItem/CharSprite: sprite icon_001_00", screens[1]);
            Assert.Contains(Root + "CardEvolve(Clone)/Material0/CharSprite: sprite icon_001_00", screens[1]);
            Assert.Contains(Root + "CardEvolve(Clone)/EvolveBtn: button\n", screens[1]);
            Assert.Contains("MSGCM_Player_Evolution", server.Received);
            Assert.Contains(Root + "CardInfo(Clone)/LabelPlaneName: label \"CardName_1\"", screens[2]);
        }
    }

    [Fact]
    public void ACardThatNoLongerEvolvesTranscendsWithTheMaterialsItNeeds()
    {
        GameServer server;
        // Card 8 (card row 1, at its max level) does not evolve; it transcends, and its row names no material.
        string screen = Play("send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Root + "Hangar(Clone)/EvolveBtn\nwait 2\nclick " + Cards + "005\nwait 1\n" +
            "click MainMenuPanelManager/SimpleCardInfo/DefaultObj/SelectBtn\nwait 2\nclick " + Root + "CardEvolve(Clone)/EvolveBtn\nwait 5\nshow\n", out server);
        using (server)
        {
            Assert.Contains("MSGCM_Card_Transcend", server.Received);
        }
    }

    [Fact]
    public void AThreeStarCardAtLevel40IsAThreeStarEvolveMaterialAndOneAtLevel30IsNot()
    {
        GameServer server;
        const string Select = "click MainMenuPanelManager/SimpleCardInfo/DefaultObj/SelectBtn\nwait 2\n";
        // Card 2 (two stars) shows its info; card 7 (card row 4, three stars, level 40) is the base, cards 11 and 12 (card row 4) at levels 40 and 30 are listed for its third slot, only the first enabled.
        string[] screens = Play("send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Decks + "Deck0/Card1\nwait 2\nshow\nclick " + Root + "CardInfo(Clone)/PrevBtn\nwait 2\n" +
            "click " + Root + "Hangar(Clone)/EvolveBtn\nwait 2\nclick " + Cards + "004\nwait 1\nshow\n" + Select +
            "click " + Root + "CardEvolve(Clone)/Material2\nwait 2\nshow\nclick " + Cards + "008\nwait 1\n" + Select + "show\n", out server).Split("[scene ");
        using (server)
        {
            Assert.Contains(Root + "CardInfo(Clone)/LevelMaxLabel: label \"Main_MaxLevel_Format 30\"", screens[1]);
            Assert.Contains("MainMenuPanelManager/SimpleCardInfo/LabelLevel: label \"40 / 40\"", screens[2]);
            Assert.DoesNotContain(Cards + "008/disableSprite", screens[3]);
            Assert.Contains(Cards + "009/disableSprite: sprite card_disable", screens[3]);
            Assert.Contains(Root + "CardEvolve(Clone)/Material2/LabelLevel: label \"Lv.MAX\"", screens[4]);
        }
    }

    [Fact]
    public void SaleSendsItsRequestTheDictionaryListsItsCardsAndPiecesMakeACardOnlyWhenEnough()
    {
        GameServer server;
        const string Pieces = Root + "CardPiece(Clone)/DragPanel/Grid/";
        // Card 8 is sold; card row 4 has 12 of its 10 pieces, card row 5 only 3.
        string[] screens = Play("send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Root + "Hangar(Clone)/SaleBtn\nwait 2\nclick " + Cards + "005\n" +
            "click " + Root + "CardSale(Clone)/SaleBtn\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 2\n" +
            "send MainMenuPanelManager ChangePanel Hangar\nwait 2\nclick " + Root + "Hangar(Clone)/DictionaryBtn\nwait 2\nclick " + Root + "CardDictionary(Clone)/Tab2\nwait 1\nshow\n" +
            "click " + Root + "CardDictionary(Clone)/SwitchBtn\nwait 2\nclick " + Pieces + "001\nwait 1\nshow\nsend CommonUI/CommonPopup ClickedCancelBtn\nwait 1\n" +
            "click " + Pieces + "000\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 4\nshow\n", out server).Split("[scene ");
        using (server)
        {
            Assert.Contains("MSGCM_SHOP_SELL_Card", server.Received);
            Assert.Contains(Root + "CardDictionary(Clone)/DragPanel/Grid/001/LabelName: label", screens[1]);
            Assert.Contains(Pieces + "000/labelPiece: label \"12\"", screens[2]);
            Assert.Contains(Pieces + "001/labelPiece: label \"3\"", screens[2]);
            Assert.Contains("CommonUI/CommonPopup/Popup/descLabel: label \"Piece_Lack_Desc\"", screens[2]);
            Assert.Single(server.Received.FindAll(m => m == "MSGCM_UseCardPiece"));
            Assert.Contains(Root + "CardPieceResult(Clone)/bigCardItem/LabelPlaneName: label \"CardName_4\"", screens[3]);
        }
    }

    [Fact]
    public void OneDrawShowsItsNewCardsInfoElevenShowAllTheirCardsAndASecretCardIsUsed()
    {
        GameServer server;
        const string Result = Root + "GachaResult(Clone)/";
        const string Confirm = "wait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 3\n";
        // A tap pulls the lever. The one draw (gacha 9) gives card row 5, not in the player's book; the eleven (gacha 11) card rows 1-3.
        string[] screens = Play("send MainMenuPanelManager ChangePanel Gacha\nwait 2\nclick " + Root + "Gacha(Clone)/FriendOnceBtn\n" + Confirm + "tap\nwait 10\nshow\n" +
            "click " + Root + "CardInfo(Clone)/PrevBtn\nwait 3\nclick " + Result + "BackBtn\nwait 2\n" +
            "click " + Root + "Gacha(Clone)/FriendElevenBtn\n" + Confirm + "tap\nwait 20\nshow\n" +
            // The secret card (card 10) opens with its key item.
            "send MainMenuPanelManager ChangePanel Inventory\nwait 2\nclick " + Cards + "007\n" + Confirm + "wait 2\nshow\n", out server).Split("[scene ");
        using (server)
        {
            Assert.Contains(Root + "CardInfo(Clone)/LabelPlaneName: label \"CardName_5\"", screens[1]);
            Assert.Contains(Result + "Card00/CharSprite: sprite icon_001_00", screens[2]);
            Assert.Contains(Result + "Card10/CharSprite: sprite icon_002_00", screens[2]);
            Assert.Contains(Result + "BackBtn: button", screens[2]);
            Assert.Equal(2, server.Received.FindAll(m => m == "MSGCM_SHOP_BUY_GOTCHA").Count);
            Assert.Contains("MSGCM_UseSecretCard", server.Received);
            Assert.Contains(Root + "SecretCardResult(Clone)/bigCardItem/LabelPlaneName: label \"CardName_3\"", screens[3]);
        }
    }
}
