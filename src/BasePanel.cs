/*
 * Shows and hides a panel by activating a UI child object, with coroutine sequences that play
 * optional per-panel animation clips alongside a shared title animation. Subclasses override the
 * post-process hooks and AnimPlay. ShowPanelAnim animates and then runs its post-process, while
 * HidePanelWithAnim runs its post-process, animates, and then deactivates the UI.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Base class for any panel that can be toggled.
/// </summary>
public class BasePanel : MonoBehaviour
{
    public AudioClipName BGM = AudioClipName.None;
    public GameObject UIObj = null;

    public bool DoNotInitPanel = false;

	/// <summary>
	/// Clip names come from the GameObject name, so a panel named Shop looks for ShopPanel_Show and
	/// ShopPanel_Hide.
	/// </summary>
	static readonly string showClipNameFormat = "{0}Panel_Show";
	static readonly string hideClipNameFormat = "{0}Panel_Hide";

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {

    }

    public virtual void ShowPanel()
    {
        if(UIObj==null)
        {
            // Falls back to the first child when no UI object is assigned; HidePanel has no such
            // fallback, so UIObj must be set before it is called.
            UIObj = transform.GetChild(0).gameObject;
        }

        UIObj.SetActive(true);
    }

    public virtual void HidePanel()
    {
        UIObj.SetActive(false);
    }

    public virtual IEnumerator HidePanelPostProcess()
    {
        yield return null;
    }

    public virtual IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    public virtual bool TapBackButton()
    {
        return false;
    }

	protected IEnumerator AnimPlayCopy(bool forward)
	{
		string showClipName = string.Format(showClipNameFormat, gameObject.name);
		string hideClipName = string.Format(hideClipNameFormat, gameObject.name);

		StartCoroutine(MainMenuPanelManager.Instance.CommonTitle.AnimPlay(forward));
		if(animation != null)
		{
			ActiveAnimation activeAnim = null;
			if(forward)
			{
				if(animation.GetClip(showClipName) != null)
					activeAnim = ActiveAnimation.Play(animation, showClipName, AnimationOrTween.Direction.Forward);
			}
			else
			{
				// Without a hide clip, the show clip is played in reverse; with neither clip, no
				// panel animation runs.
				if(animation.GetClip(hideClipName) != null)
					activeAnim = ActiveAnimation.Play(animation, hideClipName, AnimationOrTween.Direction.Forward);
				else if(animation.GetClip(showClipName) != null)
					activeAnim = ActiveAnimation.Play(animation, showClipName, AnimationOrTween.Direction.Reverse);
			}
			if(activeAnim != null)
			{
				while(activeAnim.isPlaying)
					yield return null;
			}
		}
	
		// Also waits for the shared title animation, so the coroutine ends only when both
		// animations have finished.
		while(MainMenuPanelManager.Instance.CommonTitle.isPlayAnim())
			yield return null;
	}

	protected virtual IEnumerator AnimPlay(bool forward)
	{
		yield return StartCoroutine(AnimPlayCopy (forward));
	}

	public IEnumerator ShowPanelAnim()
	{
		yield return StartCoroutine(AnimPlay(true));
		yield return StartCoroutine(ShowPanelPostProcess());
	}

	public IEnumerator HidePanelWithAnim()
	{
		yield return StartCoroutine(HidePanelPostProcess());
		yield return StartCoroutine(AnimPlay(false));
		HidePanel();
	}
}
