/*
 * One chat or note entry, holding sender and receiver indices, ids and names, a kind, the text,
 * card and skill levels, achievement and raid references, sender levels and a leader card.
 */
using UnityEngine;

public class _Chat : Protocol
{
	public int	nIdx;
	public long	nFromGameUserIdx;
	public long	nToGameUserIdx;
	public string szFrom_id		= string.Empty;
	public string szFromGameUserName = string.Empty;
	public string szTo_id		= string.Empty;
	public string szToGameUserName	= string.Empty;
	/// <summary>
	/// Defaults to CHAT_TYPE.RAID_SYSTEM cast to int, so a _Chat built without setting nChatKind
	/// has that kind.
	/// </summary>
	public int	nChatKind		= (int)(CHAT_TYPE.RAID_SYSTEM);
	public string szChat		= string.Empty;
	
	public int	nCardIdx;
	public int	nSysTemMsgInfozIdx;
	public int	nWingManLevel;
	public int	nEvadeSkillLevel;
	public int	nActiveSkillLevel;

	/// <summary>
	/// These two and nGirlIdx start at -1, while the other int fields start at 0.
	/// </summary>
	public int	nAchievementInfoIdx = -1;
	public int	nRaidInfoIdx = -1;
	public string szRoomHostNickName	= string.Empty;

	public int nLevel	= 0;
	public int nVIPLevel = 0;
	public int nGirlIdx = -1;

	public _PlayerCard	m_LeaderCard = new _PlayerCard ();
}
