/*
 * Missile that flies a quadratic Bezier curve from its spawn position to a target point, bowed
 * sideways by an angle. On arrival, or when its enabled collider touches an enemy, it calls the
 * optional callback with a position and returns to the bullet pool.
 */
using System.Collections;

using UnityEngine;

public class SkillMissile : MonoBehaviour {
	
	
	
	public delegate void MissileFinishDel(Vector3 position);
	
	Vector3 targetPos;
	float angle = 35;
	bool finished;
	MissileFinishDel finishDel;

	public void Init(Vector3 position, float angle, bool collider_enable, MissileFinishDel del)
	{
		this.targetPos = position;
		this.angle = angle;
		this.finishDel = del;
		this.collider.enabled = collider_enable;
		
		StartCoroutine(Run());
	}

	IEnumerator Run()
	{
		finished = false;

		Vector3 posInit = transform.position;
		Vector3 vec = targetPos - posInit;
		Vector3 mid = posInit + vec / 2;
		// vertVec is vec turned 90 degrees in the xz plane. The control point sits off the
		// midpoint by half the distance × tan(angle): with a distance of 2 and an angle of 35 that
		// is about 0.70, and a negative angle bends the curve the other way.
		Vector3 vertVec = new Vector3(vec.z, 0f, -vec.x);

		float height = vec.magnitude / 2 * Mathf.Tan(angle * Mathf.Deg2Rad);

		Vector3 P0 = posInit;
		Vector3 P1 = mid + vertVec.normalized * height;
		Vector3 P2 = targetPos;

		float t = 0;
		float speed = 0.1f;
		float acc = 8f;

		while (t < 1f)
		{
			if (finished) yield break;
			float dt = Time.deltaTime;

			Vector3 pos = Bezier1(P0, P1, P2, t);
			Vector3 vel = DifferentiateBezier1(P0, P1, P2, t);

			transform.position = pos;
			transform.rotation = Quaternion.LookRotation(vel);

			// Dividing by the derivative's length makes speed a distance per second; speed starts
			// at 0.1 and rises by 8 each second.
			t += dt * speed / vel.magnitude;
			speed += acc * dt;

			yield return null;
		}
		
		if (finishDel != null)
		{
			finishDel (targetPos);
		}
		
		Despawn ();
	}

	Vector3 Bezier1(Vector3 P0, Vector3 P1, Vector3 P2, float t)
	{
		return (1 - t) * (1 - t) * P0 + 2 * t * (1 - t) * P1 + t * t * P2;
	}

	Vector3 DifferentiateBezier1(Vector3 P0, Vector3 P1, Vector3 P2, float t)
	{
		return (-2 * (1 - t)) * P0 + (2 * (1 - 2 * t)) * P1 + (2 * t) * P2;
	}
	
	void Despawn()
	{		
		PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
	}
	
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == TagHelper.EnemyTag)
		{
			// Setting finished makes Run exit at its next step, so it does not go on to reach the
			// target and call the callback a second time.
			finished = true;
			if (finishDel != null)
			{
				finishDel(transform.position);
			}
			Despawn();
			
		}
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
}
