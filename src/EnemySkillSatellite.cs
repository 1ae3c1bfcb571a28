/*
 * Spawns one pooled satellite at (0, 0, -4) and keeps the skill alive until the satellite is
 * deactivated or Stop clears the reference, then despawns the skill.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillSatellite : EnemySkillBase {
	// inspector variables
	public Transform SatellitePrefab;

	// Temp variable
	public Transform satelite;

	// public methods

	public override IEnumerator Play() {
		satelite = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].Spawn(SatellitePrefab, new Vector3(0, 0, -4), Quaternion.identity);
		while (satelite != null && satelite.gameObject.activeSelf) {
			yield return null;
		}
		satelite = null;
		Despawn();
		yield return null;
	}

	/// <summary>
	/// Clearing the reference ends Play's wait loop on its next frame.
	/// </summary>
	public override void Stop() {
		EnemySatellite enemySaterite = satelite.GetComponent<EnemySatellite>();
		enemySaterite.Stop();
		satelite = null;
	}
}
