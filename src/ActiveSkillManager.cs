/*
 * Component with an empty PlaySkill method; it holds no state.
 */
using UnityEngine;

public class ActiveSkillManager : MonoBehaviour
{

	public void PlaySkill()
	{
	}
}
