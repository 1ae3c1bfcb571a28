/*
 * Lists in-game shop entries and lets the player start the game from this panel. ShowPanel
 * rebuilds dataList from GameData.shops each time the panel opens and hands its count to
 * dragPanel, whose callback fills each row from dataList by index. HidePanel empties the list
 * again. The common title is shown on open and hidden on close, and rankUpHelper is switched on or
 * off from UserData's rank-up flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IngameShopPanel : BasePanel
{
    public CustomDraggablePanel dragPanel;
    public UILabel startLabel;
    public IngameItemInfoPopup infoPopup;
    public RankUpHelper rankUpHelper;

    /// <summary>
    /// Filled only in ShowPanel and emptied in HidePanel; the row callback reads it by index, so it
    /// must not change while the list is on screen.
    /// </summary>
    List<ShopInfozData> dataList = new List<ShopInfozData>();

    protected override void Start()
    {
        base.Start();
        startLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_Start_Btn);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // 인게임 상점의 리스트는 복원이 불가능 한 것들 (nUsed = 2) 이거나 정보 아이템 (nUsed = 99)들이다.
        dataList.Clear();
        for (int i = 0; i < GameData.shops.Size; i++)
        {
            ShopInfozData shopInfoz = GameData.shops.GetShopItem(i);
            // An entry qualifies only when bit value 2 of nActiveShop is set and nAmount is
            // exactly 1; e.g. nActiveShop 3 passes the bit test, 4 does not.
            if ((shopInfoz.nActiveShop & 2) != 0 && shopInfoz.nAmount == 1)
            {
                if (shopInfoz.nUsed == 2 || shopInfoz.nUsed == 99)
                {
                    dataList.Add(shopInfoz);
                }
            }
        }

        // Each row index maps to the same position in dataList, so the row count passed here must
        // equal dataList.Count.
        dragPanel.Init(dataList.Count, delegate(UIListItem item, int index)
        {
            IngameShopItem shopItem = item.Target.GetComponent<IngameShopItem>();
            shopItem.Init(dataList[index]);
        });
        dragPanel.ResetPosition();

        if (UserData.Instance.IsRankUp)
        {
            if (rankUpHelper)
            {
                rankUpHelper.Enable();
            }
        }
        else
        {
            if (rankUpHelper)
            {
                rankUpHelper.Disable();
            }
        }
    }

    public override void HidePanel()
    {
        base.HidePanel();

        dataList.Clear();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    public void OnClickStartBtn()
    {
        LoadingSpinner.Instance.Show();
        GlobalVariables.Instance.StartGame();
    }

    public void ShowInfo(ShopInfozData infozData)
    {
        infoPopup.Show(infozData);
    }
}
