/*
 * Fires sixteen missiles from the player toward one point, fanned out by angle. Only the first
 * missile carries the fireball callback, which spawns a middle fireball and, half a second later,
 * two side fireballs before removing this skill object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActiveSkillCenterMissile : ActiveSkillBase
{

	public Transform MissilePrefab;
	public Transform FireBallPrefab;

	
	
	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		List<float> angles = new List<float>();
		// The angles come out as 7, -7, 14, -14 up to 56, -56: eight magnitudes, each used on both
		// sides.
		for (int i = 1; i <= 8; i++)
		{
			angles.Add(i * 7);
			angles.Add(-i * 7);
		}


		Vector3 targetPos = new Vector3(0f, 0f, -1f);

		for (int i = 0; i < angles.Count; i++)
		{
			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(MissilePrefab, Player.Instance.Position, Quaternion.identity);
			SkillMissile skillMissile = tm.GetComponent<SkillMissile>();
			// Only index 0 (angle 7) passes the callback, so the fireball sequence is started by
			// that one missile's finish callback.
			if (i == 0)
			{
				skillMissile.Init(targetPos, angles[i], false, fireball);
			}
			else
			{
				skillMissile.Init(targetPos, angles[i], false, null);
			}
		}

		yield return null;

		
	}

	
	void fireball(Vector3 position)
	{
		StartCoroutine(SpawnFireball());
	}


	IEnumerator SpawnFireball()
	{
		Transform tm = Instantiate(FireBallPrefab, new Vector3(0f, 0f, -1f), Quaternion.identity) as Transform;
		SkillFireBall midBall = tm.GetComponent<SkillFireBall>();
		midBall.damage = Damage;

		yield return new WaitForSeconds(0.5f);

		Transform left = Instantiate(FireBallPrefab, new Vector3(0f, 0f, -1.6f), Quaternion.identity) as Transform;
		Transform right = Instantiate(FireBallPrefab, new Vector3(0f, 0f, -1.6f), Quaternion.identity) as Transform;

		SkillFireBall leftBall = left.GetComponent<SkillFireBall>();
		SkillFireBall rightBall = right.GetComponent<SkillFireBall>();

		// Velocity and acceleration with x 1 against z -1.732 send each side ball about 30 degrees
		// off the negative z axis, mirrored in x between the two balls.
		leftBall.vel = new Vector3(0.1f, 0f, -0.1732f);
		leftBall.acc = new Vector3(1f, 0f, -1.732f);
		leftBall.damage = Damage;

		rightBall.vel = Vector3.zero;
		rightBall.vel = new Vector3(-0.1f, 0f, -0.1732f);
		rightBall.acc = new Vector3(-1f, 0f, -1.732f);
		rightBall.damage = Damage;

		Destroy(gameObject);
	}





}
