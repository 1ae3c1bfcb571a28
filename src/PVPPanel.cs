/*
 * Runs the PVP panel with two tabs: MODE lists friends who can be challenged and RESULT lists the
 * player's PVP missions. Each tab switch clears the shared scrolling list, shows the loading
 * spinner and asks the server for data; the reply callback hides the spinner, fills the list and
 * may open a popup flagged by the static recentGame fields. A notice badge counts the accepted and
 * result missions, and ShowPanel opens on RESULT whenever that count is above zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PVPPanel : BasePanel {
    public enum Tab
    {
        MODE,
        RESULT,
    }

    public CustomDraggablePanel dragPanel;

    public UILabel modeTabLabel;     // 대결신청
    public UILabel resultTabLabel;   // 결과

    public UISprite modeTabSprite;
    public UISprite resultTabSprite;

    public UIButton modeTabBtn;
    public UIButton resultTabBtn;

    public NoticeNumUI noticePVP;
    public UILabel notiveLabel;
    public UISprite noticeSprite;

    public PVPResultPopup ResultPopup;
    public PVPResultPopup ResultPopup2;

    /// <summary>
    /// Static, so the chosen tab is readable without a panel reference; SelectTab keeps it in step
    /// with the tab sprites and colours.
    /// </summary>
    public static Tab SelectedTab;

    /// <summary>
    /// When set, the next list refresh shows the request-sent popup (Req) or the result popup for
    /// the last result mission (Acc), and each flag is cleared once its popup is shown.
    /// </summary>
    public static bool recentGame_Req;
    public static bool recentGame_Acc;

    private static PVPPanel instance;
    private List<PVPMissionData> pvpMissionList = new List<PVPMissionData>();

    private static readonly string selectedTabSpriteName = "msshop_bt1";
    private static readonly string defaultTabSpritename = "msshop_bt2";
    


    public static PVPPanel Instance 
    {
        get { return instance; }
    }

    protected override void Start()
    {
        base.Start();

        // Instance is assigned only here, after base.Start, so it reads null until this panel has
        // started.
        instance = GetComponent<PVPPanel>();
        modeTabLabel.text = LanguageData.UIString(LanguageKey.PVP_Mode_Tab);
        resultTabLabel.text = LanguageData.UIString(LanguageKey.PVP_Result_Tab);

        //Tab Sprite 색상 적용
        modeTabSprite.color = GlobalVariables.SelectColor;
        resultTabSprite.color = GlobalVariables.DefaultColor;

        modeTabLabel.color = GlobalVariables.SelectColor;
        resultTabLabel.color = GlobalVariables.DefaultColor;
        
        notiveLabel.color = GlobalVariables.DefaultColor;
        noticeSprite.color = GlobalVariables.DefaultColor;

    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.PVP_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // 알림 빨간탭은 PVP 대결 결과에서 아직 보지 않았을 떈 계속 나와야함.
        // 그래서 Acceptance, Result 모두 있는지 검사함
        int cnt = UserData.Instance.AcceptPVPMissions.Count + UserData.Instance.ResultPVPMissions.Count;
        if (cnt > 0)
        {
            SelectedTab = Tab.RESULT;
            SelectTab(SelectedTab);

            //PVP 대결 결과 공지
            noticePVP.Show(cnt);

        }
        else
        {
            SelectedTab = Tab.MODE;
            SelectTab(SelectedTab);

            //PVP 강제 결과, 수락 목록이 없으면 PVP 대결 결과 공지 Hide
            noticePVP.Hide();
        }
    }

    public void SetPVPRecommend()
    {
		// Clearing first keeps the other tab's rows from staying on screen while the request is
		// pending.
		dragPanel.RemoveAll();

        //추천리스트 요청
        LoadingSpinner.Instance.Show();
        NetworkManager.BuddyRecommend((p) =>
        {
            LoadingSpinner.Instance.Hide();

            MSGSM_Buddyz_Recommend msg = p as MSGSM_Buddyz_Recommend;
            // A null or failed reply leaves the spinner hidden and the list empty.
            if (msg != null && msg.MSGHeader.bResult)
            {
                List<FriendData> friends = new List<FriendData>();
                // 추천에서 대결레벨 아닌 것 제외
                for (int i = 0; i < UserData.Instance.Friends.Count; i++)
                {
                    // Only friends at or above the PvP rank threshold, and for whom
                    // IsFriendRequestingPvP is false, are offered.
                    if (UserData.Instance.Friends[i].rank >= GlobalVariables.RankEnablePvP && !UserData.Instance.IsFriendRequestingPvP(UserData.Instance.Friends[i]))
                        friends.Add(UserData.Instance.Friends[i]);
                }

                // One extra row is reserved at index 0 for a recommended opponent, so friend rows
                // are shifted by one; for example, row 3 shows friends[2].
                dragPanel.Init(friends.Count + 1, (item, index) =>
                    {
                        FriendListItem_PVP pvpItem = item.Target.GetComponent<FriendListItem_PVP>();
                        if (index == 0)
                        {
                            // A random entry from the recommendation list fills row 0; with no
                            // recommendations, the row is set up through the parameterless
                            // InitMode.
                            if (UserData.Instance.FriendRecommend.Count > 0)
                            {
                                FriendData FriendItemData = UserData.Instance.FriendRecommend[Random.Range(0, UserData.Instance.FriendRecommend.Count)];
                                pvpItem.InitMode(FriendItemData, index, true);
                            }
                            else
                            {
                                pvpItem.InitMode();
                            }
                        }
                        else
                        {
                            pvpItem.InitMode(friends[index - 1], index, false);
                        }
                    });

                // PVP 신청 완료팝업
                if (recentGame_Req)
                {
                    ResultPopup2.ShowPopup();
                    recentGame_Req = false;
                }

                // 최근게임 Accept result 표시
                if (recentGame_Acc)
                {
                    // Shows the last entry of ResultPVPMissions.
                    ResultPopup.ShowPopup(UserData.Instance.ResultPVPMissions[UserData.Instance.ResultPVPMissions.Count - 1]);
                    FriendListItem_PVP.checkResult = true;
                    recentGame_Acc = false;
                }

                dragPanel.ResetPosition();
            }
        });
    }

	public void SetPVPResult()
	{
		dragPanel.RemoveAll();

		//보상리스트 요청
		LoadingSpinner.Instance.Show();
        NetworkManager.GetPCInfo((p) =>
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_Get_PCInfo msg = p as MSGSM_Get_PCInfo;
		        if (msg != null && msg.MSGHeader.bResult)
		        {
			        // The list is rebuilt on every reply by concatenating accepted, then result,
			        // then requested missions, and each row index maps straight into it.
			        pvpMissionList.Clear();
			        // 수락 전, 받지 않은 보상, 수락 다한 리스트, 날짜별로 정렬(서버에서 해줌)
			        pvpMissionList.AddRange(UserData.Instance.AcceptPVPMissions);
			        pvpMissionList.AddRange(UserData.Instance.ResultPVPMissions);
			        pvpMissionList.AddRange(UserData.Instance.ReqPVPMissions);			

			        // The sum matches pvpMissionList.Count, because it adds up the same three
			        // lists just appended.
			        int cnt = UserData.Instance.ReqPVPMissions.Count + UserData.Instance.AcceptPVPMissions.Count + UserData.Instance.ResultPVPMissions.Count;
			        dragPanel.Init(cnt, (item, index) =>
				    {
					    FriendListItem_PVP pvpItem = item.Target.GetComponent<FriendListItem_PVP>();
					    pvpItem.InitReward(pvpMissionList[index]);

					    // PVP 신청 완료팝업
					    if (recentGame_Req)
					    {
						    ResultPopup2.ShowPopup();
						    recentGame_Req = false;
					    }

					    // 최근게임 Accept result 표시
					    if (recentGame_Acc)
					    {
						    ResultPopup.ShowPopup(UserData.Instance.ResultPVPMissions[UserData.Instance.ResultPVPMissions.Count - 1]);
						    FriendListItem_PVP.checkResult = true;
						    recentGame_Acc = false;
					    }
				    });

			        dragPanel.ResetPosition();
		        }
            });

        // The badge is refreshed at once from the local mission lists and does not wait for the
        // server reply.
        int cnt2 = UserData.Instance.AcceptPVPMissions.Count + UserData.Instance.ResultPVPMissions.Count;
        if (cnt2 > 0)
        {
            noticePVP.Show(cnt2);
        }
        else
        {
            noticePVP.Hide();
        }
	}

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public override System.Collections.IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    //탭 변경
    private void SelectTab(Tab tab)
    {
        // Every tab-bound widget is recoloured on each switch, and the notice label and sprite
        // take the RESULT colours because the badge belongs to that tab.
        SelectedTab = tab;

        //탭 색상 변경
        modeTabBtn.normalSprite = tab == Tab.MODE ? selectedTabSpriteName : defaultTabSpritename;
        resultTabBtn.normalSprite = tab == Tab.RESULT ? selectedTabSpriteName : defaultTabSpritename;

        modeTabLabel.color = tab == Tab.MODE ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        resultTabLabel.color = tab == Tab.RESULT ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;

        notiveLabel.color = tab == Tab.RESULT ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;

        //대결탭, 결과탭 스프라이트 색상
        modeTabSprite.color = tab == Tab.MODE ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        resultTabSprite.color = tab == Tab.RESULT ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;

        //PVP 대결 결과 공지 스프라이트 색상
        noticeSprite.color = tab == Tab.RESULT ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;

        //탭별 동작
        if (tab == Tab.MODE)
            SetPVPRecommend();
        else
            SetPVPResult();
    }

    public void OnClickedModeTab()
    {
        if (SelectedTab != Tab.MODE)
        {
            SelectTab(Tab.MODE);
        }
    }

    public void OnClickedResultTab()
    {
        if (SelectedTab != Tab.RESULT)
        {
            SelectTab(Tab.RESULT);
        }
    }
}
