using System.Collections;
using UnityEngine;

/// <summary>
/// The bomb of the skill button: it takes every enemy bullet away, then hurts every live enemy on
/// the screen in five blasts 0.2 s apart, with the lead plane's element. Each blast deals twice
/// the lead plane's damage, raised by the passive bomb bonus. One bomb runs at a time. Made on
/// first use.
/// </summary>
public class BombManager : MonoBehaviour
{
	private static BombManager instance;
	public static BombManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("BombManager").AddComponent<BombManager>();
			}
			return instance;
		}
	}

	private bool isRun;

	private const int blastNum = 5;
	private const float blastPeriod = 0.2f;
	private const float blastDamageFactor = 2f;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public bool IsRun()
	{
		return isRun;
	}

	public void Run(Elemental elemental)
	{
		if (isRun)
		{
			return;
		}
		StartCoroutine(RunEnumerator(elemental));
	}

	private IEnumerator RunEnumerator(Elemental elemental)
	{
		isRun = true;
		if (PatternManager.Instance != null)
		{
			PatternManager.Instance.DespawnAllEnemyBullets();
		}

		float damage = 0f;
		Player player = Player.Instance;
		if (player != null && player.playerPlane != null)
		{
			float bonus = player.Passive != null ? player.Passive.BombDamage : 0f;
			damage = player.playerPlane.Damage * blastDamageFactor * (1f + bonus);
		}

		for (int n = 0; n < blastNum; n++)
		{
			Enemy[] enemies = FindObjectsOfType<Enemy>();
			for (int i = 0; i < enemies.Length; i++)
			{
				Vector3 pos = enemies[i].transform.position;
				// Only enemies already on the screen are hit.
				if (enemies[i].IsDead || pos.z < Bullet.ScreenMaxZ() || pos.z > 0.5f)
				{
					continue;
				}
				enemies[i].Damaged(elemental, damage, 0, 0, false);
			}
			yield return new WaitForSeconds(blastPeriod);
		}
		isRun = false;
	}
}
