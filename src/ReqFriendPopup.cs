/*
 * Drives a friend-request popup for one player. ShowPopup fills the leader card, nickname, rank
 * and elapsed time since last login from a FriendData, then plays the open animation. The request
 * button checks two local conditions and then sends the request to the server. The card button
 * swaps to the card info panel. Every close path goes through the HidePopup coroutine, which plays
 * the animation in reverse before deactivating the popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class ReqFriendPopup : MonoBehaviour
{
    public GameObject popupObj;
    public Animation popupAnim;

    public UILabel titleLabel;

    public UILabel descLabel;

    public UILabel reqBtnLabel;

    public UILabel cancelBtnLabel;

    public UILabel nickNameLabel;

    public UILabel rankLabel;

    public UILabel lastLoginLabel;

    public UILabel lastLoginValueLabel;

    public PlayingCardItem cardItem;

    /// <summary>
    /// Set by ShowPopup and read by OnClickReqBtn. ShowAgain reopens the popup on whatever friend
    /// was loaded last, without reloading it.
    /// </summary>
    FriendData friendData;

    bool __isShow;
    /// <summary>
    /// Turns true as soon as a show call starts and false as soon as HidePopup starts, so it reads
    /// false while the closing animation is still playing.
    /// </summary>
    public bool isShow { get { return __isShow; } }
    
    /// <summary>
    /// Only the fixed localized captions are set here. The per-friend labels are refilled on every
    /// ShowPopup.
    /// </summary>
    void Start()
    {
        titleLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Title_Label);
        descLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Desc_Label);
        reqBtnLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Req_Btn);
        cancelBtnLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Cancel_Btn);
        
        lastLoginLabel.text = LanguageData.UIString(LanguageKey.Friend_LastLogin_Label);
    }

    public void ShowPopup(FriendData friend)
    {
        __isShow = true;
        friendData = friend;
        
        // The leader card is looked up by index and drawn with the friend's card experience. Its
        // click delegate is pointed back at this popup.
        var cardData = GameData.playingCards.GetPlayingCard(friend.leaderCardIdx);
        cardItem.Init(-1, cardData, friend.leaderCardExp, false);
        cardItem.onClickDel = OnClickedCard;
        
        nickNameLabel.text = friend.nickName;
        rankLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_Rank_Format), friend.rank);
        // The converted login time is shifted by the server time offset so that it can be compared
        // with the local clock.
        var lastLogin = LAUtils.LocalTimeFromEpoch1000(friend.lastLogin) - NetworkManager.ServerTimeOffset;
        var timeSpan = DateTime.Now - lastLogin;
        // The unit is chosen by elapsed time and truncated to a whole number. For example, 45
        // minutes shows 45 with the minute format, 5 hours 40 minutes shows 5 with the hour
        // format, and 3 days 20 hours shows 3 with the day format.
        if (timeSpan < TimeSpan.FromHours(1))
            lastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginMinute_Format), (int)timeSpan.TotalMinutes);
        else if (timeSpan < TimeSpan.FromDays(1))
            lastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginHour_Format), (int)timeSpan.TotalHours);
        else
            lastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginDay_Format), (int)timeSpan.TotalDays);
        
        popupObj.SetActive(true);
        ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Forward);
    }

    public void ShowAgain()
    {
        __isShow = true;
        popupObj.SetActive(true);
        ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Forward);
    }
    
    /// <summary>
    /// Must be started with StartCoroutine. It polls the reverse animation every frame and
    /// deactivates popupObj only once the animation stops playing.
    /// </summary>
    public IEnumerator HidePopup()
    {
        __isShow = false;
        ActiveAnimation a = ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Reverse);
        while (a.isPlaying) yield return null;

        popupObj.SetActive(false);
    }

    /// <summary>
    /// Only the clicked item's CardData is checked. The card info panel is then filled from this
    /// popup's own cardItem.
    /// </summary>
    public void OnClickedCard(PlayingCardItem item)
    {
        if (item.CardData == null)
            return;
        
        CardInfoPanel.UpdateInfo(-1, cardItem.CardData, cardItem.Exp, false);
        StartCoroutine(HidePopup());
        MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
        // The flag is set after the panel change, so the card info panel can tell it was opened
        // from this popup.
        MainMenuPanelManager.Instance.FromReqFriend = true;
    }

    public void OnClickCancelBtn()
    {
        StartCoroutine(HidePopup());
    }

    /// <summary>
    /// The popup closes first, whatever the outcome. A request already in the sent list, or a
    /// friend list at its cap, only shows a notice, and no request is made.
    /// </summary>
    public void OnClickReqBtn()
    {
        StartCoroutine(HidePopup());
        if (UserData.Instance.FriendRequestSend.Contains(friendData))
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle), LanguageData.UIString(LanguageKey.Friend_RequestError_AlreadRequest)
                                          , null, null, false);
            return;
        }
        
        if (UserData.Instance.Friends.Count >= UserData.Instance.FriendMax)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Title), LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Desc)
                                          , null, null, false);
            return;
        }
        
        LoadingSpinner.Instance.Show();
        // The spinner shown before the request is hidden in the callback. A success popup appears
        // only when the response has the expected type and a true result flag; any other response
        // ends silently.
        NetworkManager.BuddyReqAdd(friendData.idx, friendData.id, p =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Buddy_ReqAdd resp = p as MSGSM_Buddy_ReqAdd;
            if (resp != null && resp.MSGHeader.bResult)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle), LanguageData.UIString(LanguageKey.Friend_Request_ResultDesc)
                                              , null, null, false);
            }
        });
    }
}
