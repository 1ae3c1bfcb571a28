/*
 * Spawns one enemy skill after a delay counted in wave time, which advances only through
 * UpdateWave; Init starts the waiting coroutine.
 */
using UnityEngine;
using System.Collections;

public class EnemyFormationSkill : MonoBehaviour {
	public int skillIdx;
	public float delay;
	private float waveTime;
		
	public void Init()
	{
		StartCoroutine(Run());
		waveTime = 0;
	}
	public void UpdateWave(float dt)
	{
		waveTime += dt;
	}
	
	IEnumerator WaitWaveTime(float t)
	{
		float timeStart = this.waveTime;
		while (this.waveTime < timeStart + t)
		{
			yield return null;
		}
	}
	
	private IEnumerator Run()
	{
		yield return StartCoroutine(WaitWaveTime(this.delay));

		SpawnSkill();
	}

	public void SpawnSkill()
	{
		// No skill is spawned once the pattern has ended.
		if (PatternManager.Instance.IsEnd)
		{
			return;
		}

		Transform skill = GlobalVariables.Instance.EnemySkill(skillIdx);

		if (skill!=null)
		{
			Transform spawnTm = PoolManager.Pools[ReadOnlyValues.SKILL_POOL_NAME].Spawn(skill);

			EnemySkillBase spawnSkill = spawnTm.GetComponent<EnemySkillBase>();

			spawnSkill.Init (this.gameObject);

			// The skill is initialised with this object, and its Play coroutine runs on this
			// component, so it stops if this object is deactivated or destroyed.
			StartCoroutine(spawnSkill.Play());
		}

	}
}
