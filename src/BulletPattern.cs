using UnityEngine;

/// <summary>
/// One enemy bullet pattern (a BulletPatternInfoz row): repeat volleys of bulletNum bullets fanned
/// angleGap degrees apart around angle, each bullet optionally splitting into another pattern
/// after splitTime. Angle 0 points down the screen (+z); speeds are in pattern units.
/// </summary>
public class BulletPattern : ScriptableObject
{
	public int bulletType;
	public int bulletNum = 1;
	public float angle;
	public float angleGap;
	public float speed;
	public float accel;
	public int repeat = 1;
	public float repeatDelay;
	public float splitTime;
	/// <summary>
	/// Pattern each bullet turns into after splitTime; below 0 the bullets do not split.
	/// </summary>
	public int splitPatternIdx = -1;

	public void InitInfo(BulletPatternInfozData data)
	{
		bulletType = data.nBulletType;
		bulletNum = data.nBulletNum;
		angle = data.fAngle;
		angleGap = data.fAngleGap;
		speed = data.fSpeed;
		accel = data.fAccel;
		repeat = data.nRepeat;
		repeatDelay = data.fRepeatDelay;
		splitTime = data.fSplitTime;
		splitPatternIdx = data.nSplitPatternIdx;
	}
}
