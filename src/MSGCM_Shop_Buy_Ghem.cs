//====================================================
// Comment : 골드(젬) 구매
//====================================================
public class MSGCM_Shop_Buy_Ghem : Protocol
{
	/// <summary>
	/// Buys one ghem pack by its ghem table index.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_SHOP_BUY_GHEM );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Shop_Buy_Ghem ();
	}

	public class _Data : Protocol
	{
		public int	nIdx = -1;
	}
}
