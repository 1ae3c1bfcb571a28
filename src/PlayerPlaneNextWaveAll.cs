/*
 * Puts the three between-wave moves in one component. Awake picks pattern 0, 1 or 2 at random and
 * randomises the timings. NextWave and TotalTime then dispatch to the straight back-and-forth, the
 * same move with a barrel roll, or a Bezier path.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerPlaneNextWaveAll : PlayerPlaneNextWave
{
	public int nWavePatten;

	public float distance;

	public float delay;

	public float accTime;

	public float waitTime;

	public float decTime;

	public float rollStartTime;

	public float rollDuration;

	public int rollNum;

	public BezierCurve curve;

	private void Awake()
	{
		// Integer Random.Range excludes its upper bound, so only patterns 0 to 2 occur; the float
		// ranges below include both ends.
		this.nWavePatten = UnityEngine.Random.Range(0, 3);
		this.distance = UnityEngine.Random.Range(0.5f, 1.5f);
		this.delay = UnityEngine.Random.Range(0.1f, 0.5f);
		this.accTime = UnityEngine.Random.Range(0.8f, 1.1f);
		this.waitTime = UnityEngine.Random.Range(1.1f, 2.3f);
		this.decTime = UnityEngine.Random.Range(0.8f, 1.1f);
		// Roll timings are fixed rather than randomised.
		this.rollStartTime = 0.5f;
		this.rollDuration = 0.7f;
		this.rollNum = 2;
	}

	public override IEnumerator NextWave()
	{
		switch (this.nWavePatten)
		{
		case 0:
			yield return base.StartCoroutine(this.NextWaveBasic());
			break;
		case 1:
			yield return base.StartCoroutine(this.NextWaveBasicAndRoll());
			break;
		case 2:
			yield return base.StartCoroutine(this.NextWaveBezier());
			break;
		default:
			DebugEx.Log("ERR, nWavePatten 없다" + this.nWavePatten);
			break;
		}
		yield break;
	}

	public override float TotalTime()
	{
		switch (this.nWavePatten)
		{
		case 0:
			return this.TotalTimeBasic();
		case 1:
			return this.TotalTimeBasicAndRoll();
		case 2:
			return this.TotalTimeBezier();
		default:
			DebugEx.Log("ERR, nWavePatten 없다" + this.nWavePatten);
			return 0f;
		}
	}

	public IEnumerator NextWaveBasic()
	{
		// Waits, tweens back by distance along -z over accTime, holds, then tweens back to
		// Position over decTime; every span is multiplied by TimeFactor.
		yield return new WaitForSeconds(this.delay * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.accTime * base.TimeFactor, base.Position - new Vector3(0f, 0f, this.distance));
		// This wait spans the outgoing tween plus the hold.
		yield return new WaitForSeconds((this.accTime + this.waitTime) * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.decTime * base.TimeFactor, base.Position);
		yield return new WaitForSeconds(this.decTime * base.TimeFactor);
		yield break;
	}

	public float TotalTimeBasic()
	{
		// Unscaled sum: delay 0.3, acc 1, wait 2, dec 1 gives 4.3 seconds.
		return this.delay + this.accTime + this.waitTime + this.decTime;
	}

	public IEnumerator NextWaveBasicAndRoll()
	{
		// The movement runs as its own coroutine and is not awaited, so this coroutine ends with
		// the roll while the movement may continue.
		base.StartCoroutine(this.BasicNextWaveBasicAndRoll());
		// The roll start and its per-frame step use unscaled seconds, not TimeFactor.
		yield return new WaitForSeconds(this.rollStartTime);
		Quaternion initialRotation = base.transform.localRotation;
		float angle = 0f;
		float angleMax = (float)(360 * this.rollNum);
		for (;;)
		{
			// Per-frame share of angleMax: two rolls (720 degrees) over 0.7 s turn about 17
			// degrees in a 1/60 s frame.
			float angleNow = angleMax * Time.deltaTime / this.rollDuration;
			// Stops before a step would reach or pass angleMax, then snaps back to the starting
			// rotation, so any shortfall never shows as a tilt.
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

	public float TotalTimeBasicAndRoll()
	{
		// The longer of the two parallel parts, both unscaled.
		return Mathf.Max(this.delay + this.accTime + this.waitTime + this.decTime, this.rollStartTime + this.rollDuration);
	}

	private IEnumerator BasicNextWaveBasicAndRoll()
	{
		yield return new WaitForSeconds(this.delay * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.accTime * base.TimeFactor, base.Position - new Vector3(0f, 0f, this.distance));
		yield return new WaitForSeconds((this.accTime + this.waitTime) * base.TimeFactor);
		TweenPosition.Begin(base.gameObject, this.decTime * base.TimeFactor, base.Position);
		yield return new WaitForSeconds(this.decTime * base.TimeFactor);
		yield break;
	}

	public float TotalTimeBezier()
	{
		// Awake does not set curve; without one, pattern 2 takes no time and does nothing.
		if (this.curve == null)
		{
			return 0f;
		}
		return this.curve.Time;
	}

	public IEnumerator NextWaveBezier()
	{
		if (this.curve == null)
		{
			yield break;
		}
		float time = 0f;
		while (time < this.curve.Time)
		{
			// Dividing by TimeFactor stretches the path: a factor of 2 makes it take twice as
			// long.
			time += Time.deltaTime / base.TimeFactor;
			BezierManager.UpdateBezier(base.transform, this.curve, time, base.Position);
			yield return null;
		}
		yield break;
	}
}
