/*
 * Drops num pooled bombs at random points in a fixed box on the XZ plane, one every 0.25 seconds,
 * then despawns the skill. The default 7 bombs take 1.75 seconds, counting the wait after the last
 * one.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillRandomBombs : EnemySkillBase {
	// inspector variables
	public Transform BombPrefab;
	public int num = 7;

	// static values
	static readonly float minX = -1f;
	static readonly float maxX = 1f;
	static readonly float minZ = -2.3f;
	static readonly float maxZ = -0.3f;

	// public methods

	public override IEnumerator Play() {
		for (int i = 0; i < num; i++) {
			Vector3 position = new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
			PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(BombPrefab, position, Quaternion.identity);
			yield return new WaitForSeconds(0.25f);
		}
		Despawn();
		yield return null;
	}

	public override void Stop() { }
}
