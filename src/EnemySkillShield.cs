/*
 * Creates a shield directly, not from the pool, at the player object's position and parents it
 * there so it follows. It then sets the shield up with num and despawns the skill at once.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillShield : EnemySkillBase {
	// inspector variables
	public Transform shieldPrefab;
	public int num = 20;

	// public methods

	public override IEnumerator Play() {
		Transform shieldTm = Instantiate(shieldPrefab, player.transform.position, Quaternion.identity) as Transform;
		shieldTm.parent = player.transform;
		EnemyShield shield = shieldTm.GetComponent<EnemyShield>();
		shield.Init(num);
		Despawn();
		yield return null;
	}

	public override void Stop() { }
}
