/// <summary>
/// In-game pickups handed to Player.GetItem, and the item type of the experience card buff.
/// </summary>
public enum ItemType
{
    Levelup = 0,
    Magnet,
    Shield,
    EXP_CARD,
}
