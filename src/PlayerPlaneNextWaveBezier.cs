/*
 * Drives the plane along a BezierCurve offset by Position, advancing curve time by frame time
 * divided by TimeFactor; without a curve it takes no time and does nothing.
 */
using System.Collections;
using UnityEngine;

public class PlayerPlaneNextWaveBezier : PlayerPlaneNextWave
{
	public BezierCurve curve;

	public override float TotalTime()
	{
		if (this.curve == null)
		{
			return 0f;
		}
		return this.curve.Time;
	}

	public override IEnumerator NextWave()
	{
		if (this.curve == null)
		{
			yield break;
		}
		float time = 0f;
		while (time < this.curve.Time)
		{
			time += Time.deltaTime / base.TimeFactor;
			BezierManager.UpdateBezier(base.transform, this.curve, time, base.Position);
			yield return null;
		}
		yield break;
	}
}
