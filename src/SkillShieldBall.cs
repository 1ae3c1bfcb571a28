using UnityEngine;

/// <summary>
/// Shield ball of the shield skill: while it lasts the Player takes no damage, and the enemy
/// bullets it touches are taken away. It drifts with Vel and is destroyed after Duration. Only
/// the latest ball is Instance.
/// </summary>
public class SkillShieldBall : MonoBehaviour
{
	public static SkillShieldBall Instance { get; private set; }

	public Vector3 Vel = Vector3.zero;
	private const float Duration = 5f;

	private float remainTime;

	public bool IsProtected
	{
		get { return remainTime > 0f; }
	}

	void Awake()
	{
		Instance = this;
		remainTime = Duration;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void Update()
	{
		float dt = Time.deltaTime;
		transform.position += Vel * dt;
		remainTime -= dt;
		if (remainTime <= 0f)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == TagHelper.EnemyBulletTag)
		{
			EnemyBullet bullet = collider.GetComponent<EnemyBullet>();
			if (bullet != null)
			{
				bullet.Despawn();
			}
		}
	}
}
