/*
 * Lists the card pieces the user holds at one star rank and lets them be traded in for a card.
 * ShowPanel picks the starting tab, and SelectBtn highlights it and calls SetCard. SetCard
 * rebuilds the draggable panel from UserData.Instance.CardPieceManager and shows held versus
 * required piece counts on each item. Clicking an item checks CanUseCardPiece, asks for
 * confirmation and sends NetworkManager.UseCardPiece; a successful reply opens the result panel
 * with the new card. GoDictionaryCard switches to the dictionary panel.
 */
using System.Collections.Generic;

public class CardPiecePanel : BasePanel
{
    public CustomDraggablePanel dragPanel;

    public UISprite[] TabBtns;
    private static readonly string selectTabSpriteName = "msshop_bt1";
    private static readonly string defaultTabSpriteName = "msshop_bt2";

    public UILabel labelSwitchBtn;

    private int selected;
    /// <summary>
    /// Static and starting at 0. ShowPanel can only raise it, and SelectBtn sets it to the last tab
    /// chosen.
    /// </summary>
    private static int PrevSelected;

    private List<PlayingCardInfozData> cards = new List<PlayingCardInfozData>();

	public override void ShowPanel()
	{
		base.ShowPanel();
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Card_Piece), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        // Raises the starting tab to the highest star among held piece entries. With a 4-star
        // piece and a last-used tab of 2, the panel opens on tab 4. Entries with zero pieces count
        // here too, although SetCard does not list them.
        for (int i = 0; i < UserData.Instance.CardPieceManager.Count; i++)
        {
            PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(UserData.Instance.CardPieceManager[i].PlayerCardInfoIdx);
            if (card != null && card.nStar > PrevSelected)
                PrevSelected = card.nStar;
        }
        // With no piece entries and no earlier tab the value is still 0, so it falls back to 5.
        if (PrevSelected <= 0)
            PrevSelected = 5;
        SelectBtn(PrevSelected);
        labelSwitchBtn.text = LanguageData.UIString(LanguageKey.Dictionary_Title_Label);
	}

	public override void HidePanel()
	{
		base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

    private void OnClickItem(DictionaryCardItem cardItem)
    {
        bool enableSubstituteCard = UserData.Instance.CanUseCardPiece(cardItem.CardData.nIdx);
        // When pieces are lacking, only an error popup appears and no request is sent.
        if (!enableSubstituteCard)
        {
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.Error_Title),
                LanguageData.UIString(LanguageKey.Piece_Lack_Desc),
                null, () => {});
        }
        else
        {
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.Change),
                LanguageData.UIString(LanguageKey.UseCardPieceDesc),
                () =>
                {
                    LoadingSpinner.Instance.Show();
                    NetworkManager.UseCardPiece(cardItem.CardData.nIdx, (Protocol p) =>
                        {
                            // The spinner is hidden on every reply; a missing or failed reply
                            // leaves the panel as it is.
                            LoadingSpinner.Instance.Hide();
                            MSGSM_UseCardPiece msg = p as MSGSM_UseCardPiece;
                            if (msg != null && msg.MSGHeader.bResult)
                            {
                                CardPieceResultPanel.InitInfo(msg.m_Data.Card);
                                MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
                                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_PIECE_RESULT);
                            }
                        });
                },
                () => {});
        }

    }

    private void SetCard(int star)
    {
        cards.Clear();
        for (int i = 0; i < UserData.Instance.CardPieceManager.Count; i++)
        {
            CardPieceData data = UserData.Instance.CardPieceManager[i];
            // Only entries with at least one piece, at the selected star, are listed.
            if (data.Amount > 0)
            {
                PlayingCardInfozData info = GameData.playingCards.GetPlayingCard(data.PlayerCardInfoIdx);
                if (info.nStar == star)
                {
                    cards.Add(info);
                }
            }
        }

        dragPanel.RemoveAll();
        dragPanel.Init(cards.Count, (item, index) =>
            {
                item.Target.transform.localScale = new UnityEngine.Vector3(0.8f, 0.8f, 1f);
                DictionaryCardItem diItem = item.Target.GetComponent<DictionaryCardItem>();
                int cardIdx = cards[index].nIdx;
                diItem.Init(cards[index]);
                diItem.SetSortType(PlayingCardSortType.GetTime);
                // Unlike the dictionary, every listed item is clickable. The weapon, tag and index
                // labels are hidden in favour of the piece counts.
                diItem.onClickDel = OnClickItem;
                diItem.SetActive(true);
                diItem.SetEnable(true);
                diItem.WeaponType.SetActive(false);
                diItem.tagLabel.gameObject.SetActive(false);
                diItem.LabelIndex.gameObject.SetActive(false);

                diItem.spritePiece.gameObject.SetActive(true);
                diItem.labelPiece.gameObject.SetActive(true);
                diItem.labelComplete.gameObject.SetActive(true);

                int piece = UserData.Instance.GetNumCardPiece(cards[index].nIdx);
                diItem.labelPiece.text = piece.ToString();
                // A held count at or above nCompletePiece turns red: 12 held with 10 required
                // shows a red 12 followed by "/ 10".
                if (piece >= cards[index].nCompletePiece)
                    diItem.labelPiece.color = UnityEngine.Color.red;
                diItem.labelComplete.text = string.Format("/ {0}", cards[index].nCompletePiece);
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
    public void GoDictionaryCard()
    {
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_CARD_DICTIONARY);
    }
}
