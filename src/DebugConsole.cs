/*
 * Hides its object on start; when OnClickConsole runs, it resizes a child label's anchors and the
 * child button's collider together, to a 50 by 30 area when minimized is set and to 250 by 500
 * otherwise.
 */
using UnityEngine;

public class DebugConsole : MonoBehaviour
{
	private	const	float	displayUpdate = 0.2f;

	private UILabel labelDebug;
	private UIButton button;
	private UISprite sprite;
	private bool minimized = false;

	private float    deltaTime;
	private float    deltaTimeAcc;
	private string   deltaTimeText = string.Empty;

	void Start()
	{
		this.gameObject.SetActive(false);
	}
	
	void Update()
	{
	}
	
	public void OnClickConsole() {
		// Children are looked up once, including inactive ones, and cached for later clicks.
		if (labelDebug == null) labelDebug = GetComponentInChildren<UILabel>(true);
		if (button == null) button = GetComponentInChildren<UIButton>(true);
		if (minimized) {
			labelDebug.rightAnchor.relative = 50;
			labelDebug.bottomAnchor.relative = -30;
			labelDebug.UpdateAnchors();
			button.GetComponent<BoxCollider>().size = new Vector3(50, 30, 0);
		} else {
			labelDebug.rightAnchor.relative = 250;
			labelDebug.bottomAnchor.relative = -500;
			labelDebug.UpdateAnchors();
			button.GetComponent<BoxCollider>().size = new Vector3(250, 500, 0);
		}
	}
}
