/*
 * Serializable Bezier control point: an anchor position, its left and right handle positions, and
 * a time value.
 */
using System;
using UnityEngine;

[Serializable]
public class BezierPoint : ICloneable
{
	public Vector3 left;
	public Vector3 point;
	public Vector3 right;
	public float time;
	
	public BezierPoint()
	{
	}
	
	public BezierPoint( Vector3 left, Vector3 point, Vector3 right, float time )
	{
		this.left = left;
		this.point = point;
		this.right = right;
		this.time = time;
	}

	/// <summary>
	/// Returns a new point with the same four field values.
	/// </summary>
	public object Clone()
	{
		return new BezierPoint(this.left, this.point, this.right, this.time);
	}
}
