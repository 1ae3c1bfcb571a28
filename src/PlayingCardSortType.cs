/// <summary>
/// Card list order. The value is stored in PlayerPrefs, and 0 (GetTime) is the default.
/// </summary>
public enum PlayingCardSortType
{
    GetTime = 0,
    Star,
    Elemental,
    Type,
    Level,
    Attack,
    SalePrice,
    EnchantExp,
    Locking,
}
