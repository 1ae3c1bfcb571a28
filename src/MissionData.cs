using System.Collections.Generic;

/// <summary>
/// One mission of a stage asset, as ResourceManager loads it: the boss and its formation, the
/// background, the stage's element and the enemy pattern's elements.
/// </summary>
[System.Serializable]
public class MissionData
{
	/// <summary>
	/// The elements of the enemies in the mission's pattern, in the order the quest list shows
	/// them.
	/// </summary>
	[System.Serializable]
	public class Pattern
	{
		public List<Elemental> elementals = new List<Elemental>();
	}

	public int BossIdx;
	public int BossFormationNum;
	public Elemental Elemental;
	public string BackgroundAssetName = string.Empty;
	public Pattern pattern = new Pattern();
}
