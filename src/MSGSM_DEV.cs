/*
 * Message pairs for developer commands. One command carries a long nCmd and a string. Others send
 * a mail with a title and body, request the reloads named InfozAll, Infoz0, Infoz1 and Infoz2, or
 * set cash and VIP points. Every request creates its reply in ResponseProtocol, and every reply
 * carries only a header and a _Null body, so none of these commands returns data in its reply
 * object. The four reload pairs differ only in their MSG.Value ids.
 */
using UnityEngine;

//====================================================
// Comment : 강제로 500번 메시지 보내기
//====================================================
public class MSGCM_Dev_500_MSG : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_DEV_500_MSG );
	public _Data	m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Dev_500_MSG ();
	}
	
	public class _Data : Protocol
	{
		/// <summary>
		/// A long, so it can hold values outside the int range that the other numeric fields in
		/// this file use.
		/// </summary>
		public long	nCmd;
		/// <summary>
		/// Named MSG, like the type that supplies header ids. The header initializer in the outer
		/// class still resolves MSG to that type, because this field belongs to _Data. It starts
		/// empty rather than null.
		/// </summary>
		public string	MSG		= string.Empty;
	}
}

//====================================================
// Comment : 강제로 500번 메시지 응답
//====================================================
public class MSGSM_Dev_500_MSG : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_DEV_500_MSG );
	/// <summary>
	/// Reply with header only; no result field is declared.
	/// </summary>
	public _Null	m_Data = new _Null();
}

//====================================================
// Comment : 유저에게 메일보내기
//====================================================
public class MSGCM_Dev_Mail_Client : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_DEV_MAIL_CLIENT );
	public _Data	m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Dev_Mail_Client ();
	}

	public class _Data : Protocol
	{
		/// <summary>
		/// Both strings start empty rather than null.
		/// </summary>
		public string	szMailTitle = string.Empty;
		public string	szMailBody = string.Empty;
	}
}

//====================================================
// Comment : 유저에게 메일보내기 응답
//====================================================
public class MSGSM_Dev_Mail_Client : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_DEV_MAIL_CLIENT );
	public _Null	m_Data = new _Null();
}

//====================================================
// Comment : 모든 인포 리로드 요청
//====================================================
public class MSGCM_Dev_InfozAll_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_DEV_INFOZALL_RELOAD );
	/// <summary>
	/// No parameters; the reload target is fixed only by the header id CM_DEV_INFOZALL_RELOAD.
	/// </summary>
	public _Null	m_Data = new _Null();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Dev_InfozAll_Reload ();
	}
}

//====================================================
// Comment : 모든 인포 리로드 응답
//====================================================
public class MSGSM_Dev_InfozAll_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_DEV_INFOZALL_RELOAD );
	public _Null	m_Data = new _Null();
}

//====================================================
// Comment : 0번 인포 리로드 요청
//====================================================
public class MSGCM_Dev_Infoz0_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_DEV_INFOZ0_RELOAD );
	/// <summary>
	/// Same shape as the all-reload request; only the CM_DEV_INFOZ0_RELOAD id differs.
	/// </summary>
	public _Null	m_Data = new _Null();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Dev_Infoz0_Reload ();
	}
}

//====================================================
// Comment : 0번 인포 리로드 응답
//====================================================
public class MSGSM_Dev_Infoz0_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_DEV_INFOZ0_RELOAD );
	public _Null	m_Data = new _Null();
}

//====================================================
// Comment : 1번 인포 리로드 요청
//====================================================
public class MSGCM_Dev_Infoz1_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_DEV_INFOZ1_RELOAD );
	/// <summary>
	/// Same shape again, separated only by the CM_DEV_INFOZ1_RELOAD id.
	/// </summary>
	public _Null	m_Data = new _Null();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Dev_Infoz1_Reload ();
	}
}

//====================================================
// Comment : 1번 인포 리로드 응답
//====================================================
public class MSGSM_Dev_Infoz1_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_DEV_INFOZ1_RELOAD );
	public _Null	m_Data = new _Null();
}

//====================================================
// Comment : 2번 인포 리로드 요청
//====================================================
public class MSGCM_Dev_Infoz2_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_DEV_INFOZ2_RELOAD );
	/// <summary>
	/// Same shape again, separated only by the CM_DEV_INFOZ2_RELOAD id.
	/// </summary>
	public _Null	m_Data = new _Null();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Dev_Infoz2_Reload ();
	}
}

//====================================================
// Comment : 2번 인포 리로드 응답
//====================================================
public class MSGSM_Dev_Infoz2_Reload : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_DEV_INFOZ2_RELOAD );
	public _Null	m_Data = new _Null();
}

//====================================================
// Comment : 강제로 캐쉬, VIP Point 세팅
//====================================================
public class MSGCM_Dev_SetCash : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_DEV_SETCASH );
	public _Data	m_Data = new _Data ();

	/// <summary>
	/// As with the other commands, a fresh MSGSM_Dev_SetCash is returned on every call.
	/// </summary>
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Dev_SetCash ();
	}

	public class _Data : Protocol
	{
		/// <summary>
		/// Both default to 0, so a request that sets only one of them still carries the other as 0.
		/// </summary>
		public int		nCash		= 0;
		public int		nVIPPoint	= 0;
	}
}

//====================================================
// Comment : 강제로 캐쉬, VIP Point 세팅 응답
//====================================================
public class MSGSM_Dev_SetCash : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_DEV_SETCASH );
	/// <summary>
	/// Like every reply in this file, this has only a header and a _Null body.
	/// </summary>
	public _Null	m_Data = new _Null();
}
