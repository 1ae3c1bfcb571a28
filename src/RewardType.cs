/// <summary>
/// Reward kinds as the server numbers them; the same numbers as RewardData.type (0 item, 1 card,
/// 2 money, 3 reward box, 4 cash, 5 FP).
/// </summary>
public enum RewardType
{
    Item = 0,
    Card = 1,
    Ghem = 2,
    RewardBox = 3,
    Cash = 4,
    FP = 5,

    PLAYING_CARD = Card,
    PLAYING_CARD_BOX = RewardBox,
}
