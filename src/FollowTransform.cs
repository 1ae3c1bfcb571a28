/*
 * Copies the leader's pose one frame late. LateUpdate records the pose after other objects have
 * moved, and the next Update applies it. Reset seeds the record on start and on respawn.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	public Transform leader;

	Vector3 prevPosition;
	Quaternion prevRotation;

	void Start()
	{
		Reset();
	}

	void OnSpawned()
	{
		Reset();
	}

	void Reset()
	{
		prevPosition = leader.position;
		prevRotation = leader.rotation;
	}

	void Update()
	{
		transform.position = prevPosition;
		transform.rotation = prevRotation;
	}

	void LateUpdate()
	{
		prevPosition = leader.position;
		prevRotation = leader.rotation;
	}
}
