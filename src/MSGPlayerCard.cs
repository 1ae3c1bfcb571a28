/*
 * Card lock message pair. The request names a card by nIdx and carries a bLocking flag. The
 * reply's data class holds the same two fields.
 */
using UnityEngine;

//====================================================
// Comment : 카드 락킹
//====================================================
public class MSGCM_CardLocking : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CARD_LOCKING );
	public _Data	m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_CardLocking ();
	}

	public class _Data : Protocol
	{
		/// <summary>
		/// Starts at -1 until the caller assigns a card index.
		/// </summary>
		public int	nIdx		= -1;
		public bool	bLocking;
	}
}

//====================================================
// Comment : 카드 락킹 응답
//====================================================
public class MSGSM_CardLocking : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CARD_LOCKING );
	public _Data	m_Data = new _Data ();

	public class _Data : Protocol
	{
		/// <summary>
		/// Also starts at -1; a reply whose fields are never filled keeps that value and bLocking
		/// stays false.
		/// </summary>
		public int	nIdx		= -1;
		public bool bLocking;
	}
}
