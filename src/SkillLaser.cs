/*
 * Laser damage zone that tracks enemies inside its trigger and, after an optional Delay, damages
 * each of them every 0.1 seconds.
 */
using System.Collections.Generic;

using UnityEngine;

public class SkillLaser : MonoBehaviour {
	
	
	public float Delay = 0f;
	
	public float DamagePerSecond = 3000f;
	
	 

	
	
	List<Enemy> enemies = new List<Enemy>();
	float period = 0.1f;
	float time = 0f;


	
	// Use this for initialization
	private void Start () {
		time = 0f;
	}
	
	// Update is called once per frame
	private void Update () {

		time += Time.deltaTime;
		if (Delay > 0)
		{
			if (time < Delay) return;
			Delay = 0;
		}

		// Dead, destroyed or inactive enemies are pruned each frame before any damage tick.
		enemies.RemoveAll((Enemy enemy) => 
		                  {
							return (enemy == null || enemy.IsDead || !enemy.gameObject.activeSelf);
		                  });
		if (time > period)
		{
			time -= period;

			// Each tick deals period times DamagePerSecond, for example 0.1 × 3000 = 300 per
			// enemy. At most one tick fires per frame, and the remainder carries over in time.
			float damage = period * DamagePerSecond;
			for (int i = 0; i < enemies.Count; i++)
			{
				enemies[i].Damaged(Elemental.None, damage, 0, 0, false);
			}
		}
		
	}

	void OnTriggerEnter(Collider collider)
	{
		Enemy enemy = collider.attachedRigidbody.GetComponent<Enemy>();
		if (enemy != null && !enemies.Contains(enemy))
		{
			enemies.Add(enemy);
		}
	}


	void OnTriggerExit(Collider collider)
	{
		Enemy enemy = collider.attachedRigidbody.GetComponent<Enemy>();
		if (enemy != null && enemies.Contains(enemy))
		{
			enemies.Remove(enemy);
		}
	}	
	
	
	
	
	
	
	
	
}
