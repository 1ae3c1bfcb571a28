using UnityEngine;

/// <summary>
/// Tracking laser of an enemy: it stays on its anchor (position and facing) for the duration,
/// hurts the player while touching it with the damage and element of the enemy that owns the
/// anchor, then goes back to the bullet pool.
/// </summary>
public class EnemyLaser : MonoBehaviour
{
	private Transform anchor;
	private float remainTime;
	private float damage;
	private Elemental elemental = Elemental.None;

	public void Init(Transform anchor, float duration)
	{
		this.anchor = anchor;
		remainTime = duration;
		EnemyBase enemy = anchor != null ? anchor.GetComponentInParent<EnemyBase>() : null;
		if (enemy != null)
		{
			damage = enemy.Damage;
			elemental = enemy.elemental;
		}
		Follow();
	}

	void Update()
	{
		if (PatternManager.Instance != null && PatternManager.Instance.NowPause)
		{
			return;
		}
		remainTime -= Time.deltaTime;
		// A laser whose anchor went away (its enemy was despawned) ends at once.
		if (remainTime <= 0f || anchor == null || !anchor.gameObject.activeInHierarchy)
		{
			Despawn();
			return;
		}
		Follow();
	}

	private void Follow()
	{
		if (anchor == null)
		{
			return;
		}
		Vector3 pos = anchor.position;
		pos.y = 0f;
		transform.position = pos;
		transform.rotation = anchor.rotation;
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == TagHelper.PlayerTag)
		{
			Player player = collider.GetComponent<Player>();
			if (player != null)
			{
				player.Damaged(damage, elemental);
			}
		}
	}

	public void Despawn()
	{
		anchor = null;
		if (gameObject.activeSelf)
		{
			PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
		}
	}
}
