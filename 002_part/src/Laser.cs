using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Laser sub weapon, a beam on the Player that the WeaponLauncher turns on and off. While on it
/// hurts every enemy inside it in 0.1 second ticks, with the lead plane's element.
/// </summary>
public class Laser : MonoBehaviour
{
	private float damagePerSecond;
	private List<Enemy> enemies = new List<Enemy>();
	private float period = 0.1f;
	private float time;

	public void On(float damagePerSecond)
	{
		this.damagePerSecond = damagePerSecond;
		time = 0f;
		gameObject.SetActive(true);
	}

	public void Off()
	{
		enemies.Clear();
		gameObject.SetActive(false);
	}

	void Update()
	{
		time += Time.deltaTime;
		enemies.RemoveAll((Enemy enemy) =>
		{
			return (enemy == null || enemy.IsDead || !enemy.gameObject.activeSelf);
		});
		if (time > period)
		{
			time -= period;
			Elemental elemental = Player.Instance != null ? Player.Instance.elemental : Elemental.None;
			for (int i = 0; i < enemies.Count; i++)
			{
				enemies[i].Damaged(elemental, period * damagePerSecond, 0, 0, true);
			}
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag != TagHelper.EnemyTag)
		{
			return;
		}
		Enemy enemy = collider.GetComponent<Enemy>();
		if (enemy != null && !enemies.Contains(enemy))
		{
			enemies.Add(enemy);
		}
	}

	void OnTriggerExit(Collider collider)
	{
		Enemy enemy = collider.GetComponent<Enemy>();
		if (enemy != null)
		{
			enemies.Remove(enemy);
		}
	}
}
