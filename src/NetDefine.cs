/// <summary>
/// Numbers shared with the server.
/// </summary>
public static class NetDefine
{
    /// <summary>
    /// nMissionType of the special mission list; hard is the same number as MissionType.MT_HARD.
    /// </summary>
    public enum MissionType
    {
        hard = global::MissionType.MT_HARD,
    }
}
