/*
 * Arranges a ring of menu buttons on an ellipse and spins it when a horizontal drag starts on the
 * "Touch" layer. Each frame, Update reads input into the shared float pos. After release it eases
 * pos toward the nearest whole step, places button i at pos + i through SetPos, and plays SpinClip
 * each time pos has moved about one step.
 */
using UnityEngine;

public class MainMenuBtns : MonoBehaviour {

	public Transform[] Btns;
	public UISprite[] BtnSprites;

	public AudioClip SpinClip;

	private Vector3 Center = new Vector3(0, -140, 0);
	private Vector3 xVec = new Vector3(200, 0, 0);
	private Vector3 yVec = new Vector3(0, -30, 0);
	
	private Vector3 ScaleFront = new Vector3(1, 1, 1);
	private Vector3 ScaleBack = new Vector3(0.5f, 0.5f, 0.5f);

	/// <summary>
	/// Ring rotation in button steps. TouchMove keeps it in [0, Btns.Length].
	/// </summary>
	private float pos = 0;
	private int prevPosForSound = 0;

	private bool touched = false;
	
	private int prevTouchCount = 0;
	private Vector3 touchPoint = Vector3.zero;
	
	private float touchLast = 0f;

	private int layer = 0;
	public Camera CameraForInput;
	private float moveScale = 0.003f;
	
	void Start() {
		InitInput();
	}

	void Update () {
		ProcessInput(Time.deltaTime);
		
		bool touch = TouchedNow();
		if (!touch) {
			// Once released, each frame closes 10% of the gap to the nearest integer, so the ring
			// settles on a button: 2.4 becomes 2.36.
			float dist = Mathf.Round(pos) - pos;
			pos += dist * 0.1f;
		}
		
		int BtnNum = Btns.Length;
		for (int i = 0; i < BtnNum; i++) {
			SetPos(i, pos + (float) i);
		}

		float posDist = Mathf.Abs(prevPosForSound - pos);
		// The upper bound ignores wrap jumps. With 4 buttons, going from 0 to 3.9 gives 3.9, which
		// is above 3.05, so nothing plays.
		if (posDist > 0.95f && posDist < BtnNum - 0.95f) {
			AudioManager.Instance.playSoundEffect(SpinClip, 1f);
			prevPosForSound = Mathf.RoundToInt(pos);
		}
	}

	private void SetPos(int i, float pos) {
		int BtnNum = Btns.Length;
		// Angle is pos/BtnNum of a full turn. With 4 buttons, 0 gives x 0, y 1: front, at
		// (0,-170), scale 1, depth 2. A value of 1 gives x 1, y 0: right side, scale 0.75.
		float x = Mathf.Sin((pos / (float) BtnNum) * Mathf.PI * 2f);
		float y = Mathf.Cos((pos / (float) BtnNum) * Mathf.PI * 2f);

		Btns[i].localPosition = Center + xVec * x + yVec * y;
		Btns[i].localScale = (ScaleFront + ScaleBack) / 2.0f + (ScaleFront - ScaleBack) / 2.0f * y;
		
		BtnSprites[i].depth = (y > 0) ? 2 : 1;
		
		// Only buttons near the front (y of at least 0.8) stay clickable. The rest are greyed from
		// about 0.92 down to 0.2 at the back.
		if (y < 0.8f) {
			BtnSprites[i].GetComponent<UIButton>().enabled = false;
			float c = 0.6f + 0.4f * y;
			BtnSprites[i].color = new Color(c, c, c);
		} else {
			BtnSprites[i].GetComponent<UIButton>().enabled = true;
			BtnSprites[i].color = Color.white;
		}
	}
	
	private void InitInput()
	{
		// Bit mask with only the "Touch" layer set, so the input raycasts hit only colliders on
		// that layer.
		layer = 1 << LayerMask.NameToLayer("Touch");
	}
	private void ProcessInput(float dt)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ProcessTouchInput(dt);
		} else {
			ProcessMouseInput(dt);
		}
	}
	
	private void ProcessMouseInput(float dt)
	{
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			RaycastHit hit;
			if (Physics.Raycast(CameraForInput.ScreenPointToRay(Input.mousePosition), out hit, 50f, layer)) {
				touched = true;
				TouchDown(Input.mousePosition);
			}
		}
		else if (Input.GetKey(KeyCode.Mouse0)) {
			if (touched) {
				TouchMove(Input.mousePosition, dt);
			}
		} else
			touched = false;
	}
	
	private void ProcessTouchInput(float dt)
	{
		if (prevTouchCount == 0 && Input.touchCount > 0) {
			touchPoint.Set(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
			RaycastHit hit;
			if (Physics.Raycast(CameraForInput.ScreenPointToRay(touchPoint), out hit, 50f, layer)) {
				touched = true;
				TouchDown(touchPoint);
			}
		}
		else if(Input.touchCount > 0) {
			if (touched) {
				touchPoint.Set(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
				TouchMove(Input.mousePosition, dt);
			}
		}
		else
			touched = false;
		
		prevTouchCount = Input.touchCount;
	}

	private bool TouchedNow() {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			return touched;
		} else {
			return Input.GetKey(KeyCode.Mouse0);
		}
	}
	
	private void TouchDown(Vector3 posDown)
	{
		touchLast = posDown.x;
	}
	
	private	void TouchMove(Vector3 posMove, float dt)
	{
		float diff = posMove.x - touchLast;
		
		// A 100-pixel drag moves the ring 0.3 steps. The wrap then brings pos back into range.
		pos += diff * moveScale;
		
		if (Btns.Length > 0) {
			if (pos > Btns.Length)
				pos -= Btns.Length;
			if (pos < 0)
				pos += Btns.Length;
		}
		
		touchLast = posMove.x;
	}
}
