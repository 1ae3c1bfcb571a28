/*
 * Shows the player's profile popup: nickname, rank, experience, VIP level with a matching animated
 * frame, upgrade and evolution counts, and a scrollable list of timed items that are still
 * running. Awake builds the leader card view under AnimObj once, and Start fills the labels and
 * the list through UpdateInfo. ShowPopup registers the popup as MainMenuPanelManager.myInfoPopup,
 * and HidePopup destroys the registered object shortly after hiding it. Update keeps AnimObj
 * hidden whenever the card info panel is current or about to open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyInfoPopup : MonoBehaviour
{
    public GameObject AnimObj;
    public GameObject infoPopup;
    [HideInInspector]
    public GameObject goLeaderCard;
    public bool IsShow { get; private set; }
    public UILabel labelTitle;
    public UILabel labelNickname;
    public UILabel labelRank;
    public UILabel labelExp;
    public UILabel labelVIPTitle;
    public UILabel labelVIPValue;
    public UISpriteAnimation spriteAniVIPFrame;

    public UILabel labelRanking;
    public UILabel labelTotalTime;

    public UITexture textureGirl;
    public UILabel labelGirlDesc;

    public CustomDraggablePanel dragPanel;

    public UILabel labelCloseBtn;

    /// <summary>
    /// Rebuilt on each UpdateInfo call; the dragPanel row callback reads from it by index.
    /// </summary>
    private List<UseItemData> listUseItemData = new List<UseItemData>();

    private readonly string frameSpriteAnimFormat = "eff_vip{0}";

    private void Awake()
    {
        // The leader card view is built once in Awake; the card item is initialised only when
        // GetLeaderCard returns a card.
        goLeaderCard = (GameObject.Instantiate(Resources.Load("Prefabs/PlayingCardItem")) as GameObject);
        // If AnimObj is missing, the card stays unparented but still gets the scale and position
        // below.
        if (goLeaderCard != null)
        {
            if (AnimObj != null)
            {
                goLeaderCard.transform.parent = AnimObj.transform;
            }
            goLeaderCard.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            goLeaderCard.transform.localPosition = new Vector3(-175f, 223f, 0f);
            PlayingCardItem invenItem = goLeaderCard.GetComponent<PlayingCardItem>();
            UserCardData leaderCard = UserData.Instance.GetLeaderCard();
            PlayingCardInfozData cardInfoz = null;
            if (leaderCard != null)
            {
                cardInfoz = GameData.playingCards.GetPlayingCard(leaderCard.cardInfoIdx);
            }
            int exp = 0;
            if (leaderCard != null)
            {
                exp = leaderCard.exp;
            }
            if (leaderCard != null)
            {
                invenItem.Init(leaderCard.invenIdx, cardInfoz, exp, false);
            }
        }

        labelTitle.text = LanguageData.UIString(LanguageKey.MyInfo);
        labelCloseBtn.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
    }

	// Use this for initialization
	void Start ()
    {
        UpdateInfo();
	}

    public void ShowPopup()
    {
        // Calls made while the popup is already shown do nothing, so the manager reference is set
        // once per showing.
        if (IsShow == true) { return; }
        IsShow = true;
        AnimObj.SetActive(true);
        MainMenuPanelManager.Instance.myInfoPopup = this;
    }
    
    public void HidePopup()
    {
        if (IsShow == false) { return; }
        AnimObj.SetActive(false);
        IsShow = false;
        // The destroyed object is whichever popup the manager holds, which ShowPopup set to this
        // one. Destruction is delayed by 0.05 seconds, and the reference is cleared at once so
        // later calls see null.
        if (MainMenuPanelManager.Instance.myInfoPopup != null)
        {
            GameObject.Destroy(MainMenuPanelManager.Instance.myInfoPopup.gameObject, 0.05f);
        }
        MainMenuPanelManager.Instance.myInfoPopup = null;
    }
    /***************************************************************
	 * 매프레임업데이트
	 ***************************************************************/
	void Update()
    {
        // Because this runs every frame, AnimObj becomes active again as soon as neither the
        // current nor the next panel is the card info panel.
        if (MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CARD_INFO || MainMenuPanelManager.Instance.NextPanel == PanelNames.PANEL_CARD_INFO)
        {
            AnimObj.SetActive(false);
        }
        else
        {
            AnimObj.SetActive(true);
        }
	}
    public void UpdateInfo()
    {
        DateTime dt;
        DateTime now = DateTime.Now;
        int VIPLevel = UserData.Instance.VIPLevel;
        labelNickname.text = UserData.Instance.Nickname;
        // The bracketed hex codes are NGUI colour tags, and [-] ends the colour.
        labelRank.text = LanguageData.UIString(LanguageKey.CommonUserInfo_Rank_Label) + " [ffaa00]" + UserData.Instance.Rank + "[-]";
        labelExp.text = LanguageData.UIString(LanguageKey.CommonUserInfo_Exp_Label) + " [ffff00]" + UserData.Instance.Exp.ToString("#,###") + "[-]";
        labelVIPValue.text = VIPLevel.ToString();
        labelVIPValue.color = LAUtils.VIPLevelColor(VIPLevel);
        labelRanking.text = LanguageData.UIString(LanguageKey.Upgrade_Title_Label) + "  " + string.Format(LanguageData.UIString(LanguageKey.Times_Format), UserData.Instance.TotalUpgrade);
        labelTotalTime.text = LanguageData.UIString(LanguageKey.Evolve_Title_Label) + "  " + string.Format(LanguageData.UIString(LanguageKey.Times_Format), UserData.Instance.TotalEvolution);

        // Levels 5 to 9 use frame 2 and levels 10 to 11 use frame 3. Anything else, including 0 to
        // 4 and 12 or above, uses frame 1; e.g. level 7 gives the prefix "eff_vip2".
        if (VIPLevel >= 5 && VIPLevel <= 9)
        {
            spriteAniVIPFrame.namePrefix = string.Format(frameSpriteAnimFormat, 2);
        }
        else if (VIPLevel >= 10 && VIPLevel <= 11)
        {
            spriteAniVIPFrame.namePrefix = string.Format(frameSpriteAnimFormat, 3);
        }
        else
        {
            spriteAniVIPFrame.namePrefix = string.Format(frameSpriteAnimFormat, 1);
        }

        // Old rows are cleared before listUseItemData is rebuilt and passed to dragPanel.Init
        // below.
        dragPanel.RemoveAll();

        now = LAUtils.CurrentDateTime;

        listUseItemData.Clear();
        // A purchase of item type 27 that is still running becomes a list entry for the
        // MonthlyPayment item. The entry carries 0 and the end time converted back through
        // Epoch1000FromDateTime.
        for (int i = 0; i < UserData.Instance.BuyIAPInfo.Count; i++)
        {
            int itemType = UserData.Instance.BuyIAPInfo[i].ItemType;
            if (itemType != 27) continue;

            dt = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.BuyIAPInfo[i].EndTime);
            // A purchase must end strictly after now, while a use item below is kept even when its
            // end equals now.
            if ((dt - now).TotalSeconds > 0)
            {
                int monthlyItem = GameData.items.GetItemIdxByType(ItemGameData.Type.MonthlyPayment);
                // If no item of type MonthlyPayment exists, the purchase is skipped.
                if (monthlyItem > -1)
                {
                    listUseItemData.Add(new UseItemData(monthlyItem, 0L, LAUtils.Epoch1000FromDateTime(dt)));
                }
            }
        }
        // Use items are added unchanged after the purchase entries, so purchases always come first
        // in the list.
        for (int i = 0; i < UserData.Instance.UseItemList.Count; i++)
        {
            ItemInfozData itemInfoz = GameData.items.GetItem(UserData.Instance.UseItemList[i].Idx);
            dt = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.UseItemList[i].EndDate);
            if (dt >= now)
            {
                listUseItemData.Add(UserData.Instance.UseItemList[i]);
            }
        }
        
        dragPanel.Init(listUseItemData.Count, delegate(UIListItem item, int idx)
        {
            MyInfoPoupItem infoItem = item.Target.GetComponent<MyInfoPoupItem>();
            infoItem.InitInfo(listUseItemData[idx]);
        });
        dragPanel.ResetPosition();
        // With no active items, the girl texture of the leader card and a no-buff message replace
        // the list. Without a leader card, the texture keeps whatever it had before.
        if (listUseItemData.Count > 0)
        {
            textureGirl.gameObject.SetActive(false);
        }
        else
        {
            textureGirl.gameObject.SetActive(true);
            UserCardData leaderCard = UserData.Instance.GetLeaderCard();
            if (leaderCard != null) textureGirl.mainTexture = ResourceManager.Instance.LoadGirlTexture(leaderCard.cardInfoIdx);
            labelGirlDesc.text = LanguageData.UIString(LanguageKey.No_Buff_Desc);
        }
    }

    public void OnClickedCloseBtn()
    {
        HidePopup();
    }
}
