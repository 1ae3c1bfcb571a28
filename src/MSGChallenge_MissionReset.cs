/*
 * Message pair for a challenge mission reset: the request carries a single bIsCash flag, and the
 * reply carries no payload beyond its header.
 */
using UnityEngine;

//====================================================
// Comment : 챌린지 미션 리셋 요청
//====================================================
public class MSGCM_ChallengeMissionReset : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CHALLENGE_MISSION_RESET );
	public _Data m_Data				= new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_ChallengeMissionReset ();
	}

	public class _Data : Protocol
	{
		public bool	bIsCash;
	}
}

//====================================================
// Comment : 챌린지 미션 리셋 응답
//====================================================
public class MSGSM_ChallengeMissionReset : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CHALLENGE_MISSION_RESET );
	/// <summary>
	/// The reply's data field is a _Null instance, so no result values come back in this object.
	/// </summary>
	public _Null	m_Data = new _Null ();
}
