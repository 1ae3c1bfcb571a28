/*
 * Sends a bug report string tagged with szProject, which keeps its "MS" default unless the caller
 * overwrites it; the reply carries no data.
 */
using UnityEngine;

public class MSGCM_Dev_Client_BugReport : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(80010);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public string szBugReport = string.Empty;
		public string szProject = "MS";
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Dev_Client_BugReport();
	}
};

public class MSGSM_Dev_Client_BugReport : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(80011);
	public _Null m_Data = new _Null();
}
