/*
 * Fires four rockets from fixed side positions in random order, 0.3 seconds apart, each crossing
 * toward the opposite side, then removes this skill object.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ActiveSkillRocketHorizontal : ActiveSkillBase
{
	
	public Transform RocketPrefab;
	
	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		List<Vector3> positions = new List<Vector3>();
		positions.Add(new Vector3(-1.4f, 0f, -0.6f));
		positions.Add(new Vector3(1.4f, 0f, -1.3f));
		positions.Add(new Vector3(-1.4f, 0f, -2.0f));
		positions.Add(new Vector3(1.4f, 0f, -2.7f));
		while (positions.Count > 0)
		{
			// Picking a random index and then removing it draws each position exactly once, so the
			// firing order is a random permutation.
			int idx = Random.Range(0, positions.Count);
			Vector3 position = positions[idx];
			positions.RemoveAt(idx);			

			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(RocketPrefab, position, Quaternion.identity);
			SkillRocket skillRocket = tm.GetComponent<SkillRocket>();
			
			Vector3 vel = new Vector3(-0.1f, 0f, 0f);
			Vector3 acc = new Vector3(-3f, 0f, 0f);
			// Rockets start moving in -x; those starting on the left side (x -1.4) are flipped so
			// they move in +x.
			if (position.x < 0f)
			{
				vel = -vel;
				acc = -acc;
			}
			skillRocket.Init(Damage, vel, acc);

			yield return new WaitForSeconds(0.3f);
		}



		Destroy(gameObject);


		yield return null;
	}
	
	
	

	
	
	
	
	
	
}
