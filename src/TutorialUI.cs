/*
 * Runs a queue of tutorial steps over the UI. The head of tutoList is the step on screen.
 * AddTutorial starts the queue when the overlay is hidden and blocks the normal UI event
 * receivers. Each step arranges the NPC, the text box and the arrows by its type. Button steps
 * clone the target object onto a tutorial layer and wire its click back here, and popup steps
 * temporarily move their object onto another layer. The click, screen and action handlers run the
 * step's callback and call Next, which undoes the step's changes, shows the following step, and
 * restores the UI receivers once the queue is empty. The tutorial progress number is kept in
 * PlayerPrefs per user id.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialUI : MonoBehaviour {
	public GameObject UIObj;
	public GameObject TouchToScreen;
	public GameObject Background;
	public GameObject ArrowObj;
	public GameObject LeftNPC;
	public GameObject RightNPC;
	public GameObject LeftTopTextBox;
	public GameObject LeftBottomTextBox;
	public GameObject RightTopTextBox;
	public GameObject RightBottomTextBox;
	public UILabel LeftTopLabel;
	public UILabel LeftBottomLabel;
	public UILabel RightTopLabel;
	public UILabel RightBottomLabel;
	public Animation FingerAnim;
	public Animation TouchArrowAnim;

	/// <summary>
	/// Holds the layer a popup step's object had before it was moved, so that Next can put it back.
	/// </summary>
	private LayerMask layerMask;
    /// <summary>
    /// The clone of the current button step's object. It is destroyed in Next.
    /// </summary>
    public GameObject Obj { get; set; }
	/// <summary>
	/// Pending steps in order. Index 0 is the step currently shown.
	/// </summary>
	private List<TutorialData> tutoList = new List<TutorialData>();
	/// <summary>
	/// Clones of the current step's extra items, destroyed in Next.
	/// </summary>
	private List<GameObject> items = new List<GameObject>();

	private static readonly string tutorialStepFormat = "tutorial_step_{0}";

    public static readonly int Tutorial_Ingame_Basic = 5;
    public static readonly int Tutorial_Ingame_Bomb = 8;
	public static readonly int Tutorial_Ingame_Friend = 23;
	public static readonly int Tutorial_Ingame_Boss = 25;

    public static TutorialUI Instance
    {
        get { return CommonUI.Instance.TutorialUI; }
    }

	/// <summary>
	/// Stored under a key built from the user id, so each account has its own progress. A missing
	/// key reads as -1. Writing -1 also asks CommonUI to destroy the tutorial.
	/// </summary>
	public static int TutorialStep
	{
		get
        {
            string key = string.Format(tutorialStepFormat, UserData.Instance.Id);
            return PlayerPrefs.GetInt(key, -1);
		}
		set
		{
			string key = string.Format (tutorialStepFormat, UserData.Instance.Id);
			PlayerPrefs.SetInt (key, value);
            
			if (value == -1)
			{
				CommonUI.Instance.DestroyTutorial ();
			}
		}
	}

	/// <summary>
	/// True once the stored step reaches 30 or more. A missing key reads -1 and gives false.
	/// </summary>
	public static bool IsTutorialMission()
	{
		return (TutorialStep >= 30);
	}
	
	/// <summary>
	/// When the overlay is already active, the step only joins the queue and waits. Otherwise the
	/// overlay opens, UI input is blocked, and the head step is shown.
	/// </summary>
	public void AddTutorial(TutorialData data)
    {
        tutoList.Add(data);
        if (!UIObj.activeSelf)
        {
            UIObj.SetActive(true);
            GlobalVariables.Instance.SetUIEventReceiver(false);
            GlobalVariables.Instance.SetUI2EventReceiver (false);
            ShowTutorial(tutoList[0]);
        }
	}

	/// <summary>
	/// The touch arrow gets a fixed local position beside the visible text box, one for each of the
	/// four NPC and text layouts.
	/// </summary>
	private void ShowTutorial(TutorialData data)
	{
		if (data.isNPCLeft)
		{
			LeftNPC.gameObject.SetActive(true);
			RightNPC.gameObject.SetActive(false);
			if (data.isTextTop)
			{
				LeftTopLabel.text = data.text;
				LeftTopTextBox.SetActive(true);
				LeftBottomTextBox.SetActive(false);
				TouchArrowAnim.transform.localPosition = new Vector3 (235f, 90f, 0f);
			}
			else
			{
				LeftBottomLabel.text = data.text;
				LeftBottomTextBox.SetActive(true);
				LeftTopTextBox.SetActive(false);
				TouchArrowAnim.transform.localPosition = new Vector3 (235f, -425f, 0f);
            }
		}
		else
		{
			LeftNPC.gameObject.SetActive(false);
			RightNPC.gameObject.SetActive(true);
			if(data.isTextTop)
			{
				RightTopLabel.text = data.text;
				RightTopTextBox.SetActive(true);
				RightBottomTextBox.SetActive(false);
				TouchArrowAnim.transform.localPosition = new Vector3 (40f, 83f, 0f);
			}
			else
			{
				RightBottomLabel.text = data.text;
				RightBottomTextBox.SetActive(true);
				RightTopTextBox.SetActive(false);
				TouchArrowAnim.transform.localPosition = new Vector3 (70f, -430f, 0f);
			}
		}

		if (data.type == TutorialType.ClickScreen)
		{
			TouchToScreen.SetActive(true);
			ArrowObj.gameObject.SetActive(false);
			TouchArrowAnim.gameObject.SetActive(true);
			TouchArrowAnim.Play("Tutorial_touchArrow");
		}
		else if (data.type == TutorialType.ClickBtn)
		{
			TouchArrowAnim.gameObject.SetActive(false);
			data.Object.SetActive(false);
			Obj = Object.Instantiate(data.Object) as GameObject;
			Obj.transform.parent = UIObj.transform;
			Obj.layer = LayerMask.NameToLayer("UI_Tutorial");
			UpdateBtn();
			Obj.SetActive(true);
			SkillBtnUI skillBtnUI = Obj.GetComponent<SkillBtnUI>();
			if (skillBtnUI != null)
			{
				skillBtnUI.SetNum(1);
				UIButtonMessage tempBtn = skillBtnUI.ActiveSprite.GetComponent<UIButtonMessage>();
				if (tempBtn != null)
				{
					tempBtn.target = gameObject;
					tempBtn.functionName = "OnClickedBtn";
				}
			}
			// A UIButton on the clone or a child gets the step callback in place of its old
			// handlers, followed by OnClickedBtn. Without one, a UIButtonMessage is redirected to
			// OnClickedBtn, and a skill button's active sprite is redirected the same way.
			UIButton btn = Obj.GetComponent<UIButton>();
			if (btn == null)
			{
				btn = Obj.GetComponentInChildren<UIButton>();
				if (btn != null)
				{
					if (data.callback != null)
					{
						btn.onClick.Clear();
						EventDelegate.Add(btn.onClick, data.callback);
					}
					EventDelegate.Add(btn.onClick, OnClickedBtn);
				}
				else
				{
					UIButtonMessage tBtn = Obj.GetComponent<UIButtonMessage>();
					if (tBtn == null)
					{
						tBtn = Obj.GetComponentInChildren<UIButtonMessage>();
						if (tBtn != null)
						{
							tBtn.target = gameObject;
							tBtn.functionName = "OnClickedBtn";
						}
					}
					else
					{
						tBtn.target = gameObject;
						tBtn.functionName = "OnClickedBtn";
					}
				}
			}
			else
			{
				if (data.callback != null)
				{
					btn.onClick.Clear ();
					EventDelegate.Add (btn.onClick, data.callback);
				}
				EventDelegate.Add (btn.onClick, OnClickedBtn);
			}
			UIDragScrollView scrView = Obj.GetComponent<UIDragScrollView>();
			if (scrView != null)
				scrView.enabled = false;
			
			TouchToScreen.SetActive(false);
			// A zero arrowPosition means no arrow. Otherwise the arrow starts at the original
			// object's world position, is offset locally, and is flipped vertically when arrowUp
			// is set.
			if (data.arrowPosition != Vector3.zero)
			{
                ArrowObj.transform.position = data.Object.transform.position;
                ArrowObj.transform.localPosition += data.arrowPosition;
                if (data.arrowUp)
				{
					ArrowObj.transform.localScale = new Vector3(1f, -1f, 1f);
				}
				else
				{
					ArrowObj.transform.localScale = Vector3.one;
				}
				ArrowObj.gameObject.SetActive(true);
			}
			else
			{
				ArrowObj.gameObject.SetActive(false);
			}
		}
		else if (data.type == TutorialType.DoAction)
		{
			TouchArrowAnim.gameObject.SetActive(false);
			ArrowObj.gameObject.SetActive(false);
		}
		else if (data.type == TutorialType.Popup)
		{
			// The popup object stays in place but is moved onto the CommonUI layer for the step.
			// Its earlier layer is kept for Next.
			TouchArrowAnim.gameObject.SetActive(false);
			TouchToScreen.SetActive(false);
			layerMask = data.Object.layer;
			data.Object.layer = LayerMask.NameToLayer("CommonUI");
			if (data.arrowPosition != Vector3.zero)
			{
				ArrowObj.transform.localPosition = data.arrowPosition;
				ArrowObj.gameObject.SetActive(true);
			}
			else
			{
				ArrowObj.gameObject.SetActive(false);
			}
		}
		// Null entries are skipped. Each clone is placed over its source and recorded in items so
		// that Next can destroy it.
		if (data.items != null)
		{
			foreach (GameObject go in data.items)
			{
				if (go == null)
					continue;

				GameObject obj = Object.Instantiate(go) as GameObject;
				obj.transform.parent = UIObj.transform;
				obj.layer = LayerMask.NameToLayer("UI_Tutorial");
				Vector3 parentScale = go.transform.lossyScale;
				Vector3 objScale = obj.transform.lossyScale;
				Vector3 orginal = obj.transform.localScale;
				// The local scale is corrected so the clone's world scale matches the source. For
				// example, source world scale 2, clone world scale 0.5 and local scale 1 give
				// 1*2/0.5 = 4.
				Vector3 calculScale = new Vector3(orginal.x * parentScale.x / objScale.x, orginal.y * parentScale.y / objScale.y, orginal.z * parentScale.z / objScale.z);
                obj.transform.localScale = calculScale;
                obj.transform.position = go.transform.position;
                items.Add(obj);
            }
		}
	}

	/// <summary>
	/// F2 ends every tutorial at once: the step is reset to -1, the queue is cleared, the overlay
	/// is hidden and UI input is restored.
	/// </summary>
	void Update () {    
        if (Input.GetKeyDown(KeyCode.F2))
        {
            TutorialStep = -1;
            tutoList.Clear();
            Background.SetActive(true);
            UIObj.SetActive(false);
            GlobalVariables.Instance.SetUIEventReceiver(true);
			GlobalVariables.Instance.SetUI2EventReceiver (true);
        }
	}

	/// <summary>
	/// Uses the same world-scale correction as the extra items, with the head step's object as the
	/// source, then moves the clone onto that object's position.
	/// </summary>
	private void UpdateBtn()
    {
        Vector3 dataobj = tutoList[0].Object.transform.lossyScale;
        Vector3 skillobj = Obj.transform.lossyScale;
        Vector3 localscale = Obj.transform.localScale;
        Vector3 calculScale = new Vector3(localscale.x * dataobj.x / skillobj.x, localscale.y * dataobj.y / skillobj.y, localscale.z * dataobj.z / skillobj.z);
        Obj.transform.localScale = calculScale;
        Obj.transform.position = tutoList[0].Object.transform.position;
	}

	/// <summary>
	/// The head step's clone and item clones are destroyed, and a popup step's original layer and
	/// the object's active state are restored, before the head is removed. The next step is shown
	/// or, when none is left, the overlay closes and UI input returns.
	/// </summary>
	private void Next()
    {
        if (Obj != null)
        {
            Destroy(Obj);
            Obj = null;
        }

        if (items.Count > 0)
        {
            foreach (GameObject go in items)
            {
                Destroy(go);
            }
        }
        if (tutoList.Count > 0)
        {
            if (tutoList[0].type == TutorialType.Popup)
            {
                tutoList[0].Object.layer = layerMask;
            }
            if (tutoList[0].Object != null)
                tutoList[0].Object.SetActive(true);
        }
        tutoList.RemoveAt(0);

        if (tutoList.Count > 0)
        {
            ShowTutorial(tutoList[0]);
        }
        else
        {
            Background.SetActive(true);
            UIObj.SetActive(false);
        
			GlobalVariables.Instance.SetUIEventReceiver(true);
			GlobalVariables.Instance.SetUI2EventReceiver (true);
		}
	}

	/// <summary>
	/// Acts only when the head step is a button step, so stray calls during other step types are
	/// ignored.
	/// </summary>
	public void OnClickedBtn()
    {
        if (tutoList[0].type == TutorialType.ClickBtn)
        {
            UIButton button = Obj.GetComponentInChildren<UIButton>();
            // When the clone has a UIButton, the callback was already wired into its onClick, so
            // it is called here only when there is no such button, which avoids calling it twice.
            if (button == null && tutoList[0].callback != null)
            {
                tutoList[0].callback();
            }
            Next();
        }
	}

	/// <summary>
	/// Advances only a screen-tap step, running its callback first.
	/// </summary>
	public void OnClickedScreen()
    {
        if (tutoList[0].type == TutorialType.ClickScreen)
        {
            if (tutoList[0].callback != null)
            {
                tutoList[0].callback();
            }
            Next();
        }
	}

	/// <summary>
	/// Checks that CommonUI still holds a tutorial before reading its queue. Returns false when
	/// there is none.
	/// </summary>
	public static bool TutorialNow()
	{
		if (CommonUI.Instance.ExistTutorial()) 
		{
		    return CommonUI.Instance.TutorialUI.TutorialExist();
		}

		return false;
	}

	public bool TutorialExist()
	{
		return tutoList.Count > 0;
	}

	/// <summary>
	/// Called by gameplay code to finish an action step. Other step types are left untouched.
	/// </summary>
	public void Action()
	{
		if (tutoList[0].type == TutorialType.DoAction)
		{
			if (tutoList[0].callback != null)
			{
				tutoList[0].callback();
			}
			Next();
		}
	}

	public void	AddEventDelegate(List<EventDelegate> list, EventDelegate.Callback callback)
	{
		EventDelegate.Add (list, callback);
	}

	/// <summary>
	/// Advances whatever step is at the head, regardless of its type, and does nothing when the
	/// queue is empty.
	/// </summary>
	public void OnClick()
	{

		if (tutoList.Count <= 0)
			return;


		if (tutoList [0].callback != null) 
		{
			tutoList [0].callback ();
		}

		Next ();


	}

	/// <summary>
	/// The finger hint is independent of the queue and stays until HideFinger is called.
	/// </summary>
	public void ShowFinger(Vector3 position, string animName)
	{
		FingerAnim.gameObject.SetActive (true);
		FingerAnim.transform.localPosition = position;
		FingerAnim.Play (animName);
	}

	public void HideFinger()
	{
		FingerAnim.gameObject.SetActive (false);
	}
}

public class TutorialData
{
	public TutorialType type;
	public bool isNPCLeft;
	public bool isTextTop;
	public string text;
	public GameObject Object;
	public List<GameObject> items;
	public Vector3 arrowPosition;
	public EventDelegate.Callback callback;
    public bool arrowUp;

	/// <summary>
	/// Button and popup steps dereference Object, so they need it set. The defaults give no object,
	/// no arrow, no callback and no extra items.
	/// </summary>
	public TutorialData(TutorialType type, bool isNPCLeft, bool isTextTop, string text,
		GameObject Object = null, Vector3 arrowPosition = default(Vector3), EventDelegate.Callback callback = null, List<GameObject> items = null, bool arrowUp = false)
	{
		this.type = type;
		this.isTextTop = isTextTop;
		this.isNPCLeft = isNPCLeft;
		this.text = text;
		this.Object = Object;
        this.arrowPosition = arrowPosition;
		this.callback = callback;
		this.items = items;
        this.arrowUp = arrowUp;
	}
}
