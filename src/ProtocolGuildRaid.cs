/*
 * GM message pairs for raid settings. One pair fetches raid entries, filtered by nSearchType, into
 * a string-keyed dictionary of _RaidInfo. The other pair sends a dictionary of the same type and
 * gets an empty reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSGCM_GM_GetRaidInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90400);
	public _Data 	 	m_Data 		= new _Data();

	public class _Data : Protocol
	{
		public int    nSearchType = 0; //1.검색 없을경우  2.특정 타입
	}

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_GM_GetRaidInfo();
	}
};

public class MSGSM_GM_GetRaidInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90401);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Null in the initializer, then set to an empty dictionary by the constructor, so every
		/// new instance has a dictionary ready to fill.
		/// </summary>
		public Dictionary<string, _RaidInfo> RaidInfo = null;

		public _Data()
		{
			RaidInfo = new Dictionary<string, _RaidInfo>();
		}
	}
};

public class MSGCM_GM_UpdateRaidInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90500);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Same dictionary type as the fetch reply's RaidInfo, with the same constructor setup, so
		/// a new request starts out empty.
		/// </summary>
		public Dictionary<string, _RaidInfo> RaidInfo = null;

		public _Data()
		{
			RaidInfo = new Dictionary<string, _RaidInfo>();
		}
	}

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_GM_UpdateRaidInfo();
	}
};

public class MSGSM_GM_UpdateRaidInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90501);
	public _Null 	 	m_Data 		= new _Null();	
};
