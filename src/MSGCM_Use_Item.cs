//====================================================
// Comment : 아이템 사용
//====================================================
public class MSGCM_Use_Item : Protocol
{
	/// <summary>
	/// Uses an amount of one inventory item, by its inventory index.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_USE_ITEM );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Use_Item ();
	}

	public class _Data : Protocol
	{
		public int	nItemIdx = -1;
		public int	nAmount;
	}
}
