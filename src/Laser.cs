using UnityEngine;

/// <summary>
/// The Laser sub weapon: a SkillLaser beam on the Player that the WeaponLauncher turns on, with the
/// sub weapon's damage per second, and off.
/// </summary>
public class Laser : SkillLaser
{
	public void On(float damagePerSecond)
	{
		DamagePerSecond = damagePerSecond;
		gameObject.SetActive(true);
	}

	public void Off()
	{
		gameObject.SetActive(false);
	}
}
