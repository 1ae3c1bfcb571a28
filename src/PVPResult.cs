/// <summary>
/// State of a PVP match in the list: not answered, accepted and running, or finished.
/// </summary>
public enum PVPResult
{
    None = 0,
    Accept,
    Result,
}
