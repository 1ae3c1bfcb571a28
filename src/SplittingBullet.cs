using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy bullet that fires a BulletPattern. Init turns this bullet into the pattern's muzzle: it
/// stops, can no longer hit, spawns the volleys from the bullet pool and is despawned after the
/// last one. Each bullet of a volley is another SplittingBullet that flies (through its
/// EnemyBullet) and, when the pattern names a split pattern, becomes a muzzle itself after
/// splitTime, firing that pattern from where it is.
/// </summary>
public class SplittingBullet : MonoBehaviour
{
	private EnemyBullet enemyBullet;

	void Awake()
	{
		enemyBullet = GetComponent<EnemyBullet>();
	}

	void OnSpawned()
	{
		if (collider != null)
		{
			collider.enabled = true;
		}
	}

	void OnDespawned()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// angle turns the whole pattern (degrees, 0 down the screen), e.g. the yaw of the launcher.
	/// </summary>
	public void Init(BulletPattern pattern, Elemental elemental, float damage, float angle)
	{
		StopAllCoroutines();
		if (enemyBullet != null)
		{
			enemyBullet.Stop();
			enemyBullet.damage = damage;
			enemyBullet.elemental = elemental;
		}
		if (collider != null)
		{
			collider.enabled = false;
		}
		StartCoroutine(Fire(pattern, elemental, damage, angle));
	}

	private IEnumerator Fire(BulletPattern pattern, Elemental elemental, float damage, float angle)
	{
		int repeat = Mathf.Max(pattern.repeat, 1);
		for (int r = 0; r < repeat; r++)
		{
			if (r > 0)
			{
				yield return new WaitForSeconds(pattern.repeatDelay);
			}
			// The fan is centred on the pattern angle: 3 bullets 15 apart go at -15, 0 and 15.
			for (int i = 0; i < pattern.bulletNum; i++)
			{
				float a = angle + pattern.angle + (i - (pattern.bulletNum - 1) / 2f) * pattern.angleGap;
				Shoot(pattern, elemental, damage, a);
			}
		}
		Despawn();
	}

	private void Shoot(BulletPattern pattern, Elemental elemental, float damage, float angle)
	{
		Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(GlobalVariables.Instance.SplittingBullet(), transform.position, Quaternion.identity);
		float rad = angle * Mathf.Deg2Rad;
		Vector3 dir = new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad));
		tm.rotation = Quaternion.LookRotation(dir);

		EnemyBullet bullet = tm.GetComponent<EnemyBullet>();
		bullet.damage = damage;
		bullet.elemental = elemental;
		bullet.Shoot(dir, pattern.speed, pattern.accel);

		if (pattern.splitPatternIdx >= 0)
		{
			tm.GetComponent<SplittingBullet>().StartCoroutine(tm.GetComponent<SplittingBullet>().SplitAfter(pattern.splitTime, pattern.splitPatternIdx, angle));
		}
	}

	private IEnumerator SplitAfter(float time, int patternIdx, float angle)
	{
		yield return new WaitForSeconds(time);
		BulletPatternInfozData data = GameData.BulletPatterns.GetBulletPattern(patternIdx);
		if (data == null)
		{
			yield break;
		}
		BulletPattern pattern = ScriptableObject.CreateInstance<BulletPattern>();
		pattern.InitInfo(data);
		// The split pattern is turned the way this bullet was flying.
		Init(pattern, enemyBullet.elemental, enemyBullet.damage, angle);
	}

	private void Despawn()
	{
		if (gameObject.activeSelf)
		{
			PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
		}
	}
}
