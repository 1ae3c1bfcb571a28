/// <summary>
/// Favourability grade of a girl event scenario; the first grade is HateStranger.
/// </summary>
public enum EGirlFavorabiltyResult
{
    HateStranger = 1,
}
