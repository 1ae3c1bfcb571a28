using System.Collections.Generic;

/// <summary>
/// Cache of the challenge seasons from the last MSGSM_ChallengeMission_Info reply, so panels ask
/// the server only when no season covers today.
/// </summary>
public class ChallengeInfoData
{
	private static ChallengeInfoData instance;

	public static ChallengeInfoData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ChallengeInfoData();
			}
			return instance;
		}
	}

	private Dictionary<string, _ChallengeInfo> infoz = new Dictionary<string, _ChallengeInfo>();

	/// <summary>
	/// Replaces the cache with the reply's seasons, keyed by szKey (the reply's key when szKey is
	/// empty).
	/// </summary>
	public void UpdateInfo(MSGSM_ChallengeMission_Info msg)
	{
		infoz.Clear();
		foreach (KeyValuePair<string, _ChallengeInfo> pair in msg.m_Data.gInfo_ChallengeMissionInfo)
		{
			string key = string.IsNullOrEmpty(pair.Value.szKey) ? pair.Key : pair.Value.szKey;
			infoz[key] = pair.Value;
		}
	}

	/// <summary>
	/// The season with this key, or null.
	/// </summary>
	public _ChallengeInfo GetInfo(string szKey)
	{
		_ChallengeInfo info;
		if (szKey != null && infoz.TryGetValue(szKey, out info))
		{
			return info;
		}
		return null;
	}

	/// <summary>
	/// The season whose start and end days both include today's server date, or null when none is
	/// cached. Dates are compared as yyyymmdd numbers, so an unset (zero) date never matches.
	/// </summary>
	public _ChallengeInfo TodayInfo()
	{
		System.DateTime now = LAUtils.CurrentDateTime;
		int today = now.Year * 10000 + now.Month * 100 + now.Day;

		foreach (_ChallengeInfo info in infoz.Values)
		{
			int start = info.nStartYear * 10000 + info.nStartMonth * 100 + info.nStartDay;
			int end = info.nEndYear * 10000 + info.nEndMonth * 100 + info.nEndDay;
			if (start <= today && today <= end)
			{
				return info;
			}
		}
		return null;
	}
}
