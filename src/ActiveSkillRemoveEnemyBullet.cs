/*
 * Spawns an effect at a fixed point, has PatternManager despawn every enemy bullet, then removes
 * this skill object.
 */
using System.Collections;

using UnityEngine;


public class ActiveSkillRemoveEnemyBullet : ActiveSkillBase {


	public Transform EffPrefab;
	
	
	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		Instantiate(EffPrefab, new Vector3(0f, 0f, -1.8f), Quaternion.identity);

		PatternManager.Instance.DespawnAllEnemyBullets();

		Destroy(gameObject);


		yield return null;
	}
	
	
	
	
	
	
	
}
