/*
 * Shows the PVP shop: each ShowPanel filters the global shop table into dataList and binds it to a
 * scrolling list of IngameShopItem rows, and the list is cleared again on hide. ShowInfo forwards
 * an entry to the shared item info popup, and the start button clears any friend helper before
 * moving to formation selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PVPShopPanel : BasePanel {
    public CustomDraggablePanel dragPanel;

    public UILabel startPVPBtnLabel;
    public IngameItemInfoPopup infoPopup;

    private List<ShopInfozData> dataList = new List<ShopInfozData>();

    protected override void Start()
    {
        base.Start();

        startPVPBtnLabel.text = LanguageData.UIString(LanguageKey.PVP_Title_Label);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.PVP_Shop_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        dataList.Clear();
        for (int i = 0; i < GameData.shops.Size; i++)
        {
            ShopInfozData shopData = GameData.shops.GetShopItem(i);
            // An entry is kept only when the bit with value 4 is set in nActiveShop, nAmount is
            // exactly 1 and nUsed is 2 or 99; for example, nActiveShop 6 passes the bit test and 3
            // does not.
            if ((shopData.nActiveShop & 4) != 0)
            {
                if (shopData.nAmount == 1)
                {
                    // 서버 상점 정보에 PVP 데이터베이스 Used 가 2 , 99 일경우.
                    if (shopData.nUsed == 2 || shopData.nUsed == 99) 
                    {
                        dataList.Add(shopData);
                    }
                }
            }
        }

        // Rows read dataList by index, so the list has to stay unchanged while the panel is shown.
        dragPanel.Init(dataList.Count, (item, index) =>
        {
            IngameShopItem shopItem = item.Target.GetComponent<IngameShopItem>();
            shopItem.Init(dataList[index]);
        });
        

        dragPanel.ResetPosition();
    }

    public override void HidePanel()
    {
        base.HidePanel();

		dataList.Clear();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public override System.Collections.IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    public void OnClickStartPVP()
    {
        GlobalVariables.Instance.FriendHelper = null;
        GlobalVariables.Instance.FriendHelperType = FriendHelperType.Friend;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
    }

    public void ShowInfo(ShopInfozData infozData)
    {
        infoPopup.Show(infozData);
    }
}
