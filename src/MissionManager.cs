using UnityEngine;

/// <summary>
/// Rules of the mission kind being played that the enemies read. In PVP the enemies are as strong
/// as the opponent: their HP and the kill score scale with the opponent's leader level against
/// this player's leader level (kept between half and double). Made on first use.
/// </summary>
public class MissionManager
{
	private static MissionManager instance;
	public static MissionManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MissionManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// An opponent leader of level 20 against a leader of level 10 gives 2.
	/// </summary>
	public float PVPHpRatio
	{
		get
		{
			int[] levels = GlobalVariables.Instance.CardLevelz;
			int myLevel = (levels != null && levels.Length > 0) ? Mathf.Max(levels[0], 1) : 1;
			int opponentLevel = Mathf.Max(GameData.levels.GetLevel(GlobalVariables.pvpinfo.nleaderCardExp), 1);
			return Mathf.Clamp((float)opponentLevel / myLevel, 0.5f, 2f);
		}
	}

	public float PVPScoreRatio
	{
		get { return PVPHpRatio; }
	}
}
