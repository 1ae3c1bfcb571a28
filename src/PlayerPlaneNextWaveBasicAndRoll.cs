/*
 * Runs the basic back-and-forth move as a separate coroutine while this one waits rollStartTime,
 * then spins the plane rollNum full turns about z in rollDuration seconds before restoring its
 * rotation. NextWave ends with the roll, so the movement may outlast it; TotalTime takes the
 * longer of the two unscaled lengths.
 */
using System.Collections;
using UnityEngine;

public class PlayerPlaneNextWaveBasicAndRoll : PlayerPlaneNextWave
{
	public float distance;

	public float delay;

	public float accTime;

	public float waitTime;

	public float decTime;

	public float rollStartTime;

	public float rollDuration;

	public int rollNum;

	public override IEnumerator NextWave()
	{
		base.StartCoroutine(this.BasicNextWave());
		yield return new WaitForSeconds(this.rollStartTime);
		Quaternion initialRotation = base.transform.localRotation;
		float angle = 0f;
		// A negative rollNum spins the other way, which the second half of the test handles;
		// rollNum 0 makes angleMax 0 and ends the loop at once.
		float angleMax = (float)(360 * this.rollNum);
		for (;;)
		{
			float angleNow = angleMax * Time.deltaTime / this.rollDuration;
			if ((angleMax > 0f && angle + angleNow < angleMax) || (angleMax < 0f && angle + angleNow > angleMax))
			{
				base.transform.Rotate(new Vector3(0f, 0f, angleNow));
				angle += angleNow;
			}
			else
			{
				break;
			}
			yield return null;
		}
		base.transform.localRotation = initialRotation;
		yield break;
	}

	public override float TotalTime()
	{
		return Mathf.Max(this.delay + this.accTime + this.waitTime + this.decTime, this.rollStartTime + this.rollDuration);
	}

	private IEnumerator BasicNextWave()
	{
		yield return new WaitForSeconds(this.delay * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.accTime * base.TimeFactor, base.Position - new Vector3(0f, 0f, this.distance));
		yield return new WaitForSeconds((this.accTime + this.waitTime) * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.decTime * base.TimeFactor, base.Position);
		yield return new WaitForSeconds(this.decTime * base.TimeFactor);
		yield break;
	}
}
