/*
 * Pooled bomb that plays its animation when spawned and returns itself to the skill pool once the
 * animation stops.
 */
using System.Collections;

using UnityEngine;

public class SkillBomb : MonoBehaviour {


	public Animation animation;
	
	
	void OnSpawned()
	{
		StartCoroutine(Run());
	}


	IEnumerator Run()
	{
		animation.Play();

		while (animation.isPlaying)
		{
			yield return null;
		}

		Despawn();
	}

	
	void Despawn()
	{
		PoolManager.Pools[ReadOnlyValues.SKILL_POOL_NAME].Despawn(transform);
	}
	
	
}
