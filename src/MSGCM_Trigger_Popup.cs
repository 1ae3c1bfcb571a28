//====================================================
// Comment : 트리거 팝업 정보 요청
//====================================================
public class MSGCM_Trigger_Popup : Protocol
{
	/// <summary>
	/// Asks for the offer popups the server runs; search type 0 asks for all of them.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_TRIGGER_POPUP );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Trigger_Popup ();
	}

	public class _Data : Protocol
	{
		public int	nSearchType;
	}
}
