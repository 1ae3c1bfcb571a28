/*
 * One pickable box in the reward box UI: it holds a Reward view, plays its open and choose
 * animations and reports clicks with its slot index to the owner's delegate.
 */
using UnityEngine;
using System.Collections;

public class RewardBox : MonoBehaviour {
    public Reward rewardObj;
    [HideInInspector]
    public int index = 0;

    static readonly string OpenAnimName = "RewardBox_Open";
    static readonly string ChooseAnimName = "RewardBox_Choose";

    public delegate void onClickDelegate(int i);
    public onClickDelegate onClickDel;
    
    public UISprite CloseSprite;
    public UISprite OpenSprite;
    


    public void SetReward(RewardData reward)
    {
        rewardObj.SetReward(reward);
    }

    /// <summary>
    /// Returns the box to closed and enabled, and removes the card click handler until the owner
    /// sets one after opening.
    /// </summary>
    public void Reset()
    {
        CloseSprite.gameObject.SetActive(true);
        OpenSprite.gameObject.SetActive(false);
        rewardObj.SetEnable(true);
        rewardObj.card.onClickDel = null;
    }

    /// <summary>
    /// Finishes only once the open clip stops, so callers can yield on it to sequence their steps.
    /// </summary>
    public IEnumerator OpenAnim()
    {
        animation.Play(OpenAnimName);
        while (animation.IsPlaying(OpenAnimName))
        {
            yield return null;
        }
    }

    /// <summary>
    /// Starts the clip and returns after one frame without waiting for it to finish.
    /// </summary>
    public IEnumerator ChooseAnim()
    {      
        animation.Play(ChooseAnimName);
        yield return null;
    }

    public void OnClick()
    {
        if (onClickDel != null)
        {
            onClickDel(index);
        }
    }


}
