/*
 * Sends one integer, nInitElement, and pairs the request with an empty reply through
 * ResponseProtocol.
 */
using UnityEngine;

public class MSGCM_InitUserInfo : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10210);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public int nInitElement;
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_InitUserInfo();
	}
};

public class MSGSM_InitUserInfo : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10211);
	public _Null m_Data = new _Null();
};
