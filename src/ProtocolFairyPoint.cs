/*
 * Requests the nReceivedFP count with an empty payload; the reply's _Data holds that single
 * integer.
 */
using UnityEngine;

public class MSGCM_ReceivedFPInfo : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(14010);
	public _Null m_Data = new _Null();

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_ReceivedFPInfo();
	}
};
	

public class MSGSM_ReceivedFPInfo : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(14011);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public int nReceivedFP;
	}		
};
