/*
 * Achievement and player title messages, plus the records they use. A single-achievement request
 * sends an index and a category. An all-achievements request sends only a category. A title-set
 * request sends a title info index. ResponseProtocol pairs each with a reply whose data is empty
 * or _Null. Further records cover achievements and titles by index only, daily and weekly
 * achievements with split dates, and a per-user entry with a clear flag.
 */
using UnityEngine;

public class _Achievement : Protocol
{
	public int	nIdx;
}

public class MSGCM_Req_Achievement : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_ACHIEVEMENT_REQ );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Req_Achievement ();
	}

	public class _Data : Protocol
	{
		public int	nAchievementIdx;
		/// <summary>
		/// Sent together with nAchievementIdx; the all-achievements request below sends only the
		/// category.
		/// </summary>
		public int nCategory;
	}
}

public class MSGSM_Req_Achievement : Protocol
{
	public _MSGHeader		MSGHeader = new _MSGHeader ( MSG.Value.SM_ACHIEVEMENT_REQ );
	public _Data		m_Data = new _Data ();
	
	/// <summary>
	/// Empty data class; the reply has no fields beyond its header.
	/// </summary>
	public class _Data : Protocol
	{
	}
}

public class MSGCM_Req_All_Achievement : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_ACHIEVEMENT_ALL_REQ );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Req_All_Achievement ();
	}

	public class _Data : Protocol
	{
		public int	nCategory;
	}
}

public class MSGSM_Req_All_Achievement : Protocol
{
	public _MSGHeader		MSGHeader = new _MSGHeader ( MSG.Value.SM_ACHIEVEMENT_ALL_REQ );
	public _Data		m_Data = new _Data ();
	
	public class _Data : Protocol
	{
	}
}

public class MSGCM_Set_PlayerTitle : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_PLAYERTITLE_SET );
	public _Data		m_Data = new _Data ();


	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_Set_PlayerTitle ();
	}
	
	public class _Data : Protocol
	{
		public int	nPlayerTitleInfoIdx;
	}
}

public class MSGSM_Set_PlayerTitle : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_PLAYERTITLE_SET );
	public _Null	m_Data = new _Null ();
}

public class _PlayerTitle : Protocol
{
	public int	nIdx;
}

public class _WeeklyAchievement : Protocol
{
	/// <summary>
	/// Each date is three separate ints, so comparing two dates means comparing year, then month,
	/// then day, in that order.
	/// </summary>
	public int nEnd_Day;
	public int nEnd_Month;
	public int nEnd_Year;
	public int nIdx;
	/// <summary>
	/// An int flag here, whereas _UserDailyWeeklyAchievement uses a bool for its clear state.
	/// </summary>
	public int nIsApply;
	public int nStart_Day;
	public int nStart_Month;
	public int nStart_Year;
	public int nWeeklyAchievementInfozIdx;
	public int nNow;
}

/// <summary>
/// Same layout as the weekly record, minus the end date fields, with its own Infoz index field.
/// </summary>
public class _DailyAchievement : Protocol
{
	public int nDailyAchievementInfozIdx;
	public int nIdx;
	public int nIsApply;
	public int nStart_Day;
	public int nStart_Month;
	public int nStart_Year;
	public int nNow;
}

public class _UserDailyWeeklyAchievement : Protocol
{
	public int  nIdx;
	/// <summary>
	/// A bool, unlike the int nIsApply in the daily and weekly records.
	/// </summary>
	public bool bClear;
}
