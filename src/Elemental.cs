/// <summary>
/// Element of a card or enemy (nElementalType, cast straight to this enum): 1 fire, 2 nature,
/// 3 water, 4 light, 5 darkness, as InfozHelper lists them. All matches every element.
/// </summary>
public enum Elemental
{
    None = 0,
    Red = 1,
    Green = 2,
    Blue = 3,
    Yellow = 4,
    Purple = 5,
    All = 6,
}
