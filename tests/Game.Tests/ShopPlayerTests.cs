/*
 * Logs in through the Player and drives the shop tabs, the item inventory, the gift list with its
 * reward box, the daily login popup, and the package and stamina popups. Each test plays one
 * command script, with confirm messages closing popups between steps, and then checks the text of
 * its shows and the names of the requests the server received. Expected label text comes from
 * LanguageData, so those checks follow the string table rather than fixed words.
 */
using UnityEngine;
using Xunit;
using static PlayerSession;

public class ShopPlayerTests
{
    private const string Shop = "MainMenuPanelManager/PanelRootObj/Shop(Clone)";

    /// <summary>Plays the commands after logging in; returns the screens shown and the requests the server received.</summary>
    private static string Play(string commands, out System.Collections.Generic.List<string> received)
    {
        // Logging in is part of the same run, so each test starts from the main panel with the
        // default player.
        using (GameServer server = LoopbackServer.Start())
        {
            string screen = Run(LogInToTheMainPanel + commands);
            received = server.Received;
            return screen;
        }
    }

    /// <summary>How a label showing that UI string looks on the screen.</summary>
    private static string Label(string key)
    {
        // Every call comes after Play has returned, so the lookup uses whatever strings the played
        // session left loaded; the quotes match how show prints a label.
        return "label \"" + LanguageData.UIString(key) + "\"";
    }

    [Fact]
    public void TheShopTabsListTheirRowsAndBuyGhemAndItemsWhileACashPurchaseEndsUnpaid()
    {
        System.Collections.Generic.List<string> received;
        // Eight shows, in order: the cash tab, the unpaid pack's result, the ghem tab, the ghem
        // purchase's result, the item tab, the bought item's result, the too-little-ghem popup and
        // the ingame shop. The ClickedConfirmBtn at the start of each later line closes the popup
        // the line before left open.
        string screen = Play(
            "send MainMenuPanelManager ChangePanel Shop\nwait 3\nshow\n" +
            // A cash pack: the store stand-in answers unpaid.
            "click " + Shop + "/DragPanel/Grid/000\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 2\nshow\n" +
            "send CommonUI/CommonPopup ClickedConfirmBtn\nsend " + Shop + " OnClickGhemShop\nwait 1\nshow\n" +
            "click " + Shop + "/DragPanel/Grid/001\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 2\nshow\n" +
            "send CommonUI/CommonPopup ClickedConfirmBtn\nsend " + Shop + " OnClickItemShop\nwait 1\nshow\n" +
            // An item for 100 ghem, then one for more ghem than the player has.
            "click " + Shop + "/DragPanel/Grid/000\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 2\nshow\n" +
            "send CommonUI/CommonPopup ClickedConfirmBtn\nclick " + Shop + "/DragPanel/Grid/004\nwait 1\nshow\n" +
            "send CommonUI/CommonPopup ClickedConfirmBtn\nsend MainMenuPanelManager ChangePanel IngameShop\nwait 2\nshow\n", out received);

        Assert.Contains(Shop + "/DragPanel/Grid/001/CashLabel: label \"200\"", screen);
        Assert.Contains(Label(LanguageKey.Buy_Package_Fail_Title), screen);
        // The ghem count is shown with a thousands separator, unlike the cash price of 200 above.
        Assert.Contains(Shop + "/DragPanel/Grid/001/GhemLabel: label \"2,000\"", screen);
        Assert.Contains(Label(LanguageKey.Shop_BuyGhem_ResultDesc), screen);
        Assert.Contains(Shop + "/DragPanel/Grid/001/TitleLabel: " + Label("Shop_Item_05"), screen);
        Assert.Contains(Label(LanguageKey.Common_BuySuccess_TitleLabel), screen);
        Assert.Contains(Label(LanguageKey.Common_InsufficientGhem_PopupTitle), screen);
        Assert.Contains("IngameShop(Clone)/DragPanel/Grid/001/TitleLabel: " + Label("Item_33"), screen);
        Assert.Contains("MSGCM_Check_IAP", received);
        Assert.DoesNotContain("MSGCM_IAP", received);
        Assert.Contains("MSGCM_Shop_Buy_Ghem", received);
        // Exactly one item purchase: the item costing more ghem than the player holds opens its
        // popup without sending a request.
        Assert.Single(received, "MSGCM_SHOP_BUY_ITEM");
    }

    [Fact]
    public void TheItemInventoryListsThePlayersItemsAndUsingOneSendsItsRequest()
    {
        System.Collections.Generic.List<string> received;
        const string Items = "MainMenuPanelManager/PanelRootObj/ItemInventory(Clone)/DragPanel/Grid/";
        // No show follows the use, so the item rows below are checked as listed before row 001 was
        // used; only the request proves the use.
        string screen = Play(
            "send MainMenuPanelManager OnClickEtcTab\nwait 2\nclick MainMenuPanelManager/PanelRootObj/World(Clone)/BtnItemInventory\nwait 2\nshow\n" +
            "click " + Items + "001/UseBtn\nwait 1\nsend CommonUI/CommonPopup ClickedConfirmBtn\nwait 2\n", out received);

        Assert.Contains(Items + "000/ItemName: " + Label("Item_00"), screen);
        Assert.Contains(Items + "001/ItemName: " + Label("Item_02"), screen);
        Assert.Contains("MSGCM_Use_Item", received);
    }

