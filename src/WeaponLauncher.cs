using UnityEngine;

/// <summary>
/// Sub weapon of the lead plane, a plain class the Player updates while playing. Missile fires a
/// pair of homing missiles every second, Laser turns on the Player's beam; the Rocket and Wingman
/// sub weapons come as active skills and fire nothing here. The damage is the plane's, with the
/// passive and bought sub weapon bonuses.
/// </summary>
public class WeaponLauncher
{
	private Transform tm;
	private PlayerPlaneData planeData;
	private SubWeapon weapon;
	private bool isPlaying;
	private float waitTime;

	private const float missilePeriod = 1f;
	private const float missileDamageFactor = 0.5f;
	private const float laserDamageFactor = 2f;

	public WeaponLauncher(Transform tm)
	{
		this.tm = tm;
	}

	public void SetInfo(PlayerPlaneData planeData)
	{
		this.planeData = planeData;
	}

	public void Play(SubWeapon weapon)
	{
		this.weapon = weapon;
		isPlaying = true;
		waitTime = missilePeriod;
		if (weapon == SubWeapon.Laser)
		{
			Laser laser = Player.Instance != null ? Player.Instance.Laser : null;
			if (laser != null)
			{
				laser.On(Damage() * laserDamageFactor);
			}
		}
	}

	public void Stop()
	{
		isPlaying = false;
		Laser laser = Player.Instance != null ? Player.Instance.Laser : null;
		if (laser != null)
		{
			laser.Off();
		}
	}

	public void Update(float dt)
	{
		if (!isPlaying || planeData == null || weapon != SubWeapon.Missile)
		{
			return;
		}
		waitTime -= dt;
		if (waitTime > 0f)
		{
			return;
		}
		waitTime += missilePeriod;

		Transform prefab = GlobalVariables.Instance.Missile(planeData.BulletStyle);
		if (prefab == null)
		{
			return;
		}
		for (int i = 0; i < 2; i++)
		{
			// One missile leaves to each side and curls up the screen toward a target.
			Transform tmMissile = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(prefab, tm.position, Quaternion.identity);
			Missile missile = tmMissile.GetComponent<Missile>();
			missile.SetDirection(new Vector3(i == 0 ? -1f : 1f, 0f, -1f));
			missile.SetSpeed(2f, 4f);
			missile.SetAngleVel(150, 300);
			missile.Init();
			missile.damage = Damage() * missileDamageFactor;
			missile.elemental = planeData.Elemental;
		}
	}

	private float Damage()
	{
		if (planeData == null)
		{
			return 0f;
		}
		float power = ItemManager.Instance != null ? ItemManager.Instance.SubWeaponPowerUp : 1f;
		return planeData.Damage * (1f + planeData.Passive.SubWeaponDamage) * power;
	}
}
