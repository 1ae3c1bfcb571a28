/*
 * Offers to send a friend request to the helper stored in GlobalVariables.FriendHelper. ShowPanel
 * shows that helper in a friend row and disables the tab buttons. HidePanel re-enables them and
 * clears FriendHelper, so the request must be sent while the panel is up. Cancel and a successful
 * request both go to the last mission entry panel.
 */
using UnityEngine;

public class HelperFriendReqPanel : BasePanel
{
    public UILabel TitleLabel;
    public UILabel DescLabel;
    public UILabel ReqBtnLabel;
    public UILabel CancelBtnLabel;

    public FriendListItem friendItem;

    protected override void Start()
    {
        TitleLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Title_Label);
        DescLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Desc_Label);
        ReqBtnLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Req_Btn);
        CancelBtnLabel.text = LanguageData.UIString(LanguageKey.HelperFriendReq_Cancel_Btn);
    }

    public override void ShowPanel()
    {
        friendItem.Init(GlobalVariables.Instance.FriendHelper);
        friendItem.SetBtn();
        base.ShowPanel();
        MainMenuPanelManager.Instance.EnableTabBtns(false);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.EnableTabBtns(true);
        GlobalVariables.Instance.FriendHelper = null;
    }

    public void OnClickedReqBtn()
    {
        // With friends already at FriendMax, only a popup is shown and no request is sent.
        if (UserData.Instance.Friends.Count >= UserData.Instance.FriendMax)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Title), LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Desc));
            return;
        }

        LoadingSpinner.Instance.Show();

        // The spinner is hidden on any reply. A null or failed reply leaves the panel open; only a
        // success moves on.
        NetworkManager.BuddyReqAdd(GlobalVariables.Instance.FriendHelper.idx, GlobalVariables.Instance.FriendHelper.id, (p) =>
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_Buddy_ReqAdd reqAdd = p as MSGSM_Buddy_ReqAdd;

                if (reqAdd == null || !reqAdd.MSGHeader.bResult)
                {
                    // 에러
                }
                else
                {
                    // 튜토리얼때문에 만들었음
                    MainMenuPanelManager.Instance.ChangePanelToLastMissionEnter();
                }
            });
    }

    public void OnClickedCancelBtn()
    {
        // 튜토리얼때문에 만들었음
        MainMenuPanelManager.Instance.ChangePanelToLastMissionEnter();
    }
}
