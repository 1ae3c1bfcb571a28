/*
 * Title bar that sets its label and back button, shows or hides its root object, and plays the
 * "CommonTitle_Show" clip forward to open and in reverse to close. AnimPlay is a coroutine callers
 * can yield on until the clip finishes, and isPlayAnim polls the same ActiveAnimation state.
 */
using UnityEngine;
using System.Collections;

public class CommonTitleUI : MonoBehaviour
{
    public UILabel TitleLabel;

    public GameObject UIObj;

    public GameObject BackBtn;
    public UISprite TitleSprite;

    private static readonly string showClipName = "CommonTitle_Show";

    private ActiveAnimation activeAnim = null;

    /// <summary>
    /// Without a back button, the title sprite's left anchor moves 70 units left into the freed
    /// space; only the title and the flag are applied.
    /// </summary>
    public void SetTitle(string title, string desc, bool existBackBtn = true)
    {
        this.TitleLabel.text = title;
        this.BackBtn.SetActive(existBackBtn);
        if (existBackBtn)
        {
            TitleSprite.leftAnchor.absolute = 0;
        }
        else
        {
            TitleSprite.leftAnchor.absolute = -70;
        }
    }

    public void Show(bool enable)
    {
        UIObj.SetActive(enable);
    }

    /// <summary>
    /// Yields once and ends if the object has no Animation or lacks the clip; otherwise it waits
    /// frame by frame while the ActiveAnimation plays.
    /// </summary>
    public IEnumerator AnimPlay(bool forward)
    {
        if (this.animation != null)
        {
            if (forward)
            {
                if (this.animation.GetClip(showClipName) != null)
                {
                    activeAnim = ActiveAnimation.Play(this.animation, showClipName, AnimationOrTween.Direction.Forward);
                }
            }
            else
            {
                if (this.animation.GetClip(showClipName) != null)
                {
                    activeAnim = ActiveAnimation.Play(this.animation, showClipName, AnimationOrTween.Direction.Reverse);
                }
            }
            if (activeAnim != null)
            {
                while (activeAnim.isPlaying)
                {
                    yield return null;
                }
            }
        }
        yield return null;
    }

    public bool isPlayAnim()
    {
        if (activeAnim != null && activeAnim.isPlaying)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
