using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Progress of the basic, daily and weekly achievements from the player's counters. An
/// achievement is satisfied once its counter reaches the table's nValue0.
/// </summary>
public static class AchievementHelper
{
	/// <summary>
	/// Basic achievement types 1 to 10 count, in this order, the lifetime totals the server keeps in
	/// _UserData (nTotal_InviteBuddy to nTotal_Attend). Type 0 is no condition; an unknown type
	/// counts 0.
	/// </summary>
	static int TotalValue(int nType)
	{
		UserData user = UserData.Instance;
		switch (nType)
		{
			case 1: return user.TotalInviteBuddy;
			case 2: return user.TotalAddBuddy;
			case 3: return user.TotalBigSuccessUpgrade;
			case 4: return user.TotalGreatSuccessUpgrade;
			case 5: return user.TotalEvolution;
			case 6: return user.TotalUpgrade;
			case 7: return user.TotalGacha;
			case 8: return user.TotalGhem;
			case 9: return user.TotalUseExtendCardinven;
			case 10: return user.TotalAttend;
		}
		return 0;
	}

	/// <summary>
	/// Daily and weekly counters are the _UserData fields named after the type, e.g. type
	/// NormalMissionClear reads Daily_nTotal_NormalMissionClear or Weekly_nTotal_NormalMissionClear.
	/// Before the first reply, or for a type without a counter, the value is 0.
	/// </summary>
	static int PeriodicValue(string prefix, int nType)
	{
		_PCInfo pcInfo = UserData.Instance.PCInfo;
		if (pcInfo == null || pcInfo.m_Data == null)
			return 0;

		string name = prefix + ((DailyWeeklyAchievementType)nType).ToString();
		FieldInfo info = typeof(_UserData).GetField(name, BindingFlags.Public | BindingFlags.Instance);
		if (info == null || info.FieldType != typeof(int))
			return 0;

		return (int)info.GetValue(pcInfo.m_Data);
	}

	public static int GetAchievementValueNow(AchievementInfozData data)
	{
		return TotalValue(data.nType);
	}

	public static int GetAchievementValueMax(AchievementInfozData data)
	{
		return data.nValue0;
	}

	public static bool AchievementConditionSatisfied(AchievementInfozData data)
	{
		return GetAchievementValueNow(data) >= GetAchievementValueMax(data);
	}

	public static int GetDailyAchievementValueNow(DailyAchievementInfozData data)
	{
		return PeriodicValue("Daily_nTotal_", data.nType);
	}

	public static int GetDailyAchievementValueMax(DailyAchievementInfozData data)
	{
		return data.nValue0;
	}

	public static bool DailyAchievementConditionSatisfied(DailyAchievementInfozData data)
	{
		return GetDailyAchievementValueNow(data) >= GetDailyAchievementValueMax(data);
	}

	public static int GetWeeklyAchievementValueNow(WeeklyAchievementInfozData data)
	{
		return PeriodicValue("Weekly_nTotal_", data.nType);
	}

	public static int GetWeeklyAchievementValueMax(WeeklyAchievementInfozData data)
	{
		return data.nValue0;
	}

	public static bool WeeklyAchievementConditionSatisfied(WeeklyAchievementInfozData data)
	{
		return GetWeeklyAchievementValueNow(data) >= GetWeeklyAchievementValueMax(data);
	}

	/// <summary>
	/// Today's daily achievements from the server-managed table; empty when it is not loaded.
	/// </summary>
	public static List<_DailyAchievement> GetDailyAchievementInfoz()
	{
		if (GameData.gInfo_dailyAchievement == null)
			return new List<_DailyAchievement>();
		return GameData.gInfo_dailyAchievement.GetTodayDailyAchievements();
	}

	/// <summary>
	/// The weekly achievements running today; empty when the table is not loaded.
	/// </summary>
	public static List<_WeeklyAchievement> GetWeeklyAchievementInfoz()
	{
		if (GameData.gInfo_weeklyAchievement == null)
			return new List<_WeeklyAchievement>();
		return GameData.gInfo_weeklyAchievement.GetTodayWeeklyAchievements();
	}
}
