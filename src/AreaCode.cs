/// <summary>
/// Area codes compared with GlobalVariables.areaCode. They are strings, so callers may also
/// switch on the literal ("KR", "JP").
/// </summary>
public static class AreaCode
{
    public const string KR = "KR";
    public const string JP = "JP";
}
