using UnityEngine;

/// <summary>
/// Main gun of a plane, on the bullet origin in front of it. While playing it fires volleys: a
/// volley is BulletRepeat shots ShortDelay apart, then it waits LongDelay; a shot is BulletNum
/// bullets fanned around straight up the screen (-z). Power-ups raise its level: every three
/// steps add a bullet to each shot, up to four more.
/// </summary>
public class PlayerBulletLauncher : MonoBehaviour
{
	/// <summary>
	/// Scales the launcher's time; the Player sets it every frame.
	/// </summary>
	public float slowRate = 1f;

	private PlayerPlaneData planeData;
	private bool isPlaying;
	private int level;
	private int shotIdx;
	private float waitTime;

	private const int levelMax = 12;
	private const float spreadAngle = 6f;
	private const float bulletSpeed = 6f;
	private const float defaultShortDelay = 0.1f;
	private const float defaultLongDelay = 0.3f;

	public void SetBulletType(PlayerPlaneData planeData)
	{
		this.planeData = planeData;
		level = 0;
		shotIdx = 0;
		waitTime = 0f;
	}

	public void LevelUp(int step)
	{
		level = Mathf.Clamp(level + step, 0, levelMax);
	}

	/// <summary>
	/// Starts again from the first shot of a volley, firing at once.
	/// </summary>
	public void Reset()
	{
		shotIdx = 0;
		waitTime = 0f;
		isPlaying = true;
	}

	/// <summary>
	/// Goes on firing where the volley was stopped.
	/// </summary>
	public void Play()
	{
		isPlaying = true;
	}

	/// <summary>
	/// Fires a shot at once and goes on firing.
	/// </summary>
	public void PlayForce()
	{
		isPlaying = true;
		waitTime = 0f;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	void Update()
	{
		if (!isPlaying || planeData == null)
		{
			return;
		}
		waitTime -= Time.deltaTime * slowRate;
		if (waitTime > 0f)
		{
			return;
		}

		Shoot();

		shotIdx++;
		if (shotIdx >= Mathf.Max(planeData.BulletRepeat, 1))
		{
			shotIdx = 0;
			waitTime += planeData.LongDelay > 0f ? planeData.LongDelay : defaultLongDelay;
		}
		else
		{
			waitTime += planeData.ShortDelay > 0f ? planeData.ShortDelay : defaultShortDelay;
		}
		// A long frame never fires a burst of stored shots.
		if (waitTime < 0f)
		{
			waitTime = 0f;
		}
	}

	private void Shoot()
	{
		Transform prefab = GlobalVariables.Instance.Bullet(planeData.BulletStyle);
		if (prefab == null)
		{
			return;
		}
		int num = Mathf.Max(planeData.BulletNum, 1) + level / 3;
		// Each bullet carries its share of the shot: damage x factor, shared by the bullets, with
		// the bought power-up on top.
		float factor = planeData.BulletDamageFactor > 0f ? planeData.BulletDamageFactor : 1f;
		float power = ItemManager.Instance != null ? ItemManager.Instance.MainWeaponPowerUp : 1f;
		float damage = planeData.Damage * factor * power / Mathf.Max(planeData.BulletNum, 1);

		SpawnPool pool = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME];
		for (int i = 0; i < num; i++)
		{
			float angle = (i - (num - 1) / 2f) * spreadAngle;
			float rad = angle * Mathf.Deg2Rad;
			Transform tm = pool.Spawn(prefab, transform.position, Quaternion.identity);
			Bullet bullet = tm.GetComponent<Bullet>();
			bullet.damage = damage;
			bullet.elemental = planeData.Elemental;
			bullet.SetDirection(new Vector3(Mathf.Sin(rad), 0f, -Mathf.Cos(rad)));
			bullet.SetSpeed(bulletSpeed, bulletSpeed);
		}
	}
}
