/// <summary>
/// Client message carrying a point count in m_Data; its reply is built as MSGSM_ViewMovieAD.
/// </summary>
public class MSGCM_ViewMovieAD : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.Value.CM_VIEWMOVIEAD);

    public class _Data : Protocol
    {
        public int nPoint;
    }

    public _Data m_Data = new _Data();
    public override Protocol ResponseProtocol()
    {
        return new MSGSM_ViewMovieAD();
    }
};
