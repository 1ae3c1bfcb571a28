/*
 * Launches six missiles from the player toward random points, three in a far band and three in a
 * near band, each curving left or right at random. Each arrival triggers an explosion that damages
 * nearby pooled enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




public class ActiveSkillRandomMissile : ActiveSkillBase {

	public Transform MissilePrefab;
	public Transform ExplosionEffect;

	
	
	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		List<Vector3> positions = new List<Vector3>();
		for (int i = 0; i < 3; i++)
		{
			// Far-band z is between -1.6 and -3.0 and near-band z is between -0.3 and -1.6; x
			// ranges from -1 to 1 in both bands.
			positions.Add(new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.6f, -3.0f)));
			positions.Add(new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-0.3f, -1.6f)));
		}

		for (int i = 0; i < positions.Count; i++)
		{
			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(MissilePrefab, Player.Instance.Position, Quaternion.identity);
			SkillMissile skillMissile = tm.GetComponent<SkillMissile>();

			float angle = 35f;

			if (Random.value < 0.5f)
			{
				angle = 35f;
			}
			else
			{
				angle = -35f;
			}
			// Colliders are turned off here, so Explosion runs when each missile reaches its
			// target point.
			skillMissile.Init(positions[i], angle, false, Explosion);

		}


		Destroy(gameObject);


		yield return null;
	}

	void Explosion(Vector3 position)
	{
		if (ExplosionEffect != null)
		{
			Instantiate(ExplosionEffect, position, Quaternion.identity);
		}

		// Each enemy within 0.5 units of the landing point takes the full Damage.
		float explosionDist = 0.5f;

		SpawnPool enemyPool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];
		for (int i = 0; i < enemyPool.Count; i++)
		{
			Transform tm = enemyPool[i];
			if (Vector3.Distance(tm.position, position) < explosionDist)
			{
				Enemy enemy = tm.GetComponent<Enemy>();
				enemy.Damaged(Elemental.None, Damage, 0, 0, false);
			}
		}

	}
	
	
	
	
	
	
	
}
