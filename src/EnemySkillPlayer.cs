/*
 * Launches one pooled enemy skill once its owner has advanced the clock past launchTime through
 * UpdatePlayer. The skill is initialised with this object, and its Play coroutine runs on this
 * component.
 */
using UnityEngine;

public class EnemySkillPlayer : MonoBehaviour {
	public int skillIdx;
	public float launchTime = 10f;
	private bool launched;

	public float elapsedTime;

	public void Init(EnemyBase enemy) {
		launched = false;
		elapsedTime = 0;
	}

	public void UpdatePlayer(float dt) {
		elapsedTime += dt;
		if (!launched && elapsedTime > launchTime) {
			SpawnSkill();
			launched = true;
		}
	}

	public void SpawnSkill() {
		Transform skillPrefab = GlobalVariables.Instance.EnemySkill(skillIdx);
		if (skillPrefab != null) {
			Transform skillTm = PoolManager.Pools[ReadOnlyValues.SKILL_POOL_NAME].Spawn(skillPrefab);
			EnemySkillBase skill = skillTm.GetComponent<EnemySkillBase>();
			skill.Init(this.gameObject);
			StartCoroutine(skill.Play());
		}
	}

	public void Stop() {
	}
}
