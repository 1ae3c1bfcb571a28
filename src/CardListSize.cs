/// <summary>
/// Clip layout of a card list, one per panel that shows it.
/// </summary>
public enum CardListSize
{
    Default = 0,
    FormationPanel,
    SalePanel,
    SelectPanel,
    SelectWithBtnPanel,
    ChallengeDeckPanel,
    Big,
    Full,
}
