/*
 * Light ball that moves at a constant velocity, keeps a list of enemies inside its trigger, and
 * damages each of them every 0.1 seconds. It destroys itself when it leaves a bounded area.
 */
using System.Collections.Generic;

using UnityEngine;

public class SkillLightBall : MonoBehaviour {
	
	public float DamagePerSecond = 3000f;
	
	
	public Vector3 Vel = new Vector3(0f, 0f, -1.0f);


	
	List<Enemy> enemies = new List<Enemy>();
	float period = 0.1f;
	float time;


	
	// Use this for initialization
	private void Start () {
		time = 0f;
	}
	
	// Update is called once per frame
	private void Update () {

		time += Time.deltaTime;

		enemies.RemoveAll((Enemy enemy) => 
		                  {
							return (enemy == null || enemy.IsDead || !enemy.gameObject.activeSelf);
		                  });

		Vector3 pos = transform.position;
		pos += Vel * Time.deltaTime;
		transform.position = pos;

		// The exit test runs before the damage tick, so a ball leaving the area deals no damage in
		// that frame.
		if (pos.z < Bullet.ScreenMaxZ() - 1f
			|| pos.z > 0.5f
			|| pos.x < -1.5f
			|| pos.x > 1.5f
			)
		{
			Destroy(gameObject);
			return;
		}
		if (time > period)
		{
			// Subtracting period instead of zeroing keeps leftover time: after a 0.25 s frame only
			// one tick fires, and 0.15 carries to the next frame.
			time -= period;

			float damage = period * DamagePerSecond;
			for (int i = 0; i < enemies.Count; i++)
			{
				enemies[i].Damaged(Elemental.None, damage, 0, 0, false);
			}
		}
		
	}


	void OnTriggerEnter(Collider collider)
	{
		// During this tutorial step, enemies are neither added to nor removed from the list.
		if (TutorialUI.TutorialStep == TutorialStep.SecondViewHowToLevelUpAndResurrection)
		{
			return;
		}

		if (collider.tag == TagHelper.EnemyTag && collider.attachedRigidbody != null)
		{
			Enemy enemy = collider.attachedRigidbody.GetComponent<Enemy>();
			if (enemy != null && !enemies.Contains(enemy))
			{
				enemies.Add(enemy);
			}
		}
	}


	void OnTriggerExit(Collider collider)
	{
		if (TutorialUI.TutorialStep == TutorialStep.SecondViewHowToLevelUpAndResurrection)
		{
			return;
		}

		Enemy enemy = collider.attachedRigidbody.GetComponent<Enemy>();
		if (enemy != null && enemies.Contains(enemy))
		{
			enemies.Remove(enemy);
		}
	}	
	
	
	
	
	
	
	
}
