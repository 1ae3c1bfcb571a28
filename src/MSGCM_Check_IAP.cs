//====================================================
// Comment : 인앱 상품 구매 가능 여부 확인
//====================================================
public class MSGCM_Check_IAP : Protocol
{
	/// <summary>
	/// Asks before going to the store whether this product may be bought now (packages that can
	/// only be bought once or once a month).
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CHECK_IAP );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Check_IAP ();
	}

	public class _Data : Protocol
	{
		public int	nIAPInfoIdx = -1;
	}
}
