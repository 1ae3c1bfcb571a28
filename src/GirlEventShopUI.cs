/*
 * Fills a fixed set of gift item widgets from a girl's present list, with one tab for presents
 * priced in Ghem and one for cash presents. Init always opens the Ghem tab. The tab handlers
 * rebuild the items, toggle the tab containers and tween the button scales, and ignore a click on
 * the tab already open.
 */
using UnityEngine;
using System.Collections.Generic;

public class GirlEventShopUI : MonoBehaviour
{
    public UILabel CashLabel;
    public UILabel GhemLabel;

    public GameObject GhemShopBtn;
    public GameObject CashShopBtn;

    public GameObject GhemShopObj;
    public GameObject CashShopObj;

    public GirlEventGiftItem[] items;

    private List<FavGirlDetailPresentInfozData> presents = new List<FavGirlDetailPresentInfozData>();

    enum State
    {
        GhemShop,
        CashShop,
    }

    /// <summary>
    /// Tracks the open tab so a repeated click on it does nothing.
    /// </summary>
    State state;
    static readonly Vector3 selectedBtnScale = new Vector3(1.1f, 1.1f, 1f);
    static readonly Vector3 normalBtnScale = new Vector3(1f, 1f, 1f);

    public void Init(int girlIdx)
    {
        state = State.GhemShop;
        presents = GameData.GirlDetailPresents.GetPresents(girlIdx);
        SetGhemShopItem();
        CashLabel.text = UserData.Instance.Cash.ToString();
        GhemLabel.text = UserData.Instance.Money.ToString();

        // Init sets the scales directly rather than tweening, so the buttons show the Ghem tab
        // state at once.
        GhemShopBtn.transform.localScale = selectedBtnScale;
        CashShopBtn.transform.localScale = normalBtnScale;
    }

    void SetGhemShopItem()
    {
        // Every widget is hidden first. Only the ones filled below are shown again, so leftovers
        // from the other tab disappear.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        int itemId = 0;
        for (int i = 0; i < presents.Count; i++)
        {
            // Presents with nSalesCash == 0 belong to the Ghem tab, and those above 0 go in the
            // cash tab. Filling stops once every widget is in use, and any further presents are
            // not shown.
            if (presents[i].nSalesCash == 0)
            {
                items[itemId].Init(presents[i]);
                items[itemId].gameObject.SetActive(true);
                ++itemId;
            }

            if (itemId >= items.Length)
                break;
        }

        GhemShopObj.SetActive(true);
        CashShopObj.SetActive(false);
    }

    void SetCashShopItem()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        int itemId = 0;
        for (int i = 0; i < presents.Count; i++)
        {
            if (presents[i].nSalesCash > 0)
            {
                items[itemId].Init(presents[i]);
                items[itemId].gameObject.SetActive(true);
                ++itemId;
            }

            if (itemId >= items.Length)
                break;
        }

        GhemShopObj.SetActive(false);
        CashShopObj.SetActive(true);
    }

    public void OnClickedBackBtn()
    {
    }

    public void OnClickedGhemShopBtn()
    {
        if (state == State.GhemShop)
            return;

        state = State.GhemShop;
        SetGhemShopItem();

        TweenScale.Begin(GhemShopBtn, 0.3f, selectedBtnScale);
        TweenScale.Begin(CashShopBtn, 0.3f, normalBtnScale);
    }

    public void OnClickedCashShopBtn()
    {
        if (state == State.CashShop)
            return;

        state = State.CashShop;
        SetCashShopItem();
        TweenScale.Begin(GhemShopBtn, 0.3f, normalBtnScale);
        TweenScale.Begin(CashShopBtn, 0.3f, selectedBtnScale);
    }
}
