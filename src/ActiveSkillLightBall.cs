/*
 * Spawns a light ball at the player moving along negative z at one unit per second, hands it
 * Damage as damage per second, then removes this skill object.
 */
using System.Collections;

using UnityEngine;


public class ActiveSkillLightBall : ActiveSkillBase {

	public Transform LightBallPrefab;

	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		Transform tm = Instantiate(LightBallPrefab, Player.Instance.Position, Quaternion.identity) as Transform;
		SkillLightBall lightBall = tm.GetComponent<SkillLightBall>();

		lightBall.DamagePerSecond = Damage;
		lightBall.Vel = new Vector3(0, 0, -1.0f);

		Destroy(gameObject);
		yield return null;
	}




	
	
	
	
	
	

}
