//====================================================
// Comment : 인앱 결제 영수증 검증
//====================================================
public class MSGCM_IAP : Protocol
{
	/// <summary>
	/// Hands a store receipt to the server, which checks it with the store before it gives the
	/// cash. Receipt type 1 is iOS (receipt only), 2 is Android (receipt and signature).
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_IAP );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_IAP ();
	}

	public class _Data : Protocol
	{
		public int		nReciptType;
		public int		nIAPInfoIdx = -1;
		public int		nCash;
		public string	szRecipt = string.Empty;
		public string	szSignature4GoogleString = string.Empty;
		public string	szTXID = string.Empty;
	}
}
