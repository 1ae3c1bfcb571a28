using UnityEngine;

/// <summary>
/// Scrolls the field's background: its speed eases toward mSpeed at accelSpeed per second (the
/// boss and the end of a mission change both), and the scroll moves the texture of the renderer
/// it carries. Pause holds the scroll.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
	public static BackgroundManager Instance { get; private set; }

	public float mSpeed = 1f;
	public float accelSpeed = 1f;

	private float speed;
	private float offset;
	private bool pause;

	void Awake()
	{
		Instance = this;
		speed = mSpeed;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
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

	void Update()
	{
		if (pause)
		{
			return;
		}
		float dt = Time.deltaTime;
		speed = Mathf.MoveTowards(speed, mSpeed, accelSpeed * dt);
		// One unit of speed scrolls a tenth of the texture each second.
		offset = Mathf.Repeat(offset + speed * 0.1f * dt, 1f);
		if (renderer != null)
		{
			renderer.material.mainTextureOffset = new Vector2(0f, offset);
		}
	}
}
