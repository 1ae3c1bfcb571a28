/*
 * Card message pairs for upgrade, evolution, deck setting, card slot retrieval and selling. The
 * upgrade, evolution and sell requests log an AnalyticsManager.Card event inside ResponseProtocol
 * before returning the reply, so the event fires on every call to that method. Upgrade and
 * evolution share the same request layout, a source card plus a list of card indices. Their
 * replies differ: a float fProb for upgrade and an int card index for evolution.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================
// 카드 강화
//====================================================
public class MSGCM_Player_Upgrade : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_PLAYER_UPGRADE );
	public _Data	m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		// Logged before the new reply is created, once per ResponseProtocol call; the false
		// argument is passed as is.
		AnalyticsManager.Card (AnalyticsManager.CardAction.Upgrade, false);
		return new MSGSM_Player_Upgrade ();
	}

	public class _Data : Protocol
	{
		public int nSourceCardIdx;
		/// <summary>
		/// Empty list until the caller adds card indices.
		/// </summary>
		public List<int> nFromIdxz		= new List<int> ();
	}
}

public class MSGSM_Player_Upgrade : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_PLAYER_UPGRADE );
	public _Data		m_Data = new _Data ();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// A float, unlike the evolution reply, which returns an int card index.
		/// </summary>
		public float	fProb;
	}
}


//====================================================
// 카드 합성
//====================================================
public class MSGCM_Player_Evolution : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_PLAYER_EVOLUTION );
	public _Data		m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		// Same logging pattern as the upgrade request, with the Evolution action.
		AnalyticsManager.Card (AnalyticsManager.CardAction.Evolution, false);
		return new MSGSM_Player_Evolution ();
	}
	
	public class _Data : Protocol
	{
		public int nSourceCardIdx;
		public List<int> nFromIdxz		= new List<int> ();
	}
}

public class MSGSM_Player_Evolution : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_PLAYER_EVOLUTION );
	public _Data		m_Data = new _Data ();
	
	public class _Data : Protocol
	{
		public int	nCardIdx;
	}
}

public class MSGCM_Cardz_Set : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CARDZ_SET );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Cardz_Set ();
	}

	public class _Data : Protocol
	{
		/// <summary>
		/// Carries one _Deckz object, created empty along with the request.
		/// </summary>
		public _Deckz	Deckz = new _Deckz ();
	}
}

public class MSGSM_Cardz_Set : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CARDZ_SET );
	/// <summary>
	/// The deck-set reply has only a header and a _Null body.
	/// </summary>
	public _Null		m_Data = new _Null ();
}

public class MSGCM_Cardz_Get : Protocol
{
	/// <summary>
	/// The header id is CM_CARD_GET, and the reply pairs with SM_CARD_GET.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CARD_GET );
	public _Null		m_Data = new _Null ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Cardz_Get ();
	}
}

public class MSGSM_Cardz_Get : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CARD_GET );
	public _Data		m_Data = new _Data ();
	
	public class _Data : Protocol
	{
        /// <summary>
        /// A list of ints that starts empty; it is the only field this reply declares.
        /// </summary>
        public List<int> mPlayerCardIdxSlot = new List<int>();
	}
}


//====================================================
// Comment : 카드판매
//====================================================
public class MSGCM_SHOP_SELL_Card : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_SHOP_SELL_CARD );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		// Sell requests log the Sell action the same way, before the reply is built.
		AnalyticsManager.Card (AnalyticsManager.CardAction.Sell, false);
		return new MSGSM_SHOP_SELL_Card ();
	}

	public class _Data : Protocol
	{
		/// <summary>
		/// Several cards can be listed in one sell request; the list starts empty.
		/// </summary>
		public List<int> nCardIdxz		= new List<int> ();
	}
}

public class MSGSM_SHOP_SELL_Card : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_SHOP_SELL_CARD );
	public _Null		m_Data = new _Null ();
}
