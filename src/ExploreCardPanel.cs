/*
 * Card picker for an exploration. ShowPanel borrows the card list and card-info widgets held by
 * MainMenuPanelManager, enables only eligible cards and wires their callbacks. Clicking a card
 * shows its info, and the select button passes the card key to ExploreTimePanel and switches to
 * the explore-time panel. HidePanel unhooks the callbacks and clears the list, because these
 * widgets belong to MainMenuPanelManager rather than to this panel.
 */
using UnityEngine;
using System;

// 패널명 PANEL_EXPLORE_CARD 이게 class이름이여야 한다.
public class ExploreCardPanel : BasePanel
{
	private PlayingCardListUI cardList;
	private SimpleCardInfoUI simpleCardInfo;

	public UILabel SelectTitleLabel;

	private PlayingCardItem selectedItem;

	protected override void Start()
	{
		SelectTitleLabel.text = LanguageData.UIString( LanguageKey.Explore_CardSelect_Label );
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle( LanguageData.UIString( LanguageKey.ExploreCard_Title_Label ), string.Empty, true );
		MainMenuPanelManager.Instance.CommonTitle.Show( true );

		cardList = MainMenuPanelManager.Instance.cardList;
		simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;

		cardList.SetActive( true );
		cardList.ResetCard( false );
		cardList.SetSize( CardListSize.SelectPanel );
		cardList.onClickItem = OnClickItem;

		// A card is selectable only if it is not already on an exploration, not in the formation,
		// and not tagged SECRET.
		cardList.SetEnableCards( ( item ) =>
			{
				bool result = !UserData.Instance.ExploreCards.Contains( item.Key )
							  && !UserData.Instance.IsCardInFormation( item.Key )
							  && !UserData.Instance.ExploreCards.Contains( item.Key );

				if( item.CardData != null && (int)eCardTag.SECRET == item.CardData.nTag )
					return false;

				return result;
			}
		);

		simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show( false );

		cardList.onClickItem = null;
		cardList.Clear();
		cardList.SetActive( false );

		simpleCardInfo.onClickSelectBtn = null;
		simpleCardInfo.SetActive( false );

		selectedItem = null;
	}

	private void OnClickItem( PlayingCardItem item )
	{
		simpleCardInfo.InitDefault( item );
		simpleCardInfo.SetActive( true );

		selectedItem = item;
	}

	private void OnClickSelectBtn()
	{
		// selectedItem is set by OnClickItem, and the select button is reached from the info view
		// that OnClickItem opens.
		ExploreTimePanel.SetCard( selectedItem.Key );
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_EXPLORE_TIME );
	}

	public override bool TapBackButton()
	{
		// Back closes the card info first, then the sort popup, and returns false only when
		// neither is open.
		if( simpleCardInfo.isShow == true )
		{
			simpleCardInfo.OnClickBackBtn();
			return true;
		}

		if( cardList.isShow_Popup == true )
		{
			cardList.ShowSortPopup();
			return true;
		}

		return false;
	}
}
