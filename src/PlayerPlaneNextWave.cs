/*
 * Base for between-wave plane moves: subclasses supply an unscaled TotalTime and a NextWave
 * coroutine and scale their timings by TimeFactor, which stays 0 until timeClamp runs.
 */
using System.Collections;
using UnityEngine;

public abstract class PlayerPlaneNextWave : MonoBehaviour
{
	public Vector3 Position { get; private set; }

	public float TimeFactor { get; private set; }

	public virtual void SetPosition(Vector3 position)
	{
		this.Position = position;
	}

	public abstract float TotalTime();

	/// <summary>
	/// Picks a factor so the scaled length falls within [minTime, maxTime]: a total of 4 with
	/// limits 2 and 3 gives 0.75, a 3-second move.
	/// </summary>
	public virtual void timeClamp(float minTime, float maxTime)
	{
		this.TimeFactor = 1f;
		float totalTime = this.TotalTime();
		this.TimeFactor = Mathf.Clamp(this.TimeFactor, minTime / totalTime, maxTime / totalTime);
	}

	public abstract IEnumerator NextWave();
}
