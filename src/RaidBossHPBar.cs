/*
 * Shows the raid boss's HP as a slider plus a red segment for recent damage. SetHPBar only moves
 * the slider. SetHPBarByOthers also places a red bar from the old value to the new one, which
 * Update shrinks toward the new value over 0.5 s. Both first pass the value to __CheckStartAttack,
 * which records when HP first drops below full.
 */
using UnityEngine;

public class RaidBossHPBar : MonoBehaviour {
	/// <summary>
	/// Pixel width of the full bar; RedBarLeft and RedBarRight at -180 and 180 are its two ends.
	/// </summary>
	private static readonly int HPBarWidth = 360;
	
	public UISlider RaidHPBar;
	public UISprite RedHPBar;
    public UISprite ElementalSprite;
	private static readonly Vector3 RedBarLeft = new Vector3(-180,0,0);
	private static readonly Vector3 RedBarRight = new Vector3(180,0,0);

	// 값이 이것보다 클 때만 보인다
	private static readonly int BarSpriteWidthMin = 6;
    #region Unity Method
    void Start () {
	}

	/// <summary>
	/// Clearing __prevValue lets the next drop below full register again; the bar starts full and
	/// hidden.
	/// </summary>
	public void Init() {
		__prevValue = 1.0f;

        RaidHPBar.value = 1f;
		RaidHPBar.foregroundWidget.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void Hide() {
    }
    #endregion
    #region Field
    private float hpRedBarTime = 0;
    private float redBarMin = 0;

    private float __prevValue = 1f;
    /// <summary>
    /// Slider value at the far end of the red segment; redBarMin is its near end.
    /// </summary>
    private float redBarValue = -1f;
    #endregion

    void Update () {
		// Each frame the red gap shrinks by (remaining - dt) / remaining, a linear shrink over the
		// remaining time. E.g. a gap of 0.1 with 0.5 s left and dt 0.1 becomes 0.08, which is 28
		// px. The bar is hidden once below 6 px or when the time runs out.
		if(hpRedBarTime > 0f)
		{
			float deltaTime = Time.deltaTime;
			if(deltaTime < hpRedBarTime)
			{
				// 붉은바는 MIN에서 계산되므로 MIN 빼서 계산하고 다시 더해준다.
				redBarValue = (redBarValue - redBarMin) * (hpRedBarTime - deltaTime)/hpRedBarTime + redBarMin;
				int barWidth = (int)((redBarValue - redBarMin) * HPBarWidth);
				if(barWidth >= BarSpriteWidthMin) {
					RedHPBar.width = barWidth;
				} else {
					RedHPBar.gameObject.SetActive(false);
				}
				
				hpRedBarTime -= deltaTime;
			} else {
				redBarValue = redBarMin;
				hpRedBarTime = 0f;
				
				RedHPBar.gameObject.SetActive(false);
			}
		}
    }
	
	public void SetHPBar(float value)
	{
		__CheckStartAttack(value);
		
		// Clamped to at least 6/360 ≈ 0.0167, so a living boss still shows a sliver; at 0 or below
		// the foreground is hidden.
		RaidHPBar.value = Mathf.Clamp(value, (float)BarSpriteWidthMin/HPBarWidth, 1.0f);

		
		if(value <= 0)
		{
			RaidHPBar.foregroundWidget.gameObject.SetActive(false);
		}
	}

	public void SetHPBarByOthers(float value)
	{
		__CheckStartAttack(value);
		
		// Read before the slider is overwritten; it becomes the red bar's start.
		redBarValue = RaidHPBar.value;
		RaidHPBar.value = Mathf.Clamp(value, (float)BarSpriteWidthMin/HPBarWidth, 1.0f);
		
		if(value <= 0) {
			RaidHPBar.foregroundWidget.gameObject.SetActive(false);
		}
		
		// 몬스터가 HP가 퍼센터로 들어온다 (0(죽었음, hp==0~1.0f)
		redBarMin = value;
		
		// Interpolates between the two ends: a drop from 0.8 to 0.6 puts the bar at x = -180 * 0.4
		// + 180 * 0.6 = 36 with width 0.2 * 360 = 72 px.
		Vector3 barPos = RedBarLeft * (1-value) + RedBarRight * value;
		int barWidth = (int)((redBarValue-redBarMin) * HPBarWidth);
		
		RedHPBar.transform.localPosition = barPos;
		RedHPBar.gameObject.SetActive(true);
		if(barWidth >= BarSpriteWidthMin) {
			RedHPBar.width = barWidth;
		} else {
			RedHPBar.gameObject.SetActive(false);
		}
		hpRedBarTime = 0.5f; // 자동으로 레드바가 줄어들도록 한다
	}

	// 공격 체크 (보스가 처음 공격을 시작할 때 시간을 체크하기 위해서)
	private void __CheckStartAttack(float value)
	{
		// Fires only on the step from full to below full, and records only while
		// startBossAttackTime is still 0, so the first hit wins.
		if(__prevValue >= 1.0f && value < 1.0f)
		{
			if(PatternManager.Instance.formationWave.startBossAttackTime == 0f)
			{
				PatternManager.Instance.formationWave.startBossAttackTime = PatternManager.Instance.formationWave.ElapsedTime;
				DebugEx.LogWarning("<color=#ffff00><b>Start Boss Attack</b></color>");
			}
		}
		__prevValue = value;
	}

}
