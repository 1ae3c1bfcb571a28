/// <summary>
/// Kind of a chat line (_Chat.nChatKind). Notes are sent as 3 and system messages asked for as 4.
/// </summary>
public enum CHAT_TYPE
{
    RAID_SYSTEM = 2,
}
