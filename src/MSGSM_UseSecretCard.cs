/*
 * This is the reply to opening a secret card: header code 13401, followed by a list of the player
 * cards that were given.
 */
using System.Collections.Generic;

//====================================================
// Comment : 시크릿 카드 사용 응답
//====================================================
public class MSGSM_UseSecretCard : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_USE_SECRETCARD );
	public _Data		m_Data = new _Data ();

	public class _Data : Protocol
	{
		public List<_PlayerCard>	Cardz = new List<_PlayerCard> ();
	}
}
