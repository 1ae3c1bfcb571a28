/*
 * Fireball that moves each frame by velocity and acceleration, damages enemies it touches, and
 * destroys itself when it leaves a bounded area.
 */
using UnityEngine;

public class SkillFireBall : MonoBehaviour {


	private float slowTime;
	public float damage = 100f;

	public Vector3 vel = new Vector3(0, 0, 5f);
	public Vector3 acc = new Vector3(0, 0, -1.5f);
	
	
	
	// Use this for initialization
	private void Start () {
	
		
	}
	
	// Update is called once per frame
	private void Update () {

		Vector3 pos = transform.position;
		// After a hit sets slowTime to 0.4, motion is scaled by max(1 - 5 * slowTime, 0.1): the
		// scale is 0.1 just after the hit and 0.5 at slowTime 0.1. Velocity still grows by acc
		// meanwhile.
		if (slowTime > 0)
		{
			slowTime -= Time.deltaTime;
			pos += vel * Time.deltaTime * Mathf.Max(1f - slowTime * 5f, 0.1f);
		}
		else
		{
			pos += vel * Time.deltaTime;
		}

		vel += acc * Time.deltaTime;
		transform.position = pos;

		if (pos.z < Bullet.ScreenMaxZ() - 3f
			|| pos.z > 0.5f
			|| pos.x < -1.5f
			|| pos.x > 1.5f
			)
		{
			Destroy(gameObject);
			return;
		}
		
	}



	void OnTriggerEnter(Collider collider)
	{
		if (collider.attachedRigidbody.tag == TagHelper.EnemyTag)
		{
			Enemy enemy = collider.attachedRigidbody.GetComponent<Enemy>();
			if (enemy != null)
			{
				enemy.Damaged(Elemental.None, damage, 0, 0, false);
			}
			slowTime = 0.4f;
		}
		
	}



	
	
	
	
	
	
	
	
	
	
	
}
