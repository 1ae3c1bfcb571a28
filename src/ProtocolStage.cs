/*
 * Game start and result message pairs. Start sends the mission, a buddy payment type and the item
 * indices, and its reply is empty. Result sends the mission outcome, kill counts, bonus values and
 * buddy details; its reply names a card piece index and amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSGCM_GAME_START : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(11800);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int    nMissionIdx;
		public int    nBuddyPaymentType;

		/// <summary>
		/// The constructor replaces this null with an empty list, so a start request with no items
		/// still holds a list rather than null.
		/// </summary>
		public List<int> nItemIdxz = null;
		
		public _Data()
		{
			nItemIdxz = new List<int>();
		}
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_GAME_START();
	}
};

public class MSGSM_GAME_START : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(11801);
	public _Null 	 	m_Data 		= new _Null();
};

public class MSGCM_GAME_RESULT : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(11810);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		public int    nMissionIdx;
		public int    nGrade;
		public int    nBuddyIdx;
		public bool   bIsBuddy;
		public int    nGainGhem;
		public float  fBonusGhem;
		public float  fBonusExp;
		public int    nKillEnemyPlaneCnt;
		public int    nKillBossCnt;
		public int    nBuddyType;
		/// <summary>
		/// Stays true unless the caller sets it false; szBuddy_Id likewise stays empty unless
		/// assigned.
		/// </summary>
		public bool   bSuccess = true;
		public string szBuddy_Id 	= string.Empty;
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_GAME_RESULT();
	}
};

public class MSGSM_GAME_RESULT : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(11811);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		public int nCardPieceAmount;
		public int nCardPieceIdx = -1;
	}
};
