/*
 * Fires four rockets from a row at z 0.4, one every 0.3 seconds in random order, each sent along
 * negative z with growing speed, then removes this skill object.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ActiveSkillRocketVertical : ActiveSkillBase {
	
	
	public Transform RocketPrefab;
	
	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		List<Vector3> positions = new List<Vector3>();
		positions.Add(new Vector3(-0.75f, 0f, 0.4f));
		positions.Add(new Vector3(-0.25f, 0f, 0.4f));
		positions.Add(new Vector3(0.25f, 0f, 0.4f));
		positions.Add(new Vector3(0.75f, 0f, 0.4f));

		while (positions.Count > 0)
		{
			// A random index followed by RemoveAt takes each of the four x positions once, so the
			// volley spans four waits of 0.3, about 1.2 seconds, before the object is removed.
			int idx = Random.Range(0, positions.Count);
			Vector3 position = positions[idx];
			positions.RemoveAt(idx);


			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(RocketPrefab, position, Quaternion.identity);
			SkillRocket skillRocket = tm.GetComponent<SkillRocket>();
			skillRocket.Init(Damage, new Vector3(0f, 0f, -0.1f), new Vector3(0f, 0f, -3f));


			yield return new WaitForSeconds(0.3f);
		}


		Destroy(gameObject);


		yield return null;
	}
	
	
	

	
	
	
	
	
	
}
