/*
 * Message pair for challenge mission info. The request carries only an int nSearchType.
 * ResponseProtocol builds a new MSGSM_ChallengeMission_Info, whose data is a string-keyed
 * dictionary of _ChallengeInfo records.
 */
using System.Collections.Generic;
using UnityEngine;

//====================================================
// Comment : 챌린지 미션 정보 받기
//====================================================
public class MSGCM_ChallengeMission_Info : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_CHALLENGE_MISSION_INFO );
	public _Data	m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_ChallengeMission_Info ();
	}
	
	public class _Data : Protocol
	{
		public int	nSearchType;
	}
}

//====================================================
// Comment : 챌린지 미션 정보 받기
//====================================================
public class MSGSM_ChallengeMission_Info : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_CHALLENGE_MISSION_INFO );
	public _Data	m_Data = new _Data ();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Starts as an empty dictionary, so a reply that gets no entries still exposes a non-null,
		/// empty map.
		/// </summary>
		public Dictionary<string, _ChallengeInfo>	gInfo_ChallengeMissionInfo = new Dictionary<string, _ChallengeInfo>();
	}
}
