/*
 * Runs the login-event popup. UpdateInfo fills ten calendar slots, covering the current five-day
 * block and the next one, plus the today and tomorrow items from a listMax-long list that wraps to
 * its start. Show and hide play animations and track IsShow. IsShow turns false only after the
 * hide animation ends, and ShowPopupAndStamp stamps today's item once the show animation finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginEventPopup : MonoBehaviour
{
    public UILabel lbl_Title;
    public UILabel lbl_Desc;
    public UILabel lbl_Today;
    public UILabel lbl_Tomorrow;
    public UILabel lbl_CloseBtn;

    public LoginEventDayItem[] days;
    public LoginEventDayItem todayItem;
    public LoginEventDayItem tomorrowItem;

    /// <summary>
    /// Length of the event cycle. Indexes wrap to 0 when they reach it, so infoList must hold at
    /// least this many entries.
    /// </summary>
    readonly int listMax = 90;

    readonly string ShowAnimName = "LoginEventPopup_Show";
    readonly string HideAnimName = "LoginEventPopup_Hide";

	// Use this for initialization
	void Start ()
    {
        lbl_Title.text = LanguageData.UIString(LanguageKey.LoginEvent_Title_Label);
        lbl_Desc.text = LanguageData.UIString(LanguageKey.LoginEvent_Desc_Label);
        lbl_Today.text = LanguageData.UIString(LanguageKey.LoginEvent_Today);
        lbl_Tomorrow.text = LanguageData.UIString(LanguageKey.LoginEvent_Tomorrow);
        lbl_CloseBtn.text = LanguageData.UIString(LanguageKey.LoginEvent_Close_Btn);

        // Clears every slot to an empty, unstamped day until UpdateInfo runs.
        for (int i = 0; i < days.Length; i++)
        {
            days[i].Init(null, false);
        }

        IsShow = false;
	}

    public bool IsShow
    {
        get;
        private set;
    }

    public void ShowPopup()
    {
        IsShow = true;
        animation.Play(ShowAnimName);
    }

    /// <summary>
    /// Waits for the show animation, then the stamp animation, then starts the stamp tween.
    /// </summary>
    public IEnumerator ShowPopupAndStamp()
    {
        IsShow = true;
        animation.Play(ShowAnimName);
        while (animation.isPlaying)
        {
            yield return null;
        }

        yield return StartCoroutine(todayItem.PlayStampAnim());
        todayItem.PlayStampTweenAnim();
    }

    public void HidePopup()
    {
        StartCoroutine(HidePopupEnumerator());
    }

    IEnumerator HidePopupEnumerator()
    {
        animation.Play(HideAnimName);
        while (animation.isPlaying)
        {
            yield return null;
        }

        IsShow = false;
    }

    /// <summary>
    /// Finds the start of the five-day block containing the current index. For example, index 12
    /// gives startIdx 10: slots 0–2 (days 10–12) are stamped because i ≤ 12 % 5, and slots 3–4 are
    /// not. Slots 5–9 show days 15–19. Index 87 gives startIdx 85 and a next block of 90, which
    /// wraps to 0. The days array needs at least ten slots.
    /// </summary>
    public void UpdateInfo(List<_LoginEventInfo> infoList)
    {
        int startIdx = UserData.Instance.LoginEventInfoIdx - UserData.Instance.LoginEventInfoIdx % 5;
        int nextDayIdx = startIdx + 5;
        if (nextDayIdx == listMax)
        {
            nextDayIdx = 0;
        }

        // 이전날
        for (int i = 0; i < 5; i++)
        {
            _LoginEventInfo info = infoList[startIdx + i];

            if (i <= UserData.Instance.LoginEventInfoIdx % 5)
            {
                days[i].Init(info, true);
            }
            else
            {
                days[i].Init(info, false);
            }
        }

        // 다음날
        for (int i = 0; i < 5; i++)
        {
            _LoginEventInfo info = infoList[nextDayIdx + i];
            days[i + 5].Init(info, false);
        }

        // 오늘
        todayItem.Init(infoList[UserData.Instance.LoginEventInfoIdx], true);

        // 내일
        if (UserData.Instance.LoginEventInfoIdx + 1 == listMax)
        {
            tomorrowItem.Init(infoList[0], false);
        }
        else
        {
            tomorrowItem.Init(infoList[UserData.Instance.LoginEventInfoIdx + 1], false);
        }
    }
}
