//====================================================
// Comment : 인앱 상품 구매 가능 여부 응답
//====================================================
public class MSGSM_Check_IAP : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CHECK_IAP );
	public _Null		m_Data = new _Null ();
}
