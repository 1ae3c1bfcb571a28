using UnityEngine;

/// <summary>
/// HUD piece (HP bar, damage number, marker) from the HUD pool, kept over its target: at the
/// target's position plus offset. With no target it stays where SetPosition put it.
/// </summary>
public class UnitHUD : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;

	public void SetPosition(Transform target, Vector3 offset)
	{
		this.target = target;
		this.offset = offset;
		UpdatePosition();
	}

	void LateUpdate()
	{
		UpdatePosition();
	}

	private void UpdatePosition()
	{
		if (target == null)
		{
			return;
		}
		transform.position = target.position + offset;
	}
}
