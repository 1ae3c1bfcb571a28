/// <summary>
/// Outcome of a finished PVP match; any other value is a rejected match.
/// </summary>
public enum PVPResultType
{
    Win = 0,
    Lose,
    Draw,
}
