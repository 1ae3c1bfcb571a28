/*
 * Purchase pair whose request sends nGachaIdx and whose reply returns the resulting cards in
 * Cardz.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSGCM_SHOP_BUY_GOTCHA : Protocol
{
	public _MSGHeader MSGHeader 	= new _MSGHeader(11100);
	public _Data m_Data 			= new _Data();

	public class _Data : Protocol
	{
		public int nGachaIdx;
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_SHOP_BUY_GOTCHA();
	}
};


public class MSGSM_SHOP_BUY_GOTCHA : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(11101);
	public _Data 		m_Data 		= new _Data();

	public class _Data : Protocol
	{
		/// <summary>
		/// The constructor replaces this null with an empty list, so a fresh reply never has a null
		/// Cardz.
		/// </summary>
		public List<_PlayerCard> Cardz = null;

		public _Data()
		{
			Cardz = new List<_PlayerCard>();
		}
	}	
};
