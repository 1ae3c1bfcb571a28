/*
 * Handles the server-info reply with header id 10111. After base post-processing, it keeps servers
 * whose name contains a fixed target string and whose keep-alive time is recent relative to
 * nServerTime. Each matching server is logged as good or down, and the kept list goes to
 * NetworkManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MSGSM_ServerInfo : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10111);
	public _Data m_Data = new _Data();
	
	public MSGSM_ServerInfo()
	{
	}

    public override void PostProcess(IDictionary dic)
    {
        base.PostProcess(dic);
		List<_ServerInfo> serverList = new List<_ServerInfo>();

        string strTargetServer = "IDC_GMonGoogle_00_Front";
		
        // An empty ServerList skips the loop, so an empty list is still passed on.
        for (int i = 0 ; (m_Data.ServerList.Count-1)>= i ; i++)
        {
            _ServerInfo serverInfo = m_Data.ServerList[i];

			if (serverInfo.szServerName.Contains (strTargetServer))
			{  
                // Example: nServerTime 1000 and KeepAlive 990 give a gap of 10, kept only if 10 is
                // below validServerTimeGap; an equal gap counts as down.
                if (m_Data.nServerTime - serverInfo.KeepAlive < GlobalVariables.validServerTimeGap)
 				{
 					serverList.Add (serverInfo);
 					DebugEx.LogWarning("<color=#ffffff>Server GOOD: [SERVER] " + serverInfo.szServerName + " [URL] "+ serverInfo.GetURL() + " [IP] " + serverInfo.GetIP() + " [Port] " + serverInfo.nPort + "</color>");
 					DebugEx.LogWarning("<color=#ffffff>nServerTime = " + m_Data.nServerTime + " , KeepAlive = " + serverInfo.KeepAlive + " , Diff = " +(m_Data.nServerTime - serverInfo.KeepAlive ) + "</color>");
 				}
 				else
 				{
 					DebugEx.LogWarning("<color=#00ff00>Server Down: [SERVER] " + serverInfo.szServerName + " [URL] "+ serverInfo.GetURL() + " [IP] " + serverInfo.GetIP() + " [Port] " + serverInfo.nPort + "</color>");
 					DebugEx.LogWarning("<color=#ff00ff>nServerTime = " + m_Data.nServerTime + " , KeepAlive = " + serverInfo.KeepAlive + " , Diff = " +(m_Data.nServerTime - serverInfo.KeepAlive ) + "</color>");
 				}
			}
        }

        NetworkManager.Instance.UpdateServerInfoz(serverList);
    }

	public class _Data : Protocol
	{
		public Int64 nServerTime = 0;
		public List<_ServerInfo> ServerList = new List<_ServerInfo>();
	}
}
