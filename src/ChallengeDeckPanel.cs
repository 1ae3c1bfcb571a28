/*
 * Lets the player build a five-slot challenge-mode deck from the shared card list and start a
 * challenge run. The deck is saved as card keys in PlayerPrefs, one indexed entry per slot.
 * ShowPanel loads those keys, drops cards that no longer exist or whose challenge HP is used up,
 * packs the rest to the front and saves them again before filling the formation. A click on the
 * list or the formation is held as a pending selection, and a click on the other side passes both
 * to ChangeCard, which rewrites the formation and saves the keys. OnClickStartBtn checks the day's
 * challenge info, mission data, hangar space and leader slot, fills the battle arrays in
 * GlobalVariables and reports the run to the server before loading the mission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ChallengeDeckPanel : BasePanel
{
	public FormationUI			formation;

	PlayingCardListUI cardList;

	public UILabel				StartBtnLabel;

	public AudioClip 			changeClip;

	/// <summary>
	/// Bounds every PlayerPrefs loop, so it sets how many slots are read, written and reset.
	/// </summary>
	static readonly int DeckCardMax = 5;
	/// <summary>
	/// {0} becomes the slot index, giving one PlayerPrefs entry per slot; it is public and static
	/// so ChallengePanel can clear the deck through ResetKey.
	/// </summary>
	public static string DeckPrefsKey = "ChallengeDeckKey{0}";


	/// <summary>
	/// Pending list selection. The click handlers keep at most one of this and
	/// selectedFormationItem non-null, because a click on the other side consumes it.
	/// </summary>
	PlayingCardItem selectedItem = null;

	PlayingCardItem selectedFormationItem = null;

	protected override void Start()
	{
		StartBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengeDeck_Start_Btn);

		GetKey();
	}

	/// <summary>
	/// A slot that was never saved reads back as -1, which the rest of the class treats as empty.
	/// </summary>
	int[] GetKey()
	{
		int[] keys = new int[DeckCardMax]; 
		for (int i = 0; i < DeckCardMax; ++i)
		{
			keys[i] = PlayerPrefs.GetInt(string.Format(DeckPrefsKey, i), -1);
		}

		return keys;
	}

	/// <summary>
	/// keys must hold at least DeckCardMax entries or the loop runs past its end.
	/// </summary>
	void SetKey(int[] keys)
	{
		for (int i = 0; i < DeckCardMax; ++i)
		{
			PlayerPrefs.SetInt(string.Format(DeckPrefsKey, i), keys[i]);
		}
	}

	public static void ResetKey()
	{
		for (int i = 0; i < DeckCardMax; ++i)
		{
			PlayerPrefs.SetInt(string.Format(DeckPrefsKey, i), -1);
		}
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		// The card list is owned by MainMenuPanelManager and shared with other panels; HidePanel
		// deactivates it, clears it and detaches this panel's click handler.
		cardList = MainMenuPanelManager.Instance.cardList;
		cardList.SetActive(true);
		cardList.ResetCard(true);
		cardList.SetSize(CardListSize.ChallengeDeckPanel);

		// 도전모드에 다른 카드로 등록된 같은 종류의 카드는 숨김
		cardList.SetHideCards((PlayingCardItem item) =>
		{
			// Returning true hides the item. If the challenge record for card kind 7 is registered
			// to key 120, another owned copy with key 121 is hidden and key 120 stays visible. The
			// remove item and kinds with no record are never hidden.
			if (item.IsRemove)
			{
				return false;
			}

			int cardIdx = item.CardData.nIdx;
			if (!UserData.Instance.ChallengeUserCards.ContainsKey(cardIdx))
			{
				return false;
			}

			ChallengeCardData userCard = UserData.Instance.ChallengeUserCards[cardIdx];
			if (userCard.Idx != item.Key)
			{
				return true;
			}

			return false;
		});

		cardList.Foreach((PlayingCardItem item) =>
		{
			if (item.IsRemove)
			{
				return;
			}

			int cardIdx = item.CardData.nIdx;
			if (!UserData.Instance.ChallengeUserCards.ContainsKey(cardIdx))
			{
				// A kind with no challenge record yet is usable unless the card is listed in
				// ExploreCards.
				item.SetEnable(!UserData.Instance.ExploreCards.Contains(item.Key));
				item.SetDead(false);
				return;
			}

			ChallengeCardData userCard = UserData.Instance.ChallengeUserCards[cardIdx];
			// Only the copy registered in the record, and only while its HP is above zero, stays
			// usable; any other case shows the card as dead and disabled.
			if (userCard.Idx == item.Key &&
			    userCard.HP > 0)
			{
				item.SetEnable(!UserData.Instance.ExploreCards.Contains(item.Key));
				item.SetDead(false);
			}
			else
			{
				item.SetEnable(false);
				item.SetDead(true);
			}
		});

		cardList.onClickItem = this.OnClickItem;

		formation.onClickItem = this.OnClickFormationItem;

		int[] keys = GetKey();

		// Saved keys are cleaned before use: keys whose card is gone, or whose challenge record
		// has HP of zero or less, become -1.
		int[] reformKeys = new int[keys.Length];
		for (int i = 0; i < keys.Length; ++i)
		{
			if (keys[i] < 0)
			{
				continue;
			}

			UserCardData userCard = UserData.Instance.GetCard(keys[i]);
			if (userCard == null)
			{
				keys[i] = -1;
				continue;
			}

			if (UserData.Instance.ChallengeUserCards.ContainsKey(userCard.cardInfoIdx))
			{
				ChallengeCardData challengeCard = UserData.Instance.ChallengeUserCards[userCard.cardInfoIdx];
				if (challengeCard.HP <= 0)
				{
					keys[i] = -1;
				}
			}
		}
		// Packs the valid keys to the front so the leader slot is filled whenever any valid card
		// is left, e.g. [12,-1,30,-1,-1] becomes [12,30,-1,-1,-1].
		int reformIdx = 0;
		for(int i = 0; i < keys.Length; ++i)
		{
			if (keys[i] >= 0)
			{
				reformKeys[reformIdx] = keys[i];
				reformIdx ++;
			}
		}
		for(; reformIdx < reformKeys.Length; ++reformIdx)
		{
			reformKeys[reformIdx] = -1;
		}
		// Saving the packed keys keeps PlayerPrefs in step with what the formation shows.
		SetKey(reformKeys);

		formation.Init(reformKeys);

		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.ChallengeDeck_Title_Label), string.Empty, true);
	}

	public override void HidePanel()
	{
		base.HidePanel();

		// Hides a spinner that may still be up from a start request sent by OnClickStartBtn.
		LoadingSpinner.Instance.Hide();

		cardList.SetActive(false);
		cardList.Clear();

		cardList.onClickItem = null;
		formation.onClickItem = null;

		// Clears both selections so no highlight carries over to the next time the panel opens.
		UnSelectItem();
		UnselectFormationItem();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	/// <summary>
	/// With a formation slot pending, the clicked list card goes into that slot; otherwise the list
	/// card becomes the pending selection and replaces any earlier one.
	/// </summary>
	void OnClickItem(PlayingCardItem item)
	{
		if (selectedFormationItem != null)
		{
			ChangeCard(ref selectedFormationItem, item);
			UnselectFormationItem();
		}
		else
		{
			UnSelectItem();

			selectedItem = item;

			item.SetSelected(true);
		}
	}

	/// <summary>
	/// Mirror of OnClickItem: a pending list card goes into the clicked slot, otherwise the slot
	/// becomes the pending selection.
	/// </summary>
	void OnClickFormationItem(int cardIdx, PlayingCardItem item)
	{
		if (selectedItem != null)
		{
			ChangeCard(ref item, selectedItem);
			UnSelectItem();
		}
		else
		{
			UnselectFormationItem();

			selectedFormationItem = item;

			item.SetSelected(true);
		}
	}

	void UnSelectItem()
	{
		if (selectedItem != null)
		{
			selectedItem.SetSelected(false);
			selectedItem = null;
		}
	}

	void UnselectFormationItem()
	{
		if (selectedFormationItem != null)
		{
			selectedFormationItem.SetSelected(false);
			selectedFormationItem = null;
		}
	}

	/// <summary>
	/// target is a formation slot and source is a list card. The remove item empties the slot, but
	/// if the slot matched by key is slot 0 it returns before saving or playing a sound, so the
	/// leader slot is never emptied.
	/// </summary>
	void  ChangeCard(ref PlayingCardItem target, PlayingCardItem source)
	{
		if (source.IsRemove)
		{
			int idx = -1;
			for(int i = 0; i < formation.Cards.Length; ++i)
			{
				if (formation.Cards[i].Key == target.Key)
				{
					idx = i;
					break;
				}
			}

			if (idx == 0)
			{
				return;
			}

			target.Init(-1, null, 0, false);
		}
		else
		{
			// Finds a slot already holding the same card kind; the last match wins. That slot
			// takes target's old card, so the move becomes a swap. Example: source is in slot 2
			// and target is slot 0 holding card B; slot 2 gets B and slot 0 gets source.
			int originIdx = -1;
			for(int i = 0; i < formation.Cards.Length; ++i)
			{
				if (formation.Cards[i].CardData != null &&
				    formation.Cards[i].CardData.nIdx == source.CardData.nIdx)
				{
					originIdx = i;
				}
			}

			if (originIdx >= 0)
			{
				formation.Cards[originIdx].Init(target.Key, target.CardData, target.Exp, false);
			}

			target.Init(source.Key, source.CardData, source.Exp, false);
		}

		// Every change saves the whole formation back to PlayerPrefs.
		int[] keys = new int[DeckCardMax];
		for(int i = 0, loop = Mathf.Min(formation.cards.Length, DeckCardMax); i < loop; ++i)
		{
			keys[i] = formation.cards[i].Key;
		}
		SetKey(keys);

		AudioManager.Instance.playSoundEffect(changeClip);
	}

	public void OnClickStartBtn()
	{
		// Without today's info the popup clears the panel stack and returns to the main panel.
		_ChallengeInfo info = ChallengeInfoData.Instance.TodayInfo();
		if (info == null)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label),
			                              LanguageData.UIString(LanguageKey.Challenge_NoChallengeInfo_PopupDesc),
			                              null,
			                              () =>
			                              {
				MainMenuPanelManager.Instance.StackClear();
				MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
			},
			false);
			return;
		}

		// 기존에 도전중이던 미션 정보와 오늘 미션 정보가 다를 때 처리
		string challengeInfoKey = info.szKey;
		// Blocks the start only when a run is in progress whose cards are recorded under a
		// different challenge key than today's.
		if (UserData.Instance.ChallengeUserCards.Count > 0 &&
		    challengeInfoKey != UserData.Instance.ChallengeInfoKey)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label),
			                              LanguageData.UIString(LanguageKey.Challenge_ChallengeInfoError_PopupDesc),
			                              null,
			                              () =>
			{
				MainMenuPanelManager.Instance.ChangePrevPanel();
			},
			false);
			return;
		}


		// A stored stage outside the configured range is moved into it. The mission number comes
		// from ChallengePanel's table, indexed by stage minus one, and is 1 when that table was
		// never filled.
		int stageIdx = Mathf.Clamp(UserData.Instance.ChallengeStage, 
		                           GlobalVariables.ChallengeStageStart, 
		                           GlobalVariables.ChallengeStageEnd);
		int missionIdx = 1;
		if (ChallengePanel.ChallengeMissions != null)
		{
			missionIdx = ChallengePanel.ChallengeMissions[stageIdx - 1];
		}
		int waveIdx = UserData.Instance.ChallengeWave;

		GlobalVariables.Instance.MissionType = MissionType.Challenge;
		GlobalVariables.Instance.ChallengeStageIdx = stageIdx;
		GlobalVariables.Instance.ChallengeMissionIdx = missionIdx;
		GlobalVariables.Instance.ChallengeWaveIdx = waveIdx;

		MissionInfozData mission = GameData.missions.GetChallengeMission(stageIdx, missionIdx);
		List<MissionData> missionList = ResourceManager.Instance.LoadChallengeDirect(stageIdx);
		if(mission == null)
		{
			CommonPopup.Instance.SetPopup(
				LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle),
				LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc));
			return;
		}

		// A start is refused while the player holds more cards than CardMax.
		if (UserData.Instance.Cards.Count > UserData.Instance.CardMax)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}

		// Slot 0 is the leader and must hold a card.
		if (formation.cards[0].CardData == null)
		{
			CommonPopup.Instance.SetPopup(
				LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckTitle),
				LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckLeaderDesc));
			return;
		}

		// Each battle array has one entry past the formation slots; that entry is always marked
		// not-bought below.
		int maxCard = GlobalVariables.CardMaxInFormation;
		int[] baseCardIdxs = new int[maxCard+1];
		int[] cardIdx = new int[maxCard+1];
		int[] cardLevels = new int[maxCard+1];
		int[] cardLuck = new int[maxCard+1];
		_CardWingman[] cardWingmans = new _CardWingman[maxCard+1];
		UserCardData[] userCards = new UserCardData[maxCard+1];


		List<_ChallengeCard> userChallengeCards = new List<_ChallengeCard>();

		// Filled slots copy their card data. A kind with no challenge record gets a new record
		// with HP 1 and SP 0, so the server starts tracking it.
		for (int i = 0; i < maxCard; ++i)
		{
			int key = formation.cards[i].Key;
			if (key >= 0)
			{
				int idx = formation.cards[i].CardData.nIdx;
				int level = formation.cards[i].Level;

				cardIdx[i] = idx;
				baseCardIdxs[i] = formation.cards[i].CardData.nBaseCardIdx;
				cardLevels[i] = level;

				UserCardData item = UserData.Instance.GetCard(key);
				cardLuck[i] = item != null? item.lucky : 0;
				cardWingmans[i] = item != null? item.wingman : null;

				if (!UserData.Instance.ChallengeUserCards.ContainsKey(idx))
				{
					_ChallengeCard challengeCard = new _ChallengeCard();
					challengeCard.nPlayerCardInfoIdx = idx;
					challengeCard.nIdx = key;
					challengeCard.nSP = 0;
					challengeCard.nHP = 1;
					userChallengeCards.Add(challengeCard);
				}

				userCards[i] = item;
			}
			else
			{
				// Empty slots inside the player's unlocked deck size become -1 (empty); slots
				// beyond it are marked not-bought.
				if (i < UserData.Instance.CardInDeck)
				{
					cardIdx[i] = -1;
					cardLevels[i] = 0;
					cardLuck[i] = 0;
					cardWingmans[i] = null;
					userCards[i] = null;
				}
				else
				{
					cardIdx[i] = (int)eBattleCardState.eBattleCardState_NotBuy;
					cardLevels[i] = 0;
					cardLevels[i] = 0;
					cardWingmans[i] = null;
					userCards[i] = null;
				}
			}
		}

		cardIdx[maxCard] = (int)eBattleCardState.eBattleCardState_NotBuy;
		cardLevels[maxCard] = 0;
		cardLuck[maxCard] = 0;
		cardWingmans[maxCard] = null;
		userCards[maxCard] = null;

		GlobalVariables.Instance.BaseCardIdxz = baseCardIdxs;
		GlobalVariables.Instance.CardIdxz = cardIdx;
		GlobalVariables.Instance.CardLevelz = cardLevels;
		GlobalVariables.Instance.CardLuckz = cardLuck;
		GlobalVariables.Instance.CardWingmanz = cardWingmans;
		GlobalVariables.Instance.UserCards = userCards;

		// Every existing record is added after the new ones, so the server gets the new deck cards
		// plus all current challenge records.
		foreach(ChallengeCardData challengeCard in UserData.Instance.ChallengeUserCards.Values)
		{
			_ChallengeCard userChallengeCard = new _ChallengeCard();
			userChallengeCard.nIdx = challengeCard.Idx;
			userChallengeCard.nPlayerCardInfoIdx = challengeCard.CardInfoIdx;
			userChallengeCard.nHP = challengeCard.HP;
			userChallengeCard.nSP = challengeCard.SP;
			userChallengeCards.Add(userChallengeCard);
		}

		// 도전모드 기록 생성
		LoadingSpinner.Instance.Show();
		// The mission loads only after the server confirms this update; a failed result shows a
		// network error popup instead.
		NetworkManager.ChallengeUpdate(challengeInfoKey,
		                               stageIdx,
		                               waveIdx,
		                               UserData.Instance.ChallengeBestScore,
		                               UserData.Instance.ChallengeScores,
		                               userChallengeCards,
		                               delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();

			// Any other protocol type is ignored; the spinner is already hidden.
			if (p is MSGSM_ChallengeMissionUpdate == false)
			{
				return;
			}

			MSGSM_ChallengeMissionUpdate msg = p as MSGSM_ChallengeMissionUpdate;

			if (!msg.MSGHeader.bResult)
			{
				// 기록 갱신 실패
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title),
				                              LanguageData.UIString(LanguageKey.GameStart_NetworkError_Desc));
				return;
			}
			else
			{
				MissionInfozData missionData = GameData.missions.GetChallengeMission(stageIdx, missionIdx);
				if (missionData != null)
				{
					ResourceManager.Instance.LoadMission(missionData.nIdx);
				}
			}

		});
	}
}
