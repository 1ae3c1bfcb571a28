public class MSGSM_Use_Item : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10401);
    public _Null m_Data = new _Null();
};
