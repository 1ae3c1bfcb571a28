/*
 * Lets the user select up to 20 cards from the shared card list and sell them for their resale
 * price. ShowPanel borrows MainMenuPanelManager's card list, routes its clicks to OnClickItem and
 * enables only cards that are not in a formation, exploring or locked. OnClickItem toggles cards
 * in selectedItems, and UpdateInfo recomputes the count, total money and selection numbers after
 * each change. OnClickedSaleBtn asks for confirmation, sends the selected keys and, on success,
 * refreshes the list and clears the selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardSalePanel : BasePanel
{
    /// <summary>
    /// Caps selectedItems and is also shown as the maximum in the card-count label.
    /// </summary>
    private static readonly int maxCardNum = 20;

    private PlayingCardListUI cardList;

    // game object
    public UILabel LabelSaleSelectTitle;
    public UILabel LabelMoney;
    public UILabel LabelCard;
    public UILabel LabelCancelSelectBtn;
    public UILabel LabelSaleBtn;
    public UILabel LabelCardNum;
    public UILabel LabelMoneyValue;

    public AudioClip saleClip;

    protected override void Start()
    {
        LabelSaleSelectTitle.text = LanguageData.UIString(LanguageKey.Sale_Select_Title);
        LabelMoney.text           = LanguageData.UIString(LanguageKey.Sale_Money_Label);
        LabelCard.text            = LanguageData.UIString(LanguageKey.Sale_Card_Label);
        LabelCancelSelectBtn.text = LanguageData.UIString(LanguageKey.Sale_CancelSelect_Btn);
        LabelSaleBtn.text         = LanguageData.UIString(LanguageKey.Sale_Sale_Btn);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Sale_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        // The list belongs to MainMenuPanelManager; HidePanel detaches the click handler, clears
        // the list and deactivates it.
        cardList = MainMenuPanelManager.Instance.cardList;
        cardList.SetActive(true);

        cardList.ResetCard(false);
        cardList.SetSize(CardListSize.SalePanel);
        cardList.onClickItem   = OnClickItem;

        cardList.SetEnableCards((item) =>
            {
                return !UserData.Instance.IsCardInFormation(item.Key) && !UserData.Instance.ExploreCards.Contains(item.Key) && !UserData.Instance.IsLockedCard(item.Key);
            });

        UpdateInfo();
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
        // Unmarks the selected items before the list is cleared.
        ResetSelection();
        cardList.onClickItem = null;
        cardList.Clear();
        cardList.SetActive(false);
    }

    private List<PlayingCardItem> selectedItems = new List<PlayingCardItem>();

    public void OnClickItem(PlayingCardItem item)
    {
        if (selectedItems.Contains(item))
        {
            selectedItems.Remove(item);
            item.SetSelected(false);
            item.setSelectedNum(0, false);
            UpdateInfo();
        }
        else
        {
            // Once 20 cards are selected, clicks on unselected cards are ignored.
            if (selectedItems.Count < maxCardNum)
            {
                selectedItems.Add(item);
                item.SetSelected(true);
                UpdateInfo();
            }
        }
    }

    public void UpdateInfo()
    {
        LabelCardNum.text = string.Format(LanguageData.UIString(LanguageKey.Sale_CardNum_Format), selectedItems.Count, maxCardNum);
        int money = 0;
        // Sums nResalePrice over the selection; an empty selection shows 0.
        selectedItems.ForEach(delegate (PlayingCardItem Item)
                {
                    money += Item.CardData.nResalePrice;
                });
        LabelMoneyValue.text = money.ToString();
        // Numbers follow selection order, so deselecting the second of three cards renumbers the
        // old third as 2.
        for (int i = 0; i < selectedItems.Count; i++)
        {
            selectedItems[i].setSelectedNum(i + 1, true);
            selectedItems[i].SetSelected(true);
        }
    }

    public void ResetSelection()
    {
        selectedItems.ForEach(delegate (PlayingCardItem item)
                              {
                                 item.setSelectedNum(0, false);
                                 item.SetSelected(false);
                              });
        selectedItems.Clear();

        UpdateInfo();
    }

    public void OnClickedSaleBtn()
    {
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.CardInfo_SalePopup_Title),
            LanguageData.UIString(LanguageKey.CardInfo_SalePopup_Desc),
            () =>
            {
                List<int> cards = new List<int>();
                selectedItems.ForEach(delegate (PlayingCardItem item)
                {
                    cards.Add(item.Key);
                });
                LoadingSpinner.Instance.Show();
                NetworkManager.CardSell(cards, (Protocol p) =>
                    {
                        LoadingSpinner.Instance.Hide();
                        MSGSM_SHOP_SELL_Card msg = p as MSGSM_SHOP_SELL_Card;
                        // On a missing or failed reply, the selection and the list stay as they
                        // were.
                        if (msg == null || !msg.MSGHeader.bResult)
                            return;
                        // The list is rebuilt, so the enable filter is applied again and no card
                        // is marked selected.
                        cardList.ResetCard(false);
                        // Cleared before UpdateInfo so the labels show zero cards and 0 money.
                        selectedItems.Clear();
                        UpdateInfo();
                        cardList.SetEnableCards((item) =>
                            {
                                return !UserData.Instance.IsCardInFormation(item.Key) && !UserData.Instance.ExploreCards.Contains(item.Key) && !UserData.Instance.IsLockedCard(item.Key);
                            });

                        cardList.SetSelectedCards((item) =>
                            {
                                return false;
                            });
                        AudioManager.Instance.playSoundEffect(saleClip, 1f);
                    });
            },
            () =>
            {
            });
        return;
    }
}
