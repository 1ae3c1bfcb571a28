/*
 * Gift-box message pairs for take, delete, read, reward box, save toggle, developer add,
 * delete-all and take-all. Each request sends a gift index, sometimes with a flag, or an empty
 * payload, and its ResponseProtocol returns a new instance of its reply class. The take and
 * reward-box replies carry nType, nAmount, nGhem, a _PCInfo and a card. The delete-all reply
 * returns a string-keyed gift dictionary, and the other replies are empty. Every reply header in
 * this file is one above its request header.
 */
using UnityEngine;
using System.Collections.Generic;

//선물 수령
public class MSGCM_Gift_Take : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12400);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int nGiftIdx;
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Gift_Take();
	}
};

public class MSGSM_Gift_Take : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12401);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		public int nType;
		public int nAmount;
		public int nGhem;
		public _PCInfo m_PCInfo 			= new _PCInfo();
		public _PlayerCard Card 			= new _PlayerCard();
		/// <summary>
		/// Null in the initializer, but the constructor replaces it with an empty list, so a
		/// freshly created reply never has a null Cardz.
		/// </summary>
		public List<_PlayerCard> Cardz		=null;
		public _Data()
		{
			Cardz = new List<_PlayerCard>();
		}
	}
};
	
//선물 삭제
public class MSGCM_Gift_Del : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12410);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int nGiftIdx;
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Gift_Del();
	}
};

public class MSGSM_Gift_Del : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12411);
	public _Null 	 	m_Data 		= new _Null();
};

//선물 읽음 처리
public class MSGCM_Gift_Read : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12420);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int nGiftIdx;
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Gift_Read();
	}
};

public class MSGSM_Gift_Read : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12421);
	public _Null 	 	m_Data 		= new _Null();
};

public class MSGCM_Gift_RewardBox : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12430);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int nGiftIdx;
		public int nRetryType;
		/// <summary>
		/// bdefault stays true unless the caller clears it, and nRetryType defaults to 0.
		/// </summary>
		public bool bdefault = true;
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Gift_RewardBox();
	}
};

public class MSGSM_Gift_RewardBox : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12431);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		public int nType;
		public int nAmount;
		public int nGhem;
		public _PCInfo m_PCInfo 			= new _PCInfo();
		public _PlayerCard Card 			= new _PlayerCard();
	}
};

// 개발자 선물 추가
public class MSGCM_Dev_Gift_Add : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12490);
	public _Data 	 	m_Data 		= new _Data();	
	
	/// <summary>
	/// Sends an empty _Data object rather than _Null, as the delete-all and take-all requests also
	/// do.
	/// </summary>
	public class _Data : Protocol
	{
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Dev_Gift_Add();
	}
};

public class MSGSM_Dev_Gift_Add : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12491);
	public _Null 	 	m_Data 		= new _Null();
};

// 선물함 전체 삭제
public class MSGCM_All_Gift_Del : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12412);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_All_Gift_Del();
	}
};

public class MSGSM_All_Gift_Del : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12413);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		//저장 안되어 있는 선물
		public Dictionary<string, _Gift> m_GiftBox = new Dictionary<string, _Gift>();
	}
};

//선물 전체 보상 받기 시 : protocol
public class MSGCM_All_Gift_Take : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12402);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_All_Gift_Take();
	}
};

public class MSGSM_All_Gift_Take : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12403);
	/// <summary>
	/// Unlike the single take reply, which returns the granted values, the take-all reply carries
	/// no data.
	/// </summary>
	public _Null 	 	m_Data 		= new _Null();
};

// 저장 함
public class MSGCM_Gift_Save_On_Off : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12404);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int nGiftIdx;
		/// <summary>
		/// Pairs the gift index with the value to set, so one request can either turn saving on or
		/// turn it off.
		/// </summary>
		public bool bSave;
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Gift_Save_On_Off();
	}
};

public class MSGSM_Gift_Save_On_Off : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(12405);
	public _Null 	 	m_Data 		= new _Null();
};
