using UnityEngine;

/// <summary>
/// Enemy bullet, spawned from the bullet pool: it carries the damage and element of the enemy that
/// fired it (the Player reads both when it is hit), flies straight while accelerating, and is
/// despawned off screen.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
	public float damage;
	public Elemental elemental = Elemental.None;

	private Vector3 direction = Vector3.zero;
	private float speed;
	private float accel;
	private Transform tm;

	void Awake()
	{
		tm = transform;
	}

	/// <summary>
	/// Starts the flight; speed and accel are in pattern units (LAUtils.distUnit per world unit).
	/// </summary>
	public void Shoot(Vector3 direction, float speed, float accel)
	{
		this.direction = direction.normalized;
		this.speed = speed;
		this.accel = accel;
	}

	public void Stop()
	{
		direction = Vector3.zero;
	}

	void Update()
	{
		if (PatternManager.Instance != null && PatternManager.Instance.NowPause)
		{
			return;
		}
		float dt = Time.deltaTime;
		// The speed never turns the bullet back.
		speed = Mathf.Max(speed + accel * dt, 0f);
		Vector3 pos = tm.position + direction * speed / LAUtils.distUnit * dt;
		tm.position = pos;

		if (pos.z < Bullet.ScreenMaxZ() - 1f || pos.z > 0.7f || pos.x < -1.7f || pos.x > 1.7f)
		{
			Despawn();
		}
	}

	public void Despawn()
	{
		if (gameObject.activeSelf)
		{
			PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(tm);
		}
	}
}
