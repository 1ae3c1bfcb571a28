/*
 * Shows one day slot of the login-event calendar. It displays the reward for that day or hides it,
 * marks received days with a stamp and a blind, and adds an optional effect. It also plays the
 * stamp animations the popup uses for today's item.
 */
using UnityEngine;
using System.Collections;

public class LoginEventDayItem : MonoBehaviour
{
    public GameObject StampObj;
	public GameObject ReceivedBlind;
    public Reward reward;

    public GameObject EffPrefab;

    readonly string StampAnimName = "LoginEventDayItem_Stamp";
    readonly string StampTweenAnimName = "LoginEventDayItem_StampTween";

    /// <summary>
    /// No info, or reward type 99, leaves the reward hidden. Either way, the stamp and blind follow
    /// isReceived.
    /// </summary>
    public void Init(_LoginEventInfo info, bool isReceived)
    {
        if (info == null)
        {
            reward.gameObject.SetActive(false);
        }
        else if (info.nRewardType == 99)
        {
            reward.gameObject.SetActive(false);
        }
        else
        {
            reward.SetReward(new RewardData(info.nRewardType, info.nRewardItemInfoIdx, info.nEventValue, info.nRewardItemInfoIdx));
            reward.SetEnable(true);
            reward.gameObject.SetActive(true);
        }

        StampObj.SetActive(isReceived);
		ReceivedBlind.SetActive(isReceived);
    
        // Adds one new effect instance as a child centred on the slot each time this runs with
        // nEff above zero and a prefab assigned.
        if (info != null && info.nEff > 0 && EffPrefab != null)
        {
            GameObject effect = Instantiate(EffPrefab) as GameObject;
            effect.transform.parent = transform;
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// Changes only the received marks and leaves the reward display as it was.
    /// </summary>
    public void Init(bool isReceived)
    {
        StampObj.SetActive(isReceived);
        ReceivedBlind.SetActive(isReceived);
      
    }

    public void PlayStampTweenAnim()
    {
        animation.Play(StampTweenAnimName);
    }

    /// <summary>
    /// Yields each frame until the clip stops, so a caller can yield on it to wait for the stamp to
    /// finish.
    /// </summary>
    public IEnumerator PlayStampAnim()
    {
        animation.Play(StampAnimName);
        while (animation.isPlaying)
        {
            yield return null;
        }
    }
}
