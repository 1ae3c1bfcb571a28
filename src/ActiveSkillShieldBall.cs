/*
 * Spawns a shield ball at the player moving along negative z at 0.25 units per second, then
 * removes this skill object.
 */
using System.Collections;
using UnityEngine;


public class ActiveSkillShieldBall : ActiveSkillBase {

		
	public Transform ShieldBallPrefab;

	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		Transform tm = Instantiate(ShieldBallPrefab, Player.Instance.Position, Quaternion.identity) as Transform;
		SkillShieldBall shieldBall = tm.GetComponent<SkillShieldBall>();	

		shieldBall.Vel = new Vector3(0f, 0f, -0.25f);

		Destroy(gameObject);
		yield return null;
	}
	
	
	
	
	
	

}
