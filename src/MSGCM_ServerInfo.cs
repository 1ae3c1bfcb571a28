
/// <summary>
/// Request message with header id 10110 and an empty body; its reply is parsed as MSGSM_ServerInfo.
/// </summary>
public class MSGCM_ServerInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10110);
    public _Null m_Data = new _Null();
	
    public MSGCM_ServerInfo()
    {
    }
	
    public override Protocol ResponseProtocol()
    {
        return new MSGSM_ServerInfo();
    }
}
