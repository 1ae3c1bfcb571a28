/// <summary>
/// Plane class of a card (PlayingCardInfozData.nType, cast straight to this enum).
/// </summary>
public enum PlaneType
{
    None = 0,
    SF,
    NF,
    PF,
    AC,
    SC,
    MB,
    DB,
    SA,
}
