/*
 * Creates one anchor parented to the player at zero offset, so it follows the player, and gives it
 * a SkillRotateWingmans component and a circle effect. Its Init arguments differ from the other
 * wingman skills in the third and last values.
 */
using System.Collections;
using UnityEngine;


public class ActiveSkillWingman3 : ActiveSkillBase {



	public Transform wingmanPrefab;
	public Transform WingmanCircle;

	
	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}

	public override IEnumerator Run()
	{
		GameObject go = new GameObject();
		go.transform.parent = Player.Instance.transform;
		go.transform.localPosition = Vector3.zero;

		
		SkillRotateWingmans rotateWingmans = go.AddComponent<SkillRotateWingmans>();
		rotateWingmans.Init(10.0f, Damage, 0.4f, 120.0f, wingmanPrefab, 6);

		Transform circle = Instantiate(WingmanCircle) as Transform;
		circle.parent = go.transform;
		circle.localPosition = Vector3.zero;

		Destroy(gameObject);

		yield return null;

	}		
	
	
	
	
	
}