    [Fact]
    public void TheGiftListTakesOneGiftOpensABoxThenTakesAllAndTheDailyLoginPopupShowsItsDays()
    {
        System.Collections.Generic.List<string> received;
        const string Gift = "MainMenuPanelManager/PanelRootObj/Gift(Clone)";
        const string LoginEvent = "MainMenuPanelManager/PanelRootObj/Main(Clone)/LoginEventPopup/";
        // Shows, in order: the gift list, the reward box opened on Box2, and the login event
        // popup. Row 002, the Welcome gift, is taken alone before row 001's box, and the take-all
        // comes last.
        string screen = Play(
            "send MainMenuPanelManager ChangePanel Gift\nwait 2\nshow\n" +
            "click " + Gift + "/DragPanel/Grid/002\nwait 2\nsend " + Gift + " OnClickPopupCloseBtn\n" +
            // The card box: the picked box holds the reply's card.
            "click " + Gift + "/DragPanel/Grid/001\nwait 3\nclick " + Gift + "/RewardBoxUI(Clone)/UIObj/Box2\nwait 5\nshow\n" +
            "click " + Gift + "/RewardBoxUI(Clone)/UIObj/OKBtn\nwait 1\n" +
            "send " + Gift + " OnClickAllTakeBtn\nwait 2\nsend MainMenuPanelManager ChangePanel Main\nwait 3\n" +
            "send MainMenuPanelManager/PanelRootObj/Main(Clone) OnClickLoginEventBtn\nwait 2\nshow\n", out received);

        // These rows come from the first show, before any gift was taken.
        Assert.Contains(Gift + "/DragPanel/Grid/000/TitleLabel: label \"Daily bonus\"", screen);
        Assert.Contains(Gift + "/DragPanel/Grid/002/TitleLabel: label \"Welcome\"", screen);
        Assert.Contains(Gift + "/RewardBoxUI(Clone)/UIObj/Box2/Reward/Card/CharSprite: sprite icon_001_00", screen);
        Assert.Contains("MSGCM_Gift_Take", received);
        Assert.Contains("MSGCM_Gift_RewardBox", received);
        Assert.Contains("MSGCM_All_Gift_Take", received);
        // Today's ghem, tomorrow's cash and the tenth day's card.
        Assert.Contains(LoginEvent + "Today/Reward/Money/valueLabel: label \"1000\"", screen);
        Assert.Contains(LoginEvent + "Tomorrow/Reward/Cash/valueLabel: label \"10\"", screen);
        Assert.Contains(LoginEvent + "Day9/Reward/Card/CharSprite: sprite icon_002_00", screen);
    }

    [Fact]
    public void APackagePopupOpensFromThePackageButtonClosesAndIsNotShownTodayAndTheStaminaOfferShowsItsTexts()
    {
        System.Collections.Generic.List<string> received;
        // Both package popups are closed before the package button is pressed; the shows that
        // follow are the button's popup, the main menu after Not Today and close, and the stamina
        // offer.
        string screen = Play(
            "send MainMenuPanelManager/PackagePopup00/CloseBtn/Popup00 OnClick\nsend MainMenuPanelManager/PackagePopup01/CloseBtn/Popup01 OnClick\n" +
            "send MainMenuPanelManager/PanelRootObj/Main(Clone) OnClickedPackageBtn\nwait 1\nshow\n" +
            "click MainMenuPanelManager/PackagePopup00/NotTodayBtn/Popup00\nclick MainMenuPanelManager/PackagePopup00/CloseBtn/Popup00\nwait 1\nshow\n" +
            // The stamina offer follows the too-little-stamina popup.
            "send CommonUI/CommonPopup ShowInsufficientStaminaPopup\nwait 1\nsend CommonUI/CommonPopup ClickedCancelBtn\nwait 1\nshow\n", out received);
        // The indices assume each show begins with the MainMenu scene header, so the three shows
        // land in elements 1 to 3 and element 0 holds the output before the first.
        string[] screens = screen.Split("[scene MainMenu]");

        Assert.Contains("MainMenuPanelManager/PackagePopup00/NotTodayBtn/Popup00/Label: " + Label(LanguageKey.Shop_BuyPackagePopup_NotAgain), screens[1]);
        Assert.Contains("MainMenuPanelManager/PackagePopup01/", screens[1]);
        Assert.DoesNotContain("MainMenuPanelManager/PackagePopup00/", screens[2]);
        // The popup of the package shown first (the last row) is not to be shown again today.
        Assert.Equal(System.DateTime.Now.Day, PlayerPrefs.GetInt("NotPopup_1"));
        Assert.Contains("MainMenuPanelManager/TriggerPopup/titleLabel: " + Label("TriggerPopup_Common_Title"), screens[3]);
        // The description is the string formatted with 10 and 1, and the price label shows the
        // same 10.
        Assert.Contains("MainMenuPanelManager/TriggerPopup/descLabel: label \"" + string.Format(LanguageData.UIString("TriggerPopup_Stamina_Desc"), 10, 1) + "\"", screens[3]);
        Assert.Contains("MainMenuPanelManager/TriggerPopup/priceLabel: label \"10\"", screens[3]);
    }
}
