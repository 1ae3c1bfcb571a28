/*
 * Defines a login exchange. The request carries a login key plus device and app details, and
 * ResponseProtocol pairs it with the reply type. The reply's PostProcess copies session and
 * account values from the returned player info into static Protocol fields, but only when the
 * header reports success.
 */
using UnityEngine;
using System.Net.Sockets;
using Ionic.Zlib;
using System.Collections.Generic;


public class MSGCM_Login : Protocol 
{
	public _MSGHeader MSGHeader = new _MSGHeader(10200);
	
	public class _Data : Protocol
	{
		public string szLoginKey = "0";
		public string szDeviceModel = string.Empty;
		public string szProcessorType = string.Empty;
		public string szOSInfo = string.Empty;
		public string szUDID = string.Empty;
		public string szChannelName = GetChannelName();	
		public string szAppName = GetAppName();
		public string szAppID = "co.kr.bellafen.lastattack.play.jp";
	}
	
	public _Data m_Data = new _Data();

	
    public override Protocol ResponseProtocol()
    {
        // Each request gets a new reply object for the incoming data to fill.
        return new MSGSM_Login();
    }
}

public class MSGSM_Login : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10201);
	
	public class _Data : Protocol
	{
		public _PCInfo		m_PCInfo = new _PCInfo();
		public List<_Gift>	Giftz = new List<_Gift>();
	}

    public _Data m_Data = new _Data();

    public override void PostProcess()
    {
        // On failure nothing is copied, so any session values already stored in Protocol stay as
        // they were.
        if (this.MSGHeader.bResult)
        {
			Protocol.Session0 = this.m_Data.m_PCInfo.m_Data.szSession0;
			Protocol.Session1 = this.m_Data.m_PCInfo.m_Data.szSession1;
            Protocol.AccountIdx = this.m_Data.m_PCInfo.nIdx;
			Protocol.Id = this.m_Data.m_PCInfo._id;
            Protocol.LoginKey = this.m_Data.m_PCInfo.szLoginKey;
            Protocol.NickName = this.m_Data.m_PCInfo.szNickName;

            // Runs only after a successful login, once the account fields above are set.
            IgaworksLink.Init();
        }
    }
}
