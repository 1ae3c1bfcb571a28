/*
 * Two card message pairs. The transcend request names a source card and a list of card indices,
 * and its reply returns one card index. The card piece request sends one piece index, and its
 * reply returns a full _PlayerCard. Both requests create their reply in ResponseProtocol.
 */
using System.Collections.Generic;
using UnityEngine;

//////////////////////////////////////////////////////////////////////////
// Comment : 카드 초월
//////////////////////////////////////////////////////////////////////////
public class MSGCM_Card_Transcend : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CARD_TRANSCEND );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Card_Transcend ();
	}

	public class _Data : Protocol
	{
		/// <summary>
		/// Starts at -1, like every int index field in this file's data classes, until it is
		/// assigned.
		/// </summary>
		public int nSourceCardIdx = -1;
		/// <summary>
		/// Starts as an empty list; the caller adds each card index to it.
		/// </summary>
		public List<int> nFromIdxz		= new List<int> ();
	}
}

public class MSGSM_Card_Transcend : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CARD_TRANSCEND );
	public _Data		m_Data = new _Data ();

	public class _Data : Protocol
	{
		/// <summary>
		/// Holds -1 unless a value is filled in.
		/// </summary>
		public int nCardIdx = -1;
	}
}


//////////////////////////////////////////////////////////////////////////
// Comment : 사용되지 않는 카드 파편 사용 요청
//////////////////////////////////////////////////////////////////////////
public class MSGCM_UseCardPiece : Protocol
{
    public _MSGHeader	MSGHeader = new _MSGHeader(MSG.Value.CM_CARD_USE_CARDPIECE);
    public _Data		m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_UseCardPiece();
    }

    public class _Data : Protocol
    {
        public int nCardPieceIdx = -1;
    }
}

//////////////////////////////////////////////////////////////////////////
// Comment : 사용되지 않는 카드 파편 사용 응답
//////////////////////////////////////////////////////////////////////////
public class MSGSM_UseCardPiece : Protocol
{
    public _MSGHeader	MSGHeader = new _MSGHeader(MSG.Value.SM_CARD_USE_CARDPIECE);
    public _Data		m_Data = new _Data();

    public class _Data : Protocol
    {
        /// <summary>
        /// Created with the reply, so Card is non-null even before any of its values are filled in.
        /// </summary>
        public _PlayerCard	Card = new _PlayerCard();
    }
}
