/*
 * Creates one anchor at the player's current position without a parent, so it stays where it was
 * placed. The anchor gets a SkillRotateWingmans component and a circle effect, then this skill
 * object is removed.
 */
using System.Collections;

using UnityEngine;

public class ActiveSkillWingman2 : ActiveSkillBase {


	public Transform wingmanPrefab;
	public Transform WingmanCircle;

	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}

	public override IEnumerator Run()
	{
		GameObject go = new GameObject();
		go.transform.position = Player.Instance.Position;

		
		SkillRotateWingmans rotateWingmans = go.AddComponent<SkillRotateWingmans>();
		rotateWingmans.Init(7.0f, Damage, 0.1f, 120.0f, wingmanPrefab, 3);

		Transform circle = Instantiate(WingmanCircle) as Transform;
		circle.parent = go.transform;
		circle.localPosition = Vector3.zero;

		Destroy(gameObject);
		yield return null;
		
	}
	
	
	
	
	
	
	
}
