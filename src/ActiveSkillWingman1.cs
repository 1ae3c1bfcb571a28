/*
 * Creates two anchor objects parented to the player, one on each side, each with a
 * SkillRotateWingmans component and a circle effect, then removes this skill object. The two
 * anchors differ only in side and in the sign of the fourth Init argument.
 */
using System.Collections;

using UnityEngine;


public class ActiveSkillWingman1 : ActiveSkillBase {



	public Transform wingmanPrefab;
	public Transform WingmanCircle;


	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}

	public override IEnumerator Run()
	{
		GameObject goLeft = new GameObject();
		goLeft.transform.parent = Player.Instance.transform;
		// The anchors sit at x +0.3 and -0.3, z -0.2, relative to the player, so they follow the
		// player.
		goLeft.transform.localPosition = new Vector3(0.3f, 0f, -0.2f);

		
		SkillRotateWingmans rotateWingmansLeft = goLeft.AddComponent<SkillRotateWingmans>();
		rotateWingmansLeft.Init(10.0f, Damage, 0.1f, 120.0f, wingmanPrefab, 3);

		// The circle is parented to the anchor at zero offset, so it shares the anchor's position.
		Transform circleLeft = Instantiate(WingmanCircle) as Transform;
		circleLeft.parent = goLeft.transform;
		circleLeft.localPosition = Vector3.zero;

		GameObject goRight = new GameObject();
		goRight.transform.parent = Player.Instance.transform;
		goRight.transform.localPosition = new Vector3(-0.3f, 0f, -0.2f);
		

		SkillRotateWingmans rotateWingmansRight = goRight.AddComponent<SkillRotateWingmans>();
		rotateWingmansRight.Init(10.0f, Damage, 0.1f, -120.0f, wingmanPrefab, 3);
		Transform circleRight = Instantiate(WingmanCircle) as Transform;
		circleRight.parent = goRight.transform;
		circleRight.localPosition = Vector3.zero;

		Destroy(gameObject);

		yield return null;

	}
		
	
	
	
	
	
	
}
