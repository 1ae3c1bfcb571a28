/// <summary>
/// Item type of a box item, which opens the gacha result with its cards instead of the gift popup.
/// </summary>
public enum ShopCategory
{
    Box = 5,
}
