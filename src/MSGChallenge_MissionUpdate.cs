/*
 * Sends one _ChallengeMission record as its data and pairs it, through ResponseProtocol, with a
 * reply type that has only a header and a _Null body.
 */
using UnityEngine;

//====================================================
// Comment : 챌린지 미션 갱신 업데이트
//====================================================
public class MSGCM_ChallengeMissionUpdate : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CHALLENGE_MISSION_UPDATE );
	public _Data	m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_ChallengeMissionUpdate ();
	}

	public class _Data : Protocol
	{
		/// <summary>
		/// Created with the request, so callers can set its fields and add to its lists without
		/// building one first.
		/// </summary>
		public _ChallengeMission	m_ChallengeMission = new _ChallengeMission ();
	}
}

public class MSGSM_ChallengeMissionUpdate : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CHALLENGE_MISSION_UPDATE );
	public _Null	m_Data = new _Null();
}
