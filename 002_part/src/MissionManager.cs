/// <summary>
/// Rules of the mission kind being played that the enemies read. In PVP the enemies' HP and the
/// kill score scale with the opponent's strength, by the PVP stage; other kinds leave them at 1.
/// Made on first use.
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
	/// Each PVP stage above the first adds 10% enemy HP and 10% kill score: stage 3 gives 1.2.
	/// </summary>
	public float PVPHpRatio
	{
		get { return 1f + 0.1f * UnityEngine.Mathf.Max(GlobalVariables.Instance.PVPStageId - 1, 0); }
	}

	public float PVPScoreRatio
	{
		get { return PVPHpRatio; }
	}
}
