using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wingmen of the wingman skills, circling the object they are added to: count copies of the
/// prefab spaced evenly on a circle of radius, turning angularVelocity degrees a second (the sign
/// is the direction). Each fires a bullet up the screen every 0.2 s with the skill's damage and
/// the lead plane's element. After duration seconds the object is destroyed with them.
/// </summary>
public class SkillRotateWingmans : MonoBehaviour
{
	private float remainTime;
	private float damage;
	private float radius;
	private float angularVelocity;
	private float angle;
	private float shootTime;
	private List<Transform> wingmans = new List<Transform>();

	private const float shootPeriod = 0.2f;
	private const float bulletSpeed = 6f;

	public void Init(float duration, float damage, float radius, float angularVelocity, Transform wingmanPrefab, int count)
	{
		remainTime = duration;
		this.damage = damage;
		this.radius = radius;
		this.angularVelocity = angularVelocity;
		angle = 0f;
		shootTime = 0f;

		wingmans.Clear();
		for (int i = 0; i < count; i++)
		{
			Transform wingman = Instantiate(wingmanPrefab) as Transform;
			wingman.parent = transform;
			wingmans.Add(wingman);
		}
		PlaceWingmans();
	}

	void Update()
	{
		float dt = Time.deltaTime;
		remainTime -= dt;
		if (remainTime <= 0f)
		{
			Destroy(gameObject);
			return;
		}
		angle += angularVelocity * dt;
		PlaceWingmans();

		shootTime += dt;
		if (shootTime >= shootPeriod)
		{
			shootTime -= shootPeriod;
			Shoot();
		}
	}

	private void PlaceWingmans()
	{
		for (int i = 0; i < wingmans.Count; i++)
		{
			float rad = (angle + 360f * i / wingmans.Count) * Mathf.Deg2Rad;
			wingmans[i].localPosition = new Vector3(Mathf.Sin(rad) * radius, 0f, Mathf.Cos(rad) * radius);
		}
	}

	private void Shoot()
	{
		Player player = Player.Instance;
		Transform prefab = GlobalVariables.Instance.Bullet(player != null ? player.elementalSubType : 0);
		if (prefab == null)
		{
			return;
		}
		for (int i = 0; i < wingmans.Count; i++)
		{
			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(prefab, wingmans[i].position, Quaternion.identity);
			Bullet bullet = tm.GetComponent<Bullet>();
			bullet.damage = damage;
			bullet.elemental = player != null ? player.elemental : Elemental.None;
			bullet.SetDirection(new Vector3(0f, 0f, -1f));
			bullet.SetSpeed(bulletSpeed, bulletSpeed);
		}
	}
}
