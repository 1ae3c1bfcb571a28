using UnityEngine;

/// <summary>
/// Ground shadow from the shadow pool, kept under its target: at the target's position plus the
/// anchor's offset, flat on the ground plane, and scaled down as the target rises.
/// </summary>
public class Shadow : MonoBehaviour
{
	public Transform target;
	public Vector3 position;
	public Vector3 scale = Vector3.one;

	private const float groundY = -0.5f;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		Vector3 pos = target.position + position;
		// Shrinks by a tenth for each unit the target is above the ground.
		float height = Mathf.Max(pos.y - groundY, 0f);
		float ratio = Mathf.Clamp(1f - height * 0.1f, 0.3f, 1f);
		pos.y = groundY;
		transform.position = pos;
		transform.localScale = scale * ratio;
	}
}
