using UnityEngine;

/// <summary>
/// Wingman beside a player plane, one to each side. It fires like a small main gun: nBulletRepeat
/// shots of nBulletNum bullets 0.1 s apart, then fLongDelay; its bullets deal the base damage of
/// the plane's and wingman's levels times fDamageFactor, with the wingman's element. It starts
/// paused; the plane resumes it while it leads.
/// </summary>
public class WingmanBase : MonoBehaviour
{
	public enum Position
	{
		Left,
		Right,
	}

	private WingmanInfozData data;
	private Elemental elemental;
	private int bulletStyle;
	private float damage;
	private Position position;
	private bool isPlaying;
	private int shotIdx;
	private float waitTime;

	private const float shortDelay = 0.1f;
	private const float bulletSpeed = 6f;
	/// <summary>
	/// Each side's bullets lean 3 degrees outward.
	/// </summary>
	private const float outAngle = 3f;

	public void Init(WingmanInfozData data, int star, int baseLevel, int level, Elemental elemental, int bulletStyle, Position position)
	{
		this.data = data;
		this.elemental = elemental;
		this.bulletStyle = bulletStyle;
		this.position = position;
		damage = LAUtils.BaseDamageValue(baseLevel, level) * data.fDamageFactor;
		isPlaying = false;
		shotIdx = 0;
		waitTime = 0f;
	}

	public void Pause()
	{
		isPlaying = false;
	}

	public void Resume()
	{
		isPlaying = true;
	}

	void Update()
	{
		if (!isPlaying || data == null)
		{
			return;
		}
		waitTime -= Time.deltaTime;
		if (waitTime > 0f)
		{
			return;
		}

		Shoot();

		shotIdx++;
		if (shotIdx >= Mathf.Max(data.nBulletRepeat, 1))
		{
			shotIdx = 0;
			waitTime = Mathf.Max(data.fLongDelay, shortDelay);
		}
		else
		{
			waitTime = shortDelay;
		}
	}

	private void Shoot()
	{
		Transform prefab = GlobalVariables.Instance.Bullet(bulletStyle);
		if (prefab == null)
		{
			return;
		}
		int num = Mathf.Max(data.nBulletNum, 1);
		float side = position == Position.Left ? -1f : 1f;
		for (int i = 0; i < num; i++)
		{
			float rad = (side * outAngle * (i + 1)) * Mathf.Deg2Rad;
			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(prefab, transform.position, Quaternion.identity);
			Bullet bullet = tm.GetComponent<Bullet>();
			bullet.damage = damage;
			bullet.elemental = elemental;
			bullet.SetDirection(new Vector3(Mathf.Sin(rad), 0f, -Mathf.Cos(rad)));
			bullet.SetSpeed(bulletSpeed, bulletSpeed);
		}
	}
}
