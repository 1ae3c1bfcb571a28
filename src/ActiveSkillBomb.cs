/*
 * Drops a bomb at a fixed point, waits two seconds, then plays an effect and damages every pooled
 * enemy within range of that point.
 */
using System.Collections;
using UnityEngine;

public class ActiveSkillBomb : ActiveSkillBase
{
	
	public Transform BombPrefab;
	public Transform EffectPrefab;
	
	

	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		Vector3 pos = new Vector3(0f, 0f, -1.8f);

		PoolManager.Pools[ReadOnlyValues.SKILL_POOL_NAME].Spawn(BombPrefab, pos, Quaternion.identity);

		yield return new WaitForSeconds(2f);

		GlobalVariables.SpawnEffect(EffectPrefab, pos);

		float explosionDist = 1.3f;

		SpawnPool enemyPool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];
		// Each enemy closer than 1.3 units to the blast point takes the full Damage from Init
		// once, with no falloff by distance.
		for (int i = 0; i < enemyPool.Count; i++)
		{
			Transform tm = enemyPool[i];
			if (Vector3.Distance(tm.position, pos) < explosionDist)
			{
				Enemy enemy = tm.GetComponent<Enemy>();
				enemy.Damaged(Elemental.None, Damage, 0, 0, false);
			}
		}

	}



		
	
	
	
	
	
	
	
}
