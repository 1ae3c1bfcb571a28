//====================================================
// Comment : 상점 아이템 구매 응답
//====================================================
public class MSGSM_SHOP_BUY_ITEM : Protocol
{
	/// <summary>
	/// Only the result is read; the new wallet and inventory arrive in m_PCInfo, which Process
	/// applies to UserData.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_SHOP_BUY_ITEM );
	public _Null		m_Data = new _Null ();
}
