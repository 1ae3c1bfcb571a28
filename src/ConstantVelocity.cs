/*
 * Moves the object each frame by Velocity per second in its parent's space.
 */
using UnityEngine;

public class ConstantVelocity : MonoBehaviour
{
    public Vector3 Velocity;

	void Update()
	{
		transform.localPosition += Velocity * Time.deltaTime;
	}
}
