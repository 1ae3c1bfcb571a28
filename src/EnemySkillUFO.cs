/*
 * Creates an EnemyUFOs group outside the pool at the player object, hands it that transform to
 * follow, and despawns the skill immediately.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillUFO : EnemySkillBase {
	// inspector variables
	public Transform UFOsPrefab;

	// public methods

	public override IEnumerator Play() {
		Transform ufosTm = Instantiate(UFOsPrefab, player.transform.position, Quaternion.identity) as Transform;
		EnemyUFOs ufos = ufosTm.GetComponent<EnemyUFOs>();
		ufos.Init(player.transform);
		Despawn();
		yield return null;
	}

	public override void Stop() { }
}
