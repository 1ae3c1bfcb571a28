using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemyFormationSpotData : System.ICloneable {
	// public variables
	public EnemyType type;
	/// <summary>
	/// Drone Index is set Order of Spawn Drone.
	/// </summary>
	public int index;
	/// <summary>
	/// position in pattern coordination.
	/// </summary>
	public Vector2 position;
	public float delay;
	public int starNum = 1;
	public int itemNum;
	public int powerNum;
	public List<EnemyBulletTimeData> bulletTimes;

	public EnemyFormationSpotData() {
		index = 0;
		type = EnemyType.Basic;
		// The Vector3 is implicitly converted to a Vector2.
		position = Vector3.zero;
		delay = 0f;
	}

	public object Clone() {
		// Copies all fields. bulletTimes gets a new list holding the same entries.
		return new EnemyFormationSpotData{
			type = this.type,
			index = this.index,
			position = this.position,
			delay = this.delay,
			itemNum = this.itemNum,
			starNum = this.starNum,
			powerNum = this.powerNum,
			bulletTimes = this.bulletTimes == null ? null : new List<EnemyBulletTimeData>(this.bulletTimes)
		};
	}

}
