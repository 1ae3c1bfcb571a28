/*
 * Moves the plane back along -z by distance, holds, and returns to Position, each span scaled by
 * TimeFactor; TotalTime is the unscaled sum, e.g. 0.2 + 1 + 2 + 1 = 4.2 seconds.
 */
using System.Collections;
using UnityEngine;

public class PlayerPlaneNextWaveBasic : PlayerPlaneNextWave
{
	public float distance;

	public float delay;

	public float accTime;

	public float waitTime;

	public float decTime;

	public override IEnumerator NextWave()
	{
		yield return new WaitForSeconds(this.delay * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.accTime * base.TimeFactor, base.Position - new Vector3(0f, 0f, this.distance));
		// This wait spans the outgoing tween plus the hold.
		yield return new WaitForSeconds((this.accTime + this.waitTime) * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.decTime * base.TimeFactor, base.Position);
		yield return new WaitForSeconds(this.decTime * base.TimeFactor);
		yield break;
	}

	public override float TotalTime()
	{
		return this.delay + this.accTime + this.waitTime + this.decTime;
	}
}
