/// <summary>
/// Server reply to item use, with a header and an empty body.
/// </summary>
public class MSGSM_Use_Item : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.Value.SM_USE_ITEM);
    public _Null m_Data = new _Null();
};
