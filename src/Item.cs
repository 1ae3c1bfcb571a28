using UnityEngine;

/// <summary>
/// Pickup dropped in the field, from the item pool: it leaves with the velocity it is given, eases
/// back to falling down the screen (+z), is pulled in by the Player when close or when the
/// Player's magnet is on, and is absorbed on reaching the Player. Coin and SubWeaponItem absorb in
/// their own way; a plain item gives the Player its type.
/// </summary>
public class Item : MonoBehaviour
{
	public ItemType itemType;

	protected Transform tm;
	protected Vector3 velocity;

	private static readonly Vector3 fallVelocity = new Vector3(0f, 0f, 0.5f);
	private const float fallAccel = 1f;
	private const float absorbDistance = 0.15f;
	private const float magnetDistance = 0.5f;
	private const float magnetSpeed = 4f;

	public virtual void Init(Vector3 position, Vector3 velOffset)
	{
		tm = transform;
		tm.position = position;
		velocity = fallVelocity + velOffset;
	}

	protected virtual void Update()
	{
		if (tm == null)
		{
			return;
		}
		float dt = Time.deltaTime;

		Player player = Player.Instance;
		if (player != null && !player.IsDead())
		{
			Vector3 toPlayer = player.Position - tm.position;
			toPlayer.y = 0f;
			float dist = toPlayer.magnitude;
			if (dist < absorbDistance)
			{
				Absorb();
				Despawn();
				return;
			}
			bool fullMagnet = player.Passive != null && player.Passive.FullMagnet;
			if (player.OnMagnet || fullMagnet || dist < magnetDistance)
			{
				velocity = toPlayer.normalized * magnetSpeed;
			}
			else
			{
				velocity = Vector3.MoveTowards(velocity, fallVelocity, fallAccel * dt);
			}
		}

		Vector3 pos = tm.position + velocity * dt;
		tm.position = pos;
		// Items that fall off the bottom or the sides are lost.
		if (pos.z > 0.6f || pos.x < -1.6f || pos.x > 1.6f)
		{
			Despawn();
		}
	}

	protected virtual void Absorb()
	{
		Player.Instance.GetItem(itemType);
	}

	protected void Despawn()
	{
		if (gameObject.activeSelf)
		{
			PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Despawn(tm);
		}
	}
}
