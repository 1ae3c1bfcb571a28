//====================================================
// Comment : 시크릿 카드 사용
//====================================================
public class MSGCM_UseSecretCard : Protocol
{
	/// <summary>
	/// Opens one secret card from the inventory; the reply carries the cards it gave.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_USE_SECRETCARD );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_UseSecretCard ();
	}

	public class _Data : Protocol
	{
		public int	nCardIdx = -1;
	}
}
