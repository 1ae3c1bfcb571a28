/*
 * Start and end message pairs for an explore mission. The start request sends a mission index and
 * an _ExploreMission record, the end request sends the mission index and a bQuickCash flag, and
 * both replies carry no data.
 */
using UnityEngine;

public class MSGCM_Explore_Start : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13702);
	public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		public int nMissionIdx;
		public _ExploreMission m_ExploreMission = new _ExploreMission();
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Explore_Start();
	}
};

public class MSGSM_Explore_Start : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13703);
	public _Null m_Data = new _Null();
}

public class MSGCM_Explore_End : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13700);
	public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		public int nMissionIdx;
		public bool bQuickCash;
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Explore_End();
	}
};

public class MSGSM_Explore_End : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13701);
	public _Null m_Data = new _Null();
}
