//====================================================
// Comment : 인앱 결제 영수증 검증 응답
//====================================================
public class MSGSM_IAP : Protocol
{
	/// <summary>
	/// A true result means the receipt was accepted; the new cash comes in m_PCInfo.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_IAP );
	public _Null		m_Data = new _Null ();
}
