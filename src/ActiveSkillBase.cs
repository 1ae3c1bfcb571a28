/*
 * Base component for one-shot skills: Init loads the skill's data and damage from GameData, stores
 * the star and level values, then starts the Run coroutine that subclasses override. The base Run
 * only waits one frame.
 */
using System.Collections;
using UnityEngine;

public class ActiveSkillBase : MonoBehaviour {


	protected ActiveSkillInfozData InfozData;
	protected float Damage;
	protected int Star = 1;
	protected int BaseLevel = 1;
	protected int Level = 1;



	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
	}


	public virtual void Init(int idx, int star, int baseLevel, int level)
	{
		InfozData = GameData.activeSkills.GetActiveSkill(idx);
		Star = star;
		BaseLevel = baseLevel;
		Level = level;
		Damage = GameData.activeSkills.GetDamage(idx, baseLevel, level);

		StartCoroutine(Run());
	}



	public virtual IEnumerator Run()
	{
		yield return null;
	}
	
	
	
	
	
	
}
