/*
 * Achievement info refresh pair: the request sends an nCategory int, and the reply holds two
 * string-keyed dictionaries, one of _DailyAchievement records and one of _WeeklyAchievement
 * records.
 */
using System.Collections.Generic;
using UnityEngine;

public class MSGCM_GetAchievementInfoz : Protocol
{
	public _MSGHeader		MSGHeader = new _MSGHeader ( MSG.Value.CM_GETACHIEVEMENTINFOZ_UPDATE );
	public _Data			m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_GetAchievementInfoz ();
	}
	
	public class _Data : Protocol
	{
        public int nCategory;
	}
}

public class MSGSM_GetAchievementInfoz : Protocol
{
	public _MSGHeader		MSGHeader = new _MSGHeader ( MSG.Value.SM_GETACHIEVEMENTINFOZ_UPDATE );
	public _Data			m_Data = new _Data ();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Both dictionaries start empty, so a reply that lists no daily or weekly entries still
		/// gives empty, non-null maps.
		/// </summary>
		public Dictionary < string, _DailyAchievement>	DailyAchievementInfo = new Dictionary<string, _DailyAchievement>();
		public Dictionary < string, _WeeklyAchievement >	WeeklyAchievementInfo = new Dictionary<string, _WeeklyAchievement>();
	}
}
