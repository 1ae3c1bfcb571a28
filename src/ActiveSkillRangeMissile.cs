/*
 * Fires six missiles from the player to a row of points, each bowed randomly left or right. When a
 * missile hits an enemy or reaches its point, a fireball spawns there and accelerates along
 * negative z with this skill's Damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActiveSkillRangeMissile : ActiveSkillBase {


	public Transform MissilePrefab;
	public Transform FireBallPrefab;

	
	
	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		List<Vector3> positions = new List<Vector3>();
		for (int i = 0; i <= 5; i++)
		{
			// i from 0 to 5 gives x = -1.0, -0.6, -0.2, 0.2, 0.6 and 1.0, all at z -1.4.
			positions.Add(new Vector3(-1f + i * 0.4f, 0f, -1.4f));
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
			// Colliders are turned on here, so an enemy hit ends a missile early and the fireball
			// spawns at the missile's current position.
			skillMissile.Init(positions[i], angle, true, Fireball);

		}

		Destroy(gameObject);


		yield return null;

	}


	void Fireball(Vector3 position)
	{
		Transform tm = Instantiate(FireBallPrefab, position, Quaternion.identity) as Transform;
		SkillFireBall skillFireBall = tm.GetComponent<SkillFireBall>();

		if (skillFireBall != null)
		{
			skillFireBall.damage = Damage;
			skillFireBall.vel = new Vector3(0f, 0f, -0.2f);
			skillFireBall.acc = new Vector3(0f, 0f, -1.5f);
		}
	}
	
	
	
	
	
	
	
}
