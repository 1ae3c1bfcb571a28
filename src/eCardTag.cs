/// <summary>
/// Card tag (PlayingCardInfozData.nTag); tag 3 is a secret card.
/// </summary>
public enum eCardTag
{
    SECRET = 3,
}
