/*
 * Serializable data for a path made of cubic Bezier segments. It holds an ordered list of points,
 * each with left and right handles and a speed, plus events that are active over ranges of curve
 * position. Each Clone copies every field into a new object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bezier2Curve : MonoBehaviour
{
    /// <summary>
    /// Default blend between the curvature direction and world up when the object banks; a
    /// ChangeAccCoeff event overrides it while the event is active.
    /// </summary>
    public float AccCoeff;

    public List<Bezier2Point> points = new List<Bezier2Point>();
    public List<Bezier2Event> events = new List<Bezier2Event>();
}

[System.Serializable]
public class Bezier2Point : System.ICloneable
{
    /// <summary>
    /// left is the handle used with the previous point's segment, and right is the handle used with
    /// the next point's segment.
    /// </summary>
    public Vector3 left;
    public Vector3 point;
    public Vector3 right;
    public float velocity;

    public Bezier2Point()
    {
    }

    public Bezier2Point(Vector3 left, Vector3 point, Vector3 right, float velocity)
    {
        this.left = left;
        this.point = point;
        this.right = right;
        this.velocity = velocity;
    }

    public object Clone()
    {
        return new Bezier2Point(left, point, right, velocity);
    }
}

[System.Serializable]
public class Bezier2Event : System.ICloneable
{
    public enum CurveEventType
    {
        LockDirection,
        LockYRotation,
        RollRotation,   
        ChangeAccCoeff,
        HeadToPlayer,
    }

    public CurveEventType type;
    /// <summary>
    /// Positions are a segment index plus a fraction, so 2.5 is halfway from point 2 to point 3;
    /// the range includes startIdx and excludes endIdx.
    /// </summary>
    public float startIdx;	
    public float endIdx;

    public float rollAngleVelDeg;

    public float accCoeff;

    public Bezier2Event()
    {
    }
    public Bezier2Event(CurveEventType type, float startIdx, float endIdx)
    {
        this.type = type;
		this.startIdx = startIdx;
        this.endIdx = endIdx;
    }

	public object Clone()
	{
		Bezier2Event e = new Bezier2Event(type, startIdx, endIdx);
		e.rollAngleVelDeg = rollAngleVelDeg;
        e.accCoeff = accCoeff;
		return e;
	}
}
