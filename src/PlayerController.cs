/*
 * Moves a Transform across the XZ plane from mouse drag, touch drag or arrow keys, keeps it inside
 * a fixed rectangle, and tilts it around Z while it moves sideways. Update passes the frame time
 * to ProcessInput, which picks touch input on iPhone and Android, and mouse plus keyboard
 * elsewhere. Drags raycast the pointer onto the "Touch" layer and turn the change in hit point
 * into a new target position, clickedPosition. Keyboard input moves the Transform straight to that
 * target. When nothing is pressed, the target is set back to the Transform's position. Pause stops
 * movement, but drags still track their last hit point.
 */
using UnityEngine;

public class PlayerController
{
	/// <summary>
	/// Starting z of the player; the constructor and ResetPosition both use it.
	/// </summary>
	private const float	playerOffset = -0.3f;
	Vector3 clickedPosition = Vector3.zero;
	int layer;
	float moveScale = 1.5f;
	public float slowRate = 1.0f;
	public float rollSpeed = 40f;
	public float rollRestoreSpeed = 60f;
	float rotationAngle;
	Vector3 rotation = Vector3.zero;
	Transform tm;
	bool touched = false;
	float touchLastX;
	float touchLastZ;
	Vector3 touchPoint = Vector3.zero;
	bool pause = false;
	float velMax = 7.0f;

	public PlayerController (Transform transform)
	{
		// Bit mask for the "Touch" layer, so the raycasts below only hit colliders on that layer.
		layer = 1 << LayerMask.NameToLayer ("Touch");
		tm = transform;
		clickedPosition.z = playerOffset;
		tm.position = clickedPosition;
	}

	private PlayerController ()
	{
	}

	/// <summary>
	/// Rectangle that every input path clamps the target position to.
	/// </summary>
	static readonly float	playerPositionMinX = -1.15f;
	static readonly float	playerPositionMaxX = 1.15f;
	static readonly float	playerPositionMinZ = -2.5f;
	static readonly float	playerPositionMaxZ = -0.1f;
	/// <summary>
	/// Smallest sideways step per frame that adds roll; smaller steps leave the tilt to decay.
	/// </summary>
	static readonly float	threshold = 0.001f;
	
	public void ResetPosition()
	{
		// Only the target changes here; if no drag is active on the next frame, ProcessInput
		// copies the Transform's position over it.
		clickedPosition = new Vector3( 0, 0, playerOffset);
	}

	public void	Update (float dt)
	{
		ProcessInput (dt);
	}
	
	private void ProcessInput (float	dt)
	{
		// Returning here also stops the roll from returning to level while the game UI is paused.
		if (GameUI.Instance != null && GameUI.Instance.IsPause)
			return;
		
		// get input from every platform
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.Android) {
			ProcessTouchInput (dt);
		} else {
			ProcessMouseInput (dt);
			ProcessKeyboardInput(dt);
		}

		if (!touched) {
			// Keeps the target in step with keyboard moves, so the next drag adds its deltas from
			// where the player now is.
			clickedPosition = tm.position;
		}
		
