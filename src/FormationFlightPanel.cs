using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Screen where the player edits the decks (UserData.Formations) on the shared formation list, one
/// deck at a time, from the shared card list with its remove entry. A card and a slot, picked in
/// either order, put the card in the slot; every change sends all five decks to the server.
/// </summary>
public class FormationFlightPanel : BasePanel
{
	FormationListUI formationList;

	PlayingCardListUI cardList;

	public AudioClip 			changeClip;

	PlayingCardItem selectedItem = null;

	PlayingCardItem selectedFormationItem = null;

	public override void ShowPanel()
	{
		base.ShowPanel();

		formationList = MainMenuPanelManager.Instance.formationList;
		formationList.transform.parent.localPosition = new Vector3(0, 120, 0);
		formationList.SetActive(true);
		formationList.Reset();
		formationList.onChangeFormation = OnChangeFormation;
		formationList.onClickItem = OnClickFormationItem;

		cardList = MainMenuPanelManager.Instance.cardList;
		cardList.SetActive(true);
		cardList.ResetCard(true);
		cardList.SetSize(CardListSize.FormationPanel);
		// A card on an expedition cannot join a deck.
		cardList.SetEnableCards((PlayingCardItem item) =>
		{
			return item.IsRemove || !UserData.Instance.ExploreCards.Contains(item.Key);
		});
		cardList.onClickItem = this.OnClickItem;

		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Hangar_Formation_Btn), string.Empty, true);
	}

	public override void HidePanel()
	{
		base.HidePanel();

		Unselect(ref selectedItem);
		Unselect(ref selectedFormationItem);

		formationList.onChangeFormation = null;
		formationList.onClickItem = null;
		formationList.SetActive(false);

		cardList.SetActive(false);
		cardList.Clear();
		cardList.onClickItem = null;

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	/// <summary>
	/// A slot picked on the deck shown before belongs to a hidden deck now.
	/// </summary>
	void OnChangeFormation(FormationUI formation)
	{
		Unselect(ref selectedFormationItem);
	}

	void OnClickItem(PlayingCardItem item)
	{
		if (selectedFormationItem != null)
		{
			ChangeCard(selectedFormationItem, item);
			Unselect(ref selectedFormationItem);
		}
		else
		{
			Unselect(ref selectedItem);

			selectedItem = item;

			item.SetSelected(true);
		}
	}

	void OnClickFormationItem(int formationIndex, int cardIndex, PlayingCardItem item)
	{
		if (selectedItem != null)
		{
			ChangeCard(item, selectedItem);
			Unselect(ref selectedItem);
		}
		else
		{
			Unselect(ref selectedFormationItem);

			selectedFormationItem = item;

			item.SetSelected(true);
		}
	}

	void Unselect(ref PlayingCardItem item)
	{
		if (item != null)
		{
			item.SetSelected(false);
			item = null;
		}
	}

	/// <summary>
	/// Places source into target in the deck shown; the remove entry empties the slot but never the
	/// leader's, and a card of the same kind already in the deck is swapped with target's old card.
	/// </summary>
	void ChangeCard(PlayingCardItem target, PlayingCardItem source)
	{
		int deckIdx = formationList.SelectedFormation;
		FormationUI formation = formationList.formations[deckIdx];

		if (source.IsRemove)
		{
			// Slot 0 holds the leader and cannot be emptied with the remove entry.
			if (System.Array.IndexOf(formation.Cards, target) == 0)
			{
				return;
			}

			target.Init(-1, null, 0, false);
		}
		else
		{
			for (int i = 0; i < formation.Cards.Length; ++i)
			{
				if (formation.Cards[i].CardData != null &&
				    formation.Cards[i].CardData.nIdx == source.CardData.nIdx)
				{
					formation.Cards[i].Init(target.Key, target.CardData, target.Exp, false);
				}
			}

			target.Init(source.Key, source.CardData, source.Exp, false);
		}

		// The decks as they now stand: the one shown from its slots, the others as UserData holds them.
		// All five are sent, empty slots left out, as CardEvolvePanel.ChangeDeckCard sends them.
		int[][] decks = new int[UserData.Instance.Formations.Count][];
		List<int>[] sentDecks = new List<int>[decks.Length];
		for (int i = 0; i < decks.Length; ++i)
		{
			decks[i] = (i == deckIdx) ? System.Array.ConvertAll(formation.Cards, card => card.Key) : (int[])UserData.Instance.Formations[i].Clone();
			sentDecks[i] = new List<int>(System.Array.FindAll(decks[i], key => key > 0));
		}

		LoadingSpinner.Instance.Show();
		NetworkManager.CardzSet(sentDecks[0], sentDecks[1], sentDecks[2], sentDecks[3], sentDecks[4], (p) =>
		{
			LoadingSpinner.Instance.Hide();

			// The reply carries no decks, so the client keeps the decks it sent as current.
			MSGSM_Cardz_Set msg = p as MSGSM_Cardz_Set;
			if (msg != null && msg.MSGHeader.bResult)
			{
				for (int i = 0; i < decks.Length; ++i)
				{
					UserData.Instance.Formations[i] = decks[i];
				}
			}
		});

		AudioManager.Instance.playSoundEffect(changeClip);
	}
}
