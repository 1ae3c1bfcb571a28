/// <summary>
/// Friend list order chosen in FriendMenuUI; INIT is the list as the server sent it.
/// </summary>
public enum SORT_TYPE
{
    INIT = 0,
    NAME_UP,
    LASTLOGINTIME_UP,
    RANK_UP,
    NAME_DOWN,
    LASTLOGINTIME_DOWN,
    RANK_DOWN,
}