		if (rotationAngle != 0) {
			if (rotationAngle > 0) {
				// Tilt decays toward zero at rollRestoreSpeed degrees per second, and the clamp
				// stops it at zero: 10° with dt 0.1 becomes 4°, then 0° rather than -2°.
				rotationAngle = Mathf.Clamp (rotationAngle - dt * rollRestoreSpeed, 0, 45); 
			} else if (rotationAngle < 0) {
				rotationAngle = Mathf.Clamp (rotationAngle + dt * rollRestoreSpeed, -45, 0); 
			}
			rotation.z = rotationAngle;
			tm.eulerAngles = rotation;
		}
	}

	private void ProcessKeyboardInput(float    dt)
	{
		float dx = 0f;
		float dz = 0f;
		
		// Arrow keys do nothing while the left mouse button is held, so a drag and the keys never
		// both move the player.
		if (!Input.GetKey (KeyCode.Mouse0))
		{
			if (Input.GetKey (KeyCode.LeftArrow))
			{
				// Left arrow moves toward +x and Up arrow toward -z, at 2.5 units per second.
				dx = dt * 2.5f;
			}
			else if (Input.GetKey (KeyCode.RightArrow))
			{
				dx = -dt * 2.5f;
			}
			
			if (Input.GetKey (KeyCode.UpArrow))
			{
				dz = -dt*2.5f;
			}
			else if (Input.GetKey (KeyCode.DownArrow))
			{
				dz = dt*2.5f;
			}
			
			if (!pause)
			{
				if (Mathf.Abs (dx) > threshold)
				{
					// Roll has the opposite sign to dx: dx 0.05 with rollSpeed 40 adds -2°, up to
					// ±45°.
					rotationAngle = Mathf.Clamp (rotationAngle + -1 * rollSpeed * dx  , -45, 45);
				}
				
				clickedPosition.x = Mathf.Clamp (clickedPosition.x  + dx , playerPositionMinX ,playerPositionMaxX);
				clickedPosition.z = Mathf.Clamp (clickedPosition.z  + dz , playerPositionMinZ ,playerPositionMaxZ);

				tm.position =  clickedPosition;
			}
		}
	}

	void ProcessMouseInput (float dt)
	{
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			TouchDown (Input.mousePosition);
			touched = true;
		} else if (Input.GetKey (KeyCode.Mouse0)) {
			TouchMove (Input.mousePosition, dt);
			touched = true;
		} else {
			touched = false;
		}
	}
	void ProcessTouchInput (float dt)
	{
		// Only the first touch is followed; lifting every finger ends the drag.
		if (!touched && Input.touchCount > 0) {
			touchPoint.Set (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0.0f);
			touched = true;
			TouchDown (touchPoint);
		} else if (touched) {
			if (Input.touchCount > 0) {
				touchPoint.Set (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0.0f);
				TouchMove (touchPoint, dt);
			} else {
				touched = false;
			}
		}
	}

	void TouchDown (Vector3 posDown)
	{
		RaycastHit hit;
		if (Physics.Raycast (Camera.main.ScreenPointToRay (posDown), out hit, 50, layer)) {
			// Only x is clamped to [-1, 1]; if the ray hits nothing, the old anchor stays in
			// place.
			touchLastX = Mathf.Clamp (hit.point.x, -1f, 1f);
			touchLastZ = hit.point.z;
		}
	}

	public void SetVel(float vel)
	{
		velMax = vel;
	}

	void TouchMove (Vector3 posMove, float dt)
	{
		RaycastHit hit;
        
		if (Physics.Raycast (Camera.main.ScreenPointToRay (posMove), out hit, 50, layer)) {
			float x = Mathf.Clamp (hit.point.x, -1.00f, 1.00f);
			// With an anchor of 0.2, a hit at 0.5 and slowRate 1, dx = 0.3 × 1.5 = 0.45.
			float dx	= (x - touchLastX) * moveScale * slowRate;
			float z		= hit.point.z;
			float dz	= (z - touchLastZ) * moveScale * slowRate;
			if (!pause)
			{
				
				if (Mathf.Abs (dx) > threshold)
				{
					rotationAngle = Mathf.Clamp (rotationAngle + -1 * rollSpeed * dx  , -45, 45);
				}
				
				clickedPosition.x = Mathf.Clamp (clickedPosition.x  + dx , playerPositionMinX ,playerPositionMaxX);
				clickedPosition.z = Mathf.Clamp (clickedPosition.z  + dz , playerPositionMinZ ,playerPositionMaxZ);
				
				Vector3 dir = clickedPosition - tm.position;
				// Per-frame step limit from velMax: with 7 and dt 0.02, the player moves at most
				// 0.14 toward the target and snaps to it when closer.
				float move = velMax * dt;

				if ( dir.magnitude < move)
				{
					tm.position = clickedPosition;
				}
				else
				{
					tm.position = tm.position + dir.normalized * move;
				}
			}

			// The anchor still updates while paused, so the player does not jump when movement
			// resumes.
			touchLastX = x;
			touchLastZ = z;
		}
	}

	public void Pause()
	{
		pause = true;
	}

	public void Resume()
	{
		pause = false;
	}
}
