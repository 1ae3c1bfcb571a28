//====================================================
// Comment : 상점 아이템 구매
//====================================================
public class MSGCM_SHOP_BUY_ITEM : Protocol
{
	/// <summary>
	/// Buys one shop entry by its shop table index; bIsUseItem asks the server to apply the bought
	/// item at once (inventory slots, stamina, continues).
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_SHOP_BUY_ITEM );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_SHOP_BUY_ITEM ();
	}

	public class _Data : Protocol
	{
		public int	nShopInfoIdx = -1;
		public bool	bIsUseItem;
	}
}
