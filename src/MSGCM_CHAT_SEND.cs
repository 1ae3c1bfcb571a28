/*
 * Chat-send message that carries a header built with CM_CHAT_SEND and a _Data holding one _Chat;
 * ResponseProtocol pairs it with a fresh MSGSM_CHAT_SEND on every call.
 */
using UnityEngine;

//====================================================
// Comment : 채팅
//====================================================
public class MSGCM_CHAT_SEND : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CHAT_SEND );
	public _Data		m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_CHAT_SEND ();
	}

	public class _Data : Protocol
	{
		public _Chat	m_Chat = new _Chat ();
	}
}
