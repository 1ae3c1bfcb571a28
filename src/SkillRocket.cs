using UnityEngine;

/// <summary>
/// Rocket of the rocket skills, from the bullet pool: it crosses the screen sideways, speeding up,
/// and hurts each enemy it passes once, going on through them. It is despawned past the side it
/// flies to.
/// </summary>
public class SkillRocket : MonoBehaviour
{
	private float damage;
	private Vector3 vel;
	private Vector3 acc;

	public void Init(float damage, Vector3 vel, Vector3 acc)
	{
		this.damage = damage;
		this.vel = vel;
		this.acc = acc;
		if (vel != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(vel);
		}
	}

	void Update()
	{
		float dt = Time.deltaTime;
		Vector3 pos = transform.position + vel * dt;
		vel += acc * dt;
		transform.position = pos;

		if (pos.x < -1.8f || pos.x > 1.8f)
		{
			PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == TagHelper.EnemyTag)
		{
			Enemy enemy = collider.GetComponent<Enemy>();
			if (enemy != null)
			{
				enemy.Damaged(Elemental.None, damage, 0, 0, false);
			}
		}
	}
}
