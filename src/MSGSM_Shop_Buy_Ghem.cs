//====================================================
// Comment : 골드(젬) 구매 응답
//====================================================
public class MSGSM_Shop_Buy_Ghem : Protocol
{
	/// <summary>
	/// The reply header takes code 11021, one above the code MSGCM_Shop_Buy_Ghem sends.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_SHOP_BUY_GHEM );
	/// <summary>
	/// The reply has no body fields of its own, so m_Data is _Null.
	/// </summary>
	public _Null		m_Data = new _Null ();
}
