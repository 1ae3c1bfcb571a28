/*
 * Draws a trail behind a target transform with a LineRenderer. Each frame it drops the oldest
 * point, drifts the others by vel, and inserts the target's current position at the head. It then
 * limits each point's x to within 0.007 of the point before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerWingTrail : MonoBehaviour 
{

	public LineRenderer renderer;

	private Transform target;

	private Vector3 vel = new Vector3 (0, 0, 0.03f);

	int positionNum = 10;

	List<Vector3> positions = new List<Vector3>();

	public void SetTarget(Transform target)
	{
		this.target = target;
		positions.Clear ();

		if (null != target) {
			positions.Add (target.transform.position);
		}
	}

	void Update()
	{
		// Trims the list to positionNum − 1 points so the insert below leaves at most positionNum;
		// for example, 10 points become 9 and then 10 again.
		if (positionNum <= positions.Count)
		{
			positions.RemoveRange(positions.Count - 1, positionNum - positions.Count + 1);
		}

		for (int i = 0; i < positions.Count; ++i)
		{
			positions [i] += vel;
		}
		
		if (null != target)
		{
			positions.Insert (0, target.transform.position);
		}

		for (int i = 1; i < positions.Count; ++i)
		{
			Vector3 prev = positions [i - 1];
			Vector3 now = positions [i];

			now.x = Mathf.Clamp (now.x, prev.x - 0.007f, prev.x + 0.007f);

			positions [i] = now;
		}


		renderer.SetVertexCount (positions.Count);
		for (int i = 0; i < positions.Count; ++i) {
			renderer.SetPosition (i, positions [i]);
		}

	}

	public void Disable()
	{
		this.renderer.enabled = false;
	}

	public void Enable()
	{
		this.renderer.enabled = true;
	}
}
