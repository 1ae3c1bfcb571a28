/*
 * Builds the list of helpers a player can pick before a mission and starts the game with the
 * choice. ShowPanel fills two parallel lists, one of FriendData and one of helper types, with a
 * cash helper, a ghem helper, up to five recommended players and then the friend list. It hands
 * both lists to the draggable panel, whose item callback reads them by the same index.
 * SelectFriend or OnClickedNotFriend write the choice into GlobalVariables and call StartGame. The
 * StartedIngame flag, cleared in ShowPanelPostProcess, keeps a pick from starting the game twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FriendsWingmanPanel : BasePanel
{
	public CustomDraggablePanel draggablePanel;

	/// <summary>
	/// Row last chosen by SelectFriend; OnClickedNotFriend resets it to null.
	/// </summary>
	private FriendListItem selectedFriend;

    /// <summary>
    /// 튜토리얼때문에 만든 변수
    /// </summary>
    private FriendListItem firstItem;

    public UILabel NoHelperBtnLabel;

    /// <summary>
    /// Card shown for the cash helper, with -1 meaning none chosen yet. It is kept between
    /// ShowPanel calls so it can be reused; star4CardIdx does the same for the ghem helper.
    /// </summary>
    private int star5CardIdx = -1;
    private int star4CardIdx = -1;

    public override void ShowPanel()
    {
        base.ShowPanel ();

        NoHelperBtnLabel.text = LanguageData.UIString(LanguageKey.Wingman_NoHelper);

        MainMenuPanelManager.Instance.CommonTitle.SetTitle (LanguageData.UIString (LanguageKey.Wingman_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show (true);

		List<FriendData> friends = new List<FriendData> ();
		List<FriendHelperType> types = new List<FriendHelperType> ();

		//캐시 헬퍼
		string cashName = LanguageData.UIString (LanguageKey.FriendHelper_CashHelper_Label);
        List<int> star5Cards = GameData.playingCards.GetCardIdxzFromStarNormalCard(5);
        // A new card is rolled when none is stored or the current panel isn't the card info panel.
        // Otherwise the stored card is kept, so the helper shows the same card after a visit to
        // card info.
        if ((star5CardIdx == -1) || (MainMenuPanelManager.Instance.CurrentPanel != PanelNames.PANEL_CARD_INFO))
        {
            star5CardIdx = star5Cards[UnityEngine.Random.Range(0, star5Cards.Count)];

            // Rerolls until the pick can sally in the current stage, but only while at least one
            // card in the list can. If none can, the loop never runs and the first random pick
            // stands.
            while (star5Cards.Any(idx => InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, idx)) &&
                   !InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, star5CardIdx))
            {
                star5CardIdx = star5Cards[UnityEngine.Random.Range(0, star5Cards.Count)];
            }
        }
		// Both built-in helpers use -1 as their first argument and the current time shifted by the
		// server time offset.
		friends.Add(new FriendData (-1, cashName, 45, string.Empty, LAUtils.Epoch1000FromDateTime(DateTime.Now + NetworkManager.ServerTimeOffset), star5CardIdx, 150000));
		types.Add (FriendHelperType.CashHelper);

		//가햄 헬퍼
		string ghemName = LanguageData.UIString (LanguageKey.FriendHelper_GhemHelper_Label);
        List<int> star4Cards = GameData.playingCards.GetCardIdxzFromStarNormalCard(4);
        if ((star4CardIdx == -1) || (MainMenuPanelManager.Instance.CurrentPanel != PanelNames.PANEL_CARD_INFO))
        {
            star4CardIdx = star4Cards[UnityEngine.Random.Range(0, star4Cards.Count)];

            while (star4Cards.Any(idx => InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, idx)) &&
                   !InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, star4CardIdx))
            {
                star4CardIdx = star4Cards[UnityEngine.Random.Range(0, star4Cards.Count)];
            }
        }
		friends.Add(new FriendData (-1, ghemName, 35, string.Empty, LAUtils.Epoch1000FromDateTime(DateTime.Now + NetworkManager.ServerTimeOffset), star4CardIdx, 100000));
		types.Add (FriendHelperType.GhemHelper);

		//추천 포메이션
		int recommndSize = UserData.Instance.FriendRecommend.Count;
		// At most five recommended players are drawn: with 3 recommendations friendCount is 3, and
		// with 8 it is 5.
		int friendCount = Mathf.Min (recommndSize, 5);
		// Each returned index is read straight into FriendRecommend. The entry must be non-null
		// and pass CheckCooltime, and in a hard mission only, its leader card must be able to
		// sally.
		List<int> myFriendIdz = LAUtils.RandomCombination(friendCount, recommndSize);
		for (int i = 0; i < myFriendIdz.Count; i++) 
			if (UserData.Instance.FriendRecommend [myFriendIdz [i]] != null)
            {
                if(UserData.Instance.CheckCooltime(UserData.Instance.FriendRecommend[myFriendIdz[i]]))
                {
                    if( (GlobalVariables.Instance.MissionType != MissionType.HardMission) ||
                        (InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, UserData.Instance.FriendRecommend[myFriendIdz[i]].leaderCardIdx)) )
                    {
                        friends.Add(UserData.Instance.FriendRecommend[myFriendIdz[i]]);
                        types.Add (FriendHelperType.Recommend);
                    }
                }
            }

		//친구
		for (int i = 0; i < UserData.Instance.Friends.Count; i++)
			if (UserData.Instance.Friends [i] != null) 
            {
                // Friends face the same cooltime and hard-mission leader checks as
                // recommendations, but every friend is considered, not a random subset.
                if(UserData.Instance.CheckCooltime(UserData.Instance.Friends[i]))
                {
                    if( (GlobalVariables.Instance.MissionType != MissionType.HardMission) ||
                        (InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, UserData.Instance.Friends[i].leaderCardIdx)) )
                    {
                        friends.Add(UserData.Instance.Friends[i]);
                        types.Add (FriendHelperType.Friend);
                    }
                }
            }

		// Each Add to friends is paired with an Add to types, so index picks matching entries in
		// both lists; the item count is friends.Count.
		draggablePanel.Init (friends.Count, delegate(UIListItem item, int index) {
			FriendListItem friendListItem = item.Target.GetComponent<FriendListItem>();

            //튜토리얼때문에 만듬
            if(firstItem == null)
            {
                // firstItem is set by the first row the callback initializes and is not reset
                // here, so it stays the row from the first build.
                firstItem = friendListItem;
            }

			friendListItem.Init(friends[index]);
			friendListItem.SetBtn(LanguageData.UIString(LanguageKey.Wingman_Select_Btn), SelectFriend);
			friendListItem.SetType(types[index]); //! 캐시헬퍼 말고도 타입을 판별해야하니까
		});

		draggablePanel.ResetPosition ();
	}

    public override IEnumerator ShowPanelPostProcess()
    {
        // The tutorial is queued before the one-frame wait, and StartedIngame is reset afterwards
        // so SelectFriend accepts a pick again.
        CheckTutorial();
        yield return null;
        GlobalVariables.Instance.StartedIngame = false;
    }

    public override void HidePanel()
	{
		base.HidePanel ();

		MainMenuPanelManager.Instance.CommonTitle.Show (false);
	}

	public void SelectFriend(FriendListItem item)
	{
        // Once a pick has started the game, further clicks return here until ShowPanelPostProcess
        // clears the flag.
        if (GlobalVariables.Instance.StartedIngame)
            return;

        GlobalVariables.Instance.StartedIngame = true;

        FormationSelectPanel.hasFriend = true;

		selectedFriend = item;
		// The helper data and its type go into GlobalVariables, where StartGame and later panels
		// such as the friend request panel read them.
		GlobalVariables.Instance.FriendHelper = selectedFriend.FriendData;
		GlobalVariables.Instance.FriendHelperType = selectedFriend.HelperType;
		DebugEx.Log ("<color=#ffff00>Helper = " + GlobalVariables.Instance.FriendHelper.id + "</color>");

		GlobalVariables.Instance.StartGame ();
	}

	public void GameStart()
	{

	}

    /// <summary>
    /// 튜토리얼 관련 코드들
    /// </summary>
    private void CheckTutorial()
    {
        // Only at tutorial step 6 in mission 4 or 5 is a click prompt added on the first row's
        // middle button, and completing it selects that row. This relies on firstItem having been
        // set by the list callback.
        if (TutorialUI.TutorialStep == 6)
        {
            if (GlobalVariables.Instance.MissionId == 4 ||
                GlobalVariables.Instance.MissionId == 5)
            {
                TutorialUI.Instance.AddTutorial(
                    new TutorialData(
                        TutorialType.ClickBtn
                        , true
                        , false
                        , LanguageData.TutorialString(LanguageKey.Tutor_22_1)
                        , firstItem.MidBtnObj
                        , new Vector3(0, 100, 0)
                        , () => { SelectFriend(firstItem); }, null, false
                        ));
            }
        }
    }

    public void OnClickedNotFriend()
    {
        // Clearing the helper and setting its type to None lets StartGame run without a helper.
        FormationSelectPanel.hasFriend = false;
        selectedFriend = null;
        GlobalVariables.Instance.FriendHelper = null;
        GlobalVariables.Instance.FriendHelperType = FriendHelperType.None;
        GlobalVariables.Instance.StartGame();
    }
}
