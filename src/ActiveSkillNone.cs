/*
 * Skill whose Run only removes its own object once Init has started it.
 */
using System.Collections;
using UnityEngine;

public class ActiveSkillNone : ActiveSkillBase
{
	

	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}



	public override IEnumerator Run ()
	{
		Destroy(this.gameObject);

		yield return null;
	}
		
	
	
	
	
	
	
	
	
}
