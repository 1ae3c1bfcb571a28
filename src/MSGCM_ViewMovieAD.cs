public class MSGCM_ViewMovieAD : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14200);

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
