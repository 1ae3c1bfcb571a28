/*
 * Attaches a laser to the player, passes Damage to it as damage per second, and removes the laser
 * after Duration seconds (7 by default).
 */
using System.Collections;
using UnityEngine;


public class ActiveSkillLaser1 : ActiveSkillBase {



	public Transform LaserPrefab;
	public float Duration = 7.0f;


	public override void Init(int idx, int star, int baseLevel, int level)
	{		
		base.Init(idx, star, baseLevel, level);		
	}


	public override IEnumerator Run()
	{
		Transform tm = Instantiate(LaserPrefab) as Transform;
		tm.parent = Player.Instance.transform;
		tm.localPosition = new Vector3(0f, 0f, -0.15f);

		tm.GetComponent<SkillLaser>().DamagePerSecond = Damage;

		yield return new WaitForSeconds(Duration);

		Destroy(tm.gameObject);
	}
	
	
	
	
	
}
