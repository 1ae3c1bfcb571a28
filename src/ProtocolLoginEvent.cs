/*
 * Fetch pair for login event entries. The request sends nSearchType as the filter, and the reply
 * fills a string-keyed dictionary of _LoginEventInfo that its constructor creates empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSGCM_GM_GetLoginEventInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(91600);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public int    nSearchType = 0; //1.검색 없을경우  2.특정 타입
	}
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_GM_GetLoginEventInfo();
	}
};

public class MSGSM_GM_GetLoginEventInfo : Protocol
{
	public _MSGHeader 	MSGHeader 	= new _MSGHeader(90601);
	public _Data 	 	m_Data 		= new _Data();	
	
	public class _Data : Protocol
	{
		public Dictionary<string, _LoginEventInfo> LoginEventInfo = null;
		
		public _Data()
		{
			LoginEventInfo = new Dictionary<string, _LoginEventInfo>();
		}
	}
};
