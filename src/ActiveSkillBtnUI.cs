/*
 * Runs an active-skill button. A click while no cooldown remains spawns the player plane's skill
 * and starts a countdown. Update counts it down only while the game is not paused, filling the
 * foreground sprite, then plays the shine and restarts the tween when it ends.
 */
using UnityEngine;

public class ActiveSkillBtnUI : MonoBehaviour {
	/// <summary>
	/// Static, so every instance shares one cooldown, and each Start resets it to zero.
	/// </summary>
	static float remainTime = 0;
	float CoolTime {get; set;}

	public TweenScale tweener;

	public UISprite foreground;

	public Animation shineAnim;

	void Start() {
		remainTime = 0;
		tweener.enabled = true;
		tweener.PlayForward();
		foreground.fillAmount = 1;
		CoolTime = GameData.globals.ActiveSkillCoolTime;
	}

	void Update() {
		if (PatternManager.Instance.NowPause)
			return;
		
		if (remainTime > 0) {
			remainTime -= Time.deltaTime;
			if(remainTime <= 0) {
				foreground.fillAmount = 1;
				shineAnim.Play();
				tweener.enabled = true;
				tweener.PlayForward();
			}
			else {
				// The fill shows elapsed cooldown, e.g. CoolTime 10 and remainTime 4 give 0.6.
				float amount = Mathf.Clamp01((CoolTime - remainTime) / CoolTime);
				foreground.fillAmount = amount;
			}
		}
	}

	public void OnClickedBtn() {
		if (remainTime <= 0) {
			PlaySkill();
			remainTime = CoolTime;
			foreground.fillAmount = 0;
			tweener.ResetToBeginning();
			tweener.enabled = false;
		}
	}

	public void PlaySkill() {
		int skillNumber = Player.Instance.playerPlane.PlaneData.ActiveSkill;
		
		int star = Player.Instance.playerPlane.PlaneData.Star;
		int level = Player.Instance.playerPlane.PlaneData.BaseLevel;
		int activeSkillLevel = Player.Instance.playerPlane.PlaneData.activeSkillLevel;

		// The prefab chosen by the skill number is spawned and given the plane's star, level and
		// skill level.
		Transform expTr = Instantiate(GlobalVariables.Instance.ActiveSkill(skillNumber)) as Transform;
		expTr.GetComponent<ActiveSkillBase>().Init(skillNumber, star, level, activeSkillLevel);
	}
}
