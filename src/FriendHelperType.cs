/// <summary>
/// Where the helper of a mission came from; sent to the server as a number with the result.
/// </summary>
public enum FriendHelperType
{
    None = 0,
    Friend,
    Recommend,
    CashHelper,
    GhemHelper,
}
