/// <summary>
/// Holds the string key for each panel as a static readonly field, one per panel, and every value
/// is distinct. The value, not the field name, is what any comparison sees, and the two do not
/// always match word for word. Because the fields are static readonly rather than const, they are
/// set when the class is first used, cannot be switch case labels or attribute arguments, and other
/// assemblies read the current value at run time instead of a copy baked in at compile time.
/// </summary>
public static class PanelNames
{
    public static readonly string PANEL_MAIN = "Main";
    public static readonly string PANEL_TITLE = "Title";
    public static readonly string PANEL_INPUT = "Input";
    public static readonly string PANEL_GAME_RESULT = "GameResult";
    public static readonly string PANEL_HELPER_FRIEND_REQ = "HelperFriendReq";
    public static readonly string PANEL_GIFT = "Gift";
    /// <summary>
    /// PVP and RVR are all-caps values and Shop_PVP is the only one with an underscore; default
    /// string equality is case-sensitive, so these exact spellings matter.
    /// </summary>
    public static readonly string PANEL_PVP = "PVP";
    public static readonly string PANEL_SHOP_PVP = "Shop_PVP";
    public static readonly string PANEL_ACHIEVEMENT = "Achievement";
    public static readonly string PANEL_GIRL_EVENT = "GirlEvent";
    public static readonly string PANEL_GIRL_EVENT_LOCATION = "GirlEventLocation";
    public static readonly string PANEL_GIRL_EVENT_DETAIL_INFO = "GirlEventDetailInfo";
    public static readonly string PANEL_GIRL_SCRIPT = "GirlScript";
    public static readonly string PANEL_QUEST = "Quest";
    public static readonly string PANEL_SPECIAL_QUEST = "SpecialQuest";
    /// <summary>
    /// The value has no List suffix, although the field name carries one.
    /// </summary>
    public static readonly string PANEL_FRIENDS_WINGMAN_LIST = "FriendsWingman";
    /// <summary>
    /// Some values are prefixes of others, as Raid is of RaidRoom and RaidNewRoom, so only
    /// whole-string comparison tells them apart.
    /// </summary>
    public static readonly string PANEL_RAID = "Raid";
    public static readonly string PANEL_RAID_ROOM = "RaidRoom";
    public static readonly string PANEL_RAID_NEWROOM = "RaidNewRoom";
    public static readonly string PANEL_RVR = "RVR";
    public static readonly string PANEL_CHALLENGE = "Challenge";
    public static readonly string PANEL_CHALLENGE_DECK = "ChallengeDeck";
    public static readonly string PANEL_SPECIAL_MISSION = "SpecialMission";
    public static readonly string PANEL_FORMATION_SELECT = "FormationSelect";
    public static readonly string PANEL_INGAME_SHOP = "IngameShop";
    public static readonly string PANEL_EXPLORE = "Explore";
    public static readonly string PANEL_EXPLORE_CARD = "ExploreCard";
    public static readonly string PANEL_EXPLORE_TIME = "ExploreTime";
    public static readonly string PANEL_HANGAR = "Hangar";
    public static readonly string PANEL_FORMATIONFLIGHT = "FormationFlight";
    /// <summary>
    /// The card groups share prefixes too: CardUpgradeSelect is a prefix of
    /// CardUpgradeSelectMaterialAll, and CardEvolveSelect of CardEvolveSelectMaterial.
    /// </summary>
    public static readonly string PANEL_CARD_UPGRADE_SELECT = "CardUpgradeSelect";
    public static readonly string PANEL_CARD_UPGRADE_SELECT_MATERIAL_ALL = "CardUpgradeSelectMaterialAll";
    public static readonly string PANEL_CARD_UPGRADE_RESULT = "CardUpgradeResult";
    public static readonly string PANEL_CARD_UPGRADE = "CardUpgrade";
    public static readonly string PANEL_CARD_EVOLVE = "CardEvolve";
    public static readonly string PANEL_CARD_EVOLVE_SELECT = "CardEvolveSelect";
    public static readonly string PANEL_CARD_EVOLVE_SELECT_MATERIAL = "CardEvolveSelectMaterial";
    /// <summary>
    /// Referenced by this field name as spelled; its value is CardEvolveResult.
    /// </summary>
    public static readonly string PANEL_CARD_EVLOVE_RESULT = "CardEvolveResult";
    public static readonly string PANEL_CARD_DICTIONARY = "CardDictionary";
    public static readonly string PANEL_CARD_PIECE = "CardPiece";
    public static readonly string PANEL_CARD_PIECE_RESULT = "CardPieceResult";
    public static readonly string PANEL_CARD_SALE = "CardSale";
    public static readonly string PANEL_CARD_INFO = "CardInfo";
    public static readonly string PANEL_SET_DECK = "SetDeck";
    public static readonly string PANEL_SPECIAL_UPGRADE = "SpecialUpgrade";
    public static readonly string PANEL_INVENTORY = "Inventory";
    public static readonly string PANEL_ITEM_INVENTORY = "ItemInventory";
    public static readonly string PANEL_SECRET_CARD_RESULT = "SecretCardResult";
    public static readonly string PANEL_FRIEND_LIST = "FriendList";
    public static readonly string PANEL_FRIEND_REQUESTACCEPT = "FriendRequestAccept";
    public static readonly string PANEL_FRIEND_SEARCH = "FriendSearch";
    public static readonly string PANEL_GACHA = "Gacha";
    public static readonly string PANEL_GACHA_RESULT = "GachaResult";
    public static readonly string PANEL_SHOP = "Shop";
    public static readonly string PANEL_ETC = "Etc";
    public static readonly string PANEL_SERIAL_NUMBER = "SerialNumber";
    public static readonly string PANEL_RECOMMEND_FRIEND = "RecommendFriend";
    public static readonly string PANEL_WORLD = "World";
    public static readonly string PANEL_HARDDUNGEON_LIST = "HardDungeonList";
    public static readonly string PANEL_WEEKDAYDUNGEON_LIST = "WeekdayDungeonList";
}
