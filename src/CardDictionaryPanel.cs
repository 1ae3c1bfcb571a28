/*
 * Shows the card dictionary: a grid of the non-secret cards with nSubStar 1 at one star rank,
 * chosen through star tabs. SelectBtn highlights a tab and calls SetCard. SetCard filters
 * GameData.playingCards, sorts the result and fills the draggable panel through a per-item
 * callback. Cards whose index is in UserData.Instance.CardBooks are enabled and open CardInfoPanel
 * when clicked; the rest appear disabled. The chosen star is kept in a static field, so reopening
 * the panel returns to the same tab.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card dictionary panel.
/// </summary>
public class CardDictionaryPanel : BasePanel
{
    private List<PlayingCardInfozData> cards = new List<PlayingCardInfozData>();

    public CustomDraggablePanel dragPanel;

    public UISprite[] TabBtns;

    private static readonly string selectTabSpriteName = "msshop_bt1";
    private static readonly string defaultTabSpriteName = "msshop_bt2";

    public UILabel labelSwitchBtn;

    private int selected;

    /// <summary>
    /// Static, so it outlives the panel instance; ShowPanel starts on this tab, which is 5 the
    /// first time.
    /// </summary>
    private static int PrevSelected = 5;  // after see one card, back this star

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Dictionary_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        // SelectBtn returns early when the star equals selected, so reshowing the panel on the
        // same tab keeps the list built earlier instead of rebuilding it.
        SelectBtn(PrevSelected);
        labelSwitchBtn.text = LanguageData.UIString(LanguageKey.Card_Piece);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    private void OnClickItem(DictionaryCardItem cardItem)
    {
        CardInfoPanel.UpdateInfo(-1, cardItem.CardData, 0, false);
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
    }

    private void SetCard(int star)
    {
        cards.Clear();
        for (int i = 0; i < GameData.playingCards.Size; i++)
        {
            PlayingCardInfozData info = GameData.playingCards.GetPlayingCard(i);
            if (info.nStar == star && info.nTag != (int)eCardTag.SECRET && info.nSubStar == 1)
                // NOTE add substar(legendary card) condition
            {
                cards.Add(info);
            }
        }
        // Orders by element, then by index. A card with element 1 and index 40 gets key 100040,
        // and one with element 2 and index 3 gets 200003, so the first sorts ahead. This order
        // only holds while indexes stay below 100000.
        cards.Sort((a,b) =>
            {
                return a.nElementalType * 100000 + a.nIdx - (b.nElementalType * 100000 + b.nIdx);
            });
        dragPanel.Init(cards.Count, (item, index) =>
            {
                item.Target.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                DictionaryCardItem diItem = item.Target.GetComponent<DictionaryCardItem>();
                int cardIdx = cards[index].nIdx;
                diItem.Init(cards[index]);
                diItem.SetSortType(PlayingCardSortType.GetTime);
                // Only cards in the user's card book get a click handler; the others are shown but
                // disabled.
                if (UserData.Instance.CardBooks.ContainsKey(cardIdx))
                {
                    diItem.onClickDel = OnClickItem;
                    diItem.SetActive(true);
                    diItem.SetEnable(true);
                }
                else
                {
                    diItem.SetActive(true);
                    diItem.SetEnable(false);
                }
            });
        dragPanel.ResetPosition();
    }

    private void SelectBtn(int star)
    {
        if (selected == star)
            return;
        selected = star;
        PrevSelected = star;
        for (int i = 0; i < TabBtns.Length; i++)
        {
            // Tabs are indexed from zero, so star 5 highlights TabBtns[4].
            if (i == star - 1)
                TabBtns[i].spriteName = selectTabSpriteName;
            else
                TabBtns[i].spriteName = defaultTabSpriteName;
        }
        SetCard(star);
    }

    public void SelectBtn5()
    {
        SelectBtn(5);
    }
    public void SelectBtn4()
    {
        SelectBtn(4);
    }
    public void SelectBtn3()
    {
        SelectBtn(3);
    }
    public void SelectBtn2()
    {
        SelectBtn(2);
    }
    public void SelectBtn1()
    {
        SelectBtn(1);
    }
    public void GoCardPiece()
    {
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_CARD_PIECE);
    }
}
