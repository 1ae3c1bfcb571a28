/*
 * Two message pairs for notes. The get request and its reply both have empty data classes. The
 * send request carries a _Chat, and its reply has a _Null body. Each request is tied to its reply
 * only through ResponseProtocol, which builds a new reply instance on every call.
 */
using UnityEngine;

//====================================================
// Comment : 쪽지 가져오기
//====================================================
public class MSGCM_NOTE_GET : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_NOTE_GET );
	public _Data	m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_NOTE_GET ();
	}

	/// <summary>
	/// Declares no fields, so the get request is told apart only by its CM_NOTE_GET header id.
	/// </summary>
	public class _Data : Protocol
	{
	}
}

//====================================================
// Comment : 쪽지 가져오기 응답
//====================================================
public class MSGSM_NOTE_GET : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_NOTE_GET );
	public _Data	m_Data = new _Data ();

	/// <summary>
	/// No fields are declared, so this reply type holds nothing beyond its header.
	/// </summary>
	public class _Data : Protocol
	{
	}
}

//====================================================
// Comment : 쪽지 보내기
//====================================================
public class MSGCM_NOTE_SEND : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_NOTE_SEND );
	public _Data	m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_NOTE_SEND ();
	}
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Uses the same _Chat type as the chat-send message, so note and chat payloads share one
		/// field layout.
		/// </summary>
		public _Chat	m_Chat = new _Chat ();
	}
}

//====================================================
// Comment : 쪽지 보내기 응답
//====================================================
public class MSGSM_NOTE_SEND : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_NOTE_SEND );
	public _Null m_Data				= new _Null ();
}
