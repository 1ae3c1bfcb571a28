/// <summary>
/// Grade of a cleared mission, counted in stars; SS is every star.
/// </summary>
public enum EMissionResult
{
    SS = 3,
}
