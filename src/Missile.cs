using UnityEngine;

/// <summary>
/// Homing bullet: after Init it turns toward the nearest live enemy ahead at an angular speed
/// picked between the two limits of SetAngleVel, and otherwise flies like a Bullet.
/// </summary>
public class Missile : Bullet
{
	private float angleVel = 180f;
	private Enemy target;

	public void Init()
	{
		target = null;
	}

	/// <summary>
	/// Degrees per second, drawn once between min and max.
	/// </summary>
	public void SetAngleVel(float min, float max)
	{
		angleVel = Random.Range(min, max);
	}

	protected override void Update()
	{
		if (target == null || target.IsDead || !target.gameObject.activeInHierarchy)
		{
			target = FindTarget();
		}
		if (target != null)
		{
			Vector3 to = target.transform.position - tm.position;
			to.y = 0f;
			if (to != Vector3.zero)
			{
				Quaternion rot = Quaternion.RotateTowards(Quaternion.LookRotation(direction), Quaternion.LookRotation(to), angleVel * Time.deltaTime);
				tm.rotation = rot;
				direction = rot * Vector3.forward;
			}
		}
		base.Update();
	}

	private Enemy FindTarget()
	{
		Enemy[] enemies = GameObject.FindObjectsOfType<Enemy>();
		Enemy nearest = null;
		float distMin = float.MaxValue;
		for (int i = 0; i < enemies.Length; i++)
		{
			// Only enemies on the screen and in front of the missile are chased.
			Vector3 pos = enemies[i].transform.position;
			if (enemies[i].IsDead || pos.z > tm.position.z || pos.z < ScreenMaxZ())
			{
				continue;
			}
			float dist = Vector3.Distance(pos, tm.position);
			if (dist < distMin)
			{
				distMin = dist;
				nearest = enemies[i];
			}
		}
		return nearest;
	}
}
