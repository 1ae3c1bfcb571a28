/*
 * Spawns a pooled bomb at each configured spot in order, 0.15 seconds apart, then despawns the
 * skill; an empty spot list despawns it at once.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillSpotBombs : EnemySkillBase {
	// inspector variables
	public Transform BombPrefab;
	public Vector3[] spots;

	// public methods

	public override IEnumerator Play() {
		for (int i = 0; i < spots.Length; i++) {
			Vector3 position = spots[i];
			PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(BombPrefab, position, Quaternion.identity);
			yield return new WaitForSeconds(0.15f);
		}
		Despawn();
		yield return null;
	}

	public override void Stop() { }
}
