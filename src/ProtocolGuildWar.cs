/*
 * GM message pairs for _RVRInfo settings. The fetch request sends an nSearchType filter and the
 * reply fills a string-keyed dictionary of entries. The update request sends a dictionary of the
 * same type and gets back a _Null reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSGCM_GM_GetRVRInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90800);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int    nSearchType = 0; //1.검색 없을경우  2.특정 타입
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_GM_GetRVRInfo();
	}
};

public class MSGSM_GM_GetRVRInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90801);
	public _Data 	 	m_Data 		= new _Data();	

	public class _Data : Protocol
	{
		/// <summary>
		/// The constructor swaps the null initializer for an empty dictionary, so a newly created
		/// reply is never null here.
		/// </summary>
		public Dictionary<string, _RVRInfo> RVRInfo = null;
		
		public _Data()
		{
			RVRInfo = new Dictionary<string, _RVRInfo>();
		}
	}
};
	
	
public class MSGCM_GM_UpdateRVRInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90900);
	public _Data 	 	m_Data 		= new _Data();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Uses the same dictionary type as the fetch reply, created empty in the constructor, so
		/// the request starts with no entries.
		/// </summary>
		public Dictionary<string, _RVRInfo> RVRInfo = null;
		
		public _Data()
		{
			RVRInfo = new Dictionary<string, _RVRInfo>();
		}
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_GM_UpdateRVRInfo();
	}
};
	
public class MSGSM_GM_UpdateRVRInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90901);
	public _Null 	 	m_Data 		= new _Null();	
};
