using UnityEngine;

/// <summary>
/// Player bullet, spawned from the bullet pool. It flies along its direction, speeding up from its
/// start speed to its top speed, and is despawned off screen or when it hits an enemy (unless it
/// still has passes left). The enemy hands HitEnemy the callback that applies the damage.
/// </summary>
public class Bullet : MonoBehaviour
{
	public delegate void BulletEnemyDamageDelegate(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot);

	public float damage = 10f;
	public Elemental elemental = Elemental.None;
	/// <summary>
	/// Enemies the bullet may pass through before a hit despawns it.
	/// </summary>
	public int passThroughNum = 0;
	/// <summary>
	/// Speed gained per second until the top speed is reached.
	/// </summary>
	private const float accel = 10f;

	protected Vector3 direction = new Vector3(0f, 0f, -1f);
	protected float speed = 5f;
	protected float maxSpeed = 5f;
	protected Transform tm;
	private int initPassThroughNum;

	private const float criticalFactor = 1.5f;

	/// <summary>
	/// Far edge of the play area. Up the screen is -z: enemies come in beyond this line and the
	/// player's bullets leave past it.
	/// </summary>
	public static float ScreenMaxZ()
	{
		return -3.2f;
	}

	protected virtual void Awake()
	{
		tm = transform;
		initPassThroughNum = passThroughNum;
	}

	/// <summary>
	/// A reused bullet gets back the passes of its prefab.
	/// </summary>
	protected virtual void OnSpawned()
	{
		passThroughNum = initPassThroughNum;
	}

	public void SetDirection(Vector3 dir)
	{
		dir.y = 0f;
		direction = dir.normalized;
		if (direction != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(direction);
		}
	}

	/// <summary>
	/// The bullet starts at speed and accelerates to maxSpeed; a maxSpeed below speed keeps speed.
	/// </summary>
	public void SetSpeed(float speed, float maxSpeed)
	{
		this.speed = speed;
		this.maxSpeed = Mathf.Max(speed, maxSpeed);
	}

	protected virtual void Update()
	{
		float dt = Time.deltaTime;
		speed = Mathf.Min(speed + accel * dt, maxSpeed);
		Vector3 pos = tm.position + direction * speed * dt;
		tm.position = pos;

		if (IsOutOfScreen(pos))
		{
			Despawn();
		}
	}

	protected static bool IsOutOfScreen(Vector3 pos)
	{
		return pos.z < ScreenMaxZ() - 0.5f || pos.z > 0.5f || pos.x < -1.5f || pos.x > 1.5f;
	}

	/// <summary>
	/// Applies this bullet to an enemy. The lead plane's passive may turn the hit critical when
	/// canCritical is set. A bullet with passes left goes on and spends one; otherwise it shows
	/// its hit (when hitEffect is set) and is despawned. A null callback hits without damage.
	/// </summary>
	public void HitEnemy(GameObject enemy, Elemental enemyElemental, BulletEnemyDamageDelegate damaged, bool hitEffect, bool canCritical)
	{
		// A bullet already taken back this frame hits nothing more.
		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		float hitDamage = damage;
		Player player = Player.Instance;
		if (player != null && player.Passive != null)
		{
			hitDamage *= 1f + player.Passive.NormalDamage;
			if (canCritical && Random.value < player.Passive.CriticalChance)
			{
				hitDamage *= criticalFactor + player.Passive.CriticalDamage;
			}
		}

		if (damaged != null)
		{
			damaged(elemental, hitDamage, 0f, 0f, false);
		}

		if (passThroughNum > 0)
		{
			passThroughNum--;
			return;
		}

		if (hitEffect)
		{
			Hit();
		}
		Despawn();
	}

	/// <summary>
	/// Shows the hit effect where the bullet is.
	/// </summary>
	public void Hit()
	{
		GlobalVariables.SpawnEffect(GlobalVariables.Instance.HitEffect(), transform.position);
	}

	public void Despawn()
	{
		if (gameObject.activeSelf)
		{
			PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
		}
	}
}
