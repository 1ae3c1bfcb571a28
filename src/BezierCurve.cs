/*
 * Curve data whose points carry time values and whose events are bounded by start and end times;
 * the curve is not evaluated here.
 */
using UnityEngine;
using System.Collections.Generic;

public class BezierCurve : MonoBehaviour
{
	public float AccCoeff;

	public List<BezierPoint> points = new List<BezierPoint>();
	public List<CurveEvent> events = new List<CurveEvent>();

	void OnDrawGizmosSelected()
	{
	}

	/// <summary>
	/// The total duration is the last list entry's time, or 0 when there are no points.
	/// </summary>
	public float Time
	{
		get
		{
			if (points.Count == 0)
				return 0f;
			return points[points.Count - 1].time;
		}
	}
}

[System.Serializable]
public class CurveEvent : System.ICloneable
{
	public enum CurveEventType
	{
		RollRoatate,
		LockRotate,
	}

	public float startTime;	
	public float endTime;
	public CurveEventType type;

	/// <summary>
	/// Given in radians, unlike the degrees used by Bezier2Event.
	/// </summary>
	public float rollAngleVelocityRadian;

    public CurveEvent()
    {
    }

	public CurveEvent(float startTime, float endTime, CurveEventType type)
	{
		this.startTime = startTime;
		this.endTime = endTime;
		this.type = type;
	}

	public object Clone()
	{
		CurveEvent e = new CurveEvent(startTime, endTime, type);
		e.rollAngleVelocityRadian = rollAngleVelocityRadian;
		return e;
	}
}
