/*
 * Shows the player's card inventory as a scrolling NGUI grid of pooled PlayingCardItem objects and
 * lets the player re-order it through a sort popup. ResetCard rebuilds the items from UserData,
 * then Sort orders them with a comparer built on SortComparision and repositions the grid. The
 * chosen sort type is stored in PlayerPrefs so the next rebuild reuses it. The Sort* button
 * handlers put one type into SortTypeList, close the popup and call Sort, which uses that list and
 * then clears it. SetSize picks a clip rectangle per layout, and LateUpdate re-applies it and the
 * drag collider position every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayingCardListUI : MonoBehaviour
{
	/// <summary>
	/// Maps a sort type to its localized caption for the sort button; any value outside the nine
	/// listed cases yields an empty string.
	/// </summary>
	public static string stringForSortType(PlayingCardSortType sortType)
	{
		switch (sortType)
		{
			case PlayingCardSortType.GetTime:
				return LanguageData.UIString(LanguageKey.Card_SortType_GetTime);
			case PlayingCardSortType.Star:
				return LanguageData.UIString(LanguageKey.Card_SortType_Star);
			case PlayingCardSortType.Elemental:
				return LanguageData.UIString(LanguageKey.Card_SortType_Elemental);
			case PlayingCardSortType.Type:
				return LanguageData.UIString(LanguageKey.Card_SortType_Type);
			case PlayingCardSortType.Level:
				return LanguageData.UIString(LanguageKey.Card_SortType_Level);
			case PlayingCardSortType.Attack:
				return LanguageData.UIString(LanguageKey.Card_SortType_Attack);
			case PlayingCardSortType.SalePrice:
				return LanguageData.UIString(LanguageKey.Card_SortType_SalePrice);
			case PlayingCardSortType.EnchantExp:
				return LanguageData.UIString(LanguageKey.Card_SortType_EnchantExp);
			case PlayingCardSortType.Locking:
				return LanguageData.UIString(LanguageKey.Card_SortType_Locking);
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Prefab spawned from pool once per card row; ResetCard scales each spawned instance to 0.8.
	/// </summary>
	public Transform PlayingCardItemPrefab;

	public SpawnPool pool;

	public UIGrid grid;

	public GameObject sortBtn;

	public UILabel sortBtnLabel;

	public GameObject SortPopup;

	/// <summary>
	/// Backing flag for isShow_Popup; set when the popup opens and cleared when it is hidden or
	/// when the list is deactivated.
	/// </summary>
	private bool __isShow_Popup;

	public GameObject DragCollider;

	[HideInInspector]
	public UIPanel panel;

	/// <summary>
	/// Spawned items in display order; Sort reorders it in place, and Item and the delegate helpers
	/// index into it.
	/// </summary>
	private List<PlayingCardItem> items = new List<PlayingCardItem>();

	/// <summary>
	/// Sort keys applied in priority order by the comparer in Sort. Sort clears it after use, so
	/// between sorts it is normally empty and the next Sort falls back to the saved preference.
	/// </summary>
	private List<PlayingCardSortType> SortTypeList = new List<PlayingCardSortType>();

	/// <summary>
	/// Guards Init so the saved preference is loaded into SortTypeList only once per component.
	/// </summary>
	bool isInit = false;

	/// <summary>
	/// Drag collider position and clip rectangle captured by SetSize and re-imposed by LateUpdate;
	/// both start as zero vectors.
	/// </summary>
	private Vector3 posDrag = default(Vector3);

	private Vector4 clipRegion = default(Vector4);
	/// <summary>
	/// PlayerPrefs key under which the last used sort type is stored as an int.
	/// </summary>
	private static readonly string PrefsSortTypeKey = "Card_List_Sort_Type";

	#region Sort Lables

	public UILabel SortLabelGetTime;

	public UILabel SortLabelStar;

	public UILabel SortLabelElemental;

	public UILabel SortLabelType;

	public UILabel SortLabelLevel;

	public UILabel SortLabelHp;

	public UILabel SortLabelAttack;

	public UILabel SortLabelSalePrice;

	public UILabel SortLabelEnchantExp;

	public UILabel SortLabelLocking;

	public UILabel SortPopupDescLabel;

	#endregion

	public PlayingCardItem.OnClickDel onClickItem;
	
	#region Property

	public bool isShow_Popup
	{
		get
		{
			return __isShow_Popup;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Returns the item at the given display position; an index outside items throws from the list
	/// indexer.
	/// </summary>
	public PlayingCardItem Item(int idx)
	{
		return items[idx];
	}

	/// <summary>
	/// Shows or hides the parent object rather than this one. Hiding also closes the sort popup at
	/// once, without the reverse animation, so the popup is not still open when the list reappears.
	/// </summary>
	public void SetActive(bool active)
	{
		transform.parent.gameObject.SetActive(active);
		if (!active)
		{
			SortPopup.SetActive(false);
			__isShow_Popup = false;
		}
	}

	/// <summary>
	/// Chooses the panel clip rectangle for a layout, in NGUI's (center x, center y, width, height)
	/// form, and records it with the current drag collider position so LateUpdate can keep both
	/// fixed. A size matched by no branch leaves the existing clip region in place and records that
	/// one. The scroll view is then reset against the new area.
	/// </summary>
	public void SetSize(CardListSize size)
	{
		if (DragCollider != null)
		{
			posDrag.x = DragCollider.transform.localPosition.x;
			posDrag.y = DragCollider.transform.localPosition.y;
			posDrag.z = DragCollider.transform.localPosition.z;
		}

		// SetSize can run before Start, so the panel is fetched here if Start has not yet assigned
		// it.
		if (panel == null)
		{
			panel = GetComponent<UIPanel>();
		}

		if (size == CardListSize.Default)
		{
			panel.baseClipRegion = new Vector4(0, -55, 540, 672);
		}
		else if (size == CardListSize.FormationPanel)
		{
			panel.baseClipRegion = new Vector4(0, -162, 540, 445);
		}
		else if (size == CardListSize.SalePanel)
		{
			panel.baseClipRegion = new Vector4(0, 23, 540, 464);
		}
		else if (size == CardListSize.SelectPanel)
		{
			panel.baseClipRegion = new Vector4(0, -65, 540, 624);
		}
		else if (size == CardListSize.SelectWithBtnPanel)
		{
			panel.baseClipRegion = new Vector4(0, -20, 540, 548);
		}
		else if (size == CardListSize.ChallengeDeckPanel)
		{
			panel.baseClipRegion = new Vector4(0, -112, 540, 374);
		}

		clipRegion.x = panel.baseClipRegion.x;
		clipRegion.y = panel.baseClipRegion.y;
		clipRegion.z = panel.baseClipRegion.z;
		clipRegion.w = panel.baseClipRegion.w;

		GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// Fills the popup's fixed labels from the localization table; called once from Start.
	/// </summary>
	void SetStaticLabels()
	{
		SortLabelGetTime.text = LanguageData.UIString(LanguageKey.Card_SortType_GetTime);
		SortLabelStar.text = LanguageData.UIString(LanguageKey.Card_SortType_Star);
		SortLabelElemental.text = LanguageData.UIString(LanguageKey.Card_SortType_Elemental);
		SortLabelType.text = LanguageData.UIString(LanguageKey.Card_SortType_Type);
		SortLabelLevel.text = LanguageData.UIString(LanguageKey.Card_SortType_Level);
		SortLabelAttack.text = LanguageData.UIString(LanguageKey.Card_SortType_Attack);
		SortLabelSalePrice.text = LanguageData.UIString(LanguageKey.Card_SortType_SalePrice);
		SortLabelEnchantExp.text = LanguageData.UIString(LanguageKey.Card_SortType_EnchantExp);
		SortLabelLocking.text = LanguageData.UIString(LanguageKey.Card_SortType_Locking);

		SortPopupDescLabel.text = LanguageData.UIString(LanguageKey.Card_SortPopup_Desc);
	}

	public void Start()
	{
		SetStaticLabels();
		panel = GetComponent<UIPanel>();
	}

	/// <summary>
	/// Every frame, writes back the drag collider position and clip rectangle stored by SetSize,
	/// undoing any change made to them elsewhere. Until SetSize runs, the stored values are zero
	/// and are applied as such.
	/// </summary>
	public void LateUpdate()
	{
		if (DragCollider != null)
		{
			DragCollider.transform.localPosition = posDrag;
		}

		if (panel != null)
		{
			panel.baseClipRegion = clipRegion;
		}
	}

	/// <summary>
	/// Returns every spawned item to the pool and forgets them, without touching the sort state.
	/// </summary>
	public void Clear()
	{
		pool.DespawnAll();
		items.Clear();
	}

	/// <summary>
	/// Rebuilds the whole list from UserData: despawns old items, optionally adds a single removal
	/// entry, spawns one item per listed card, then sorts and repositions. Each item's click goes
	/// through OnClickItem, so whatever handler is in onClickItem at click time is used.
	/// </summary>
	public void ResetCard(bool showRemoveCard = false)
	{
		pool.DespawnAll();
		items.Clear();

		var cardList = UserData.Instance.Cards;

		if (showRemoveCard)
		{
			// The removal entry uses InitRemove instead of card data; the comparer in Sort keeps
			// it ahead of all real cards.
			var t = pool.Spawn(PlayingCardItemPrefab);
			t.localScale = new Vector3(0.8f, 0.8f, 1f);
			var item = t.GetComponent<PlayingCardItem>();
			item.InitRemove();
			item.SetEnable(true);
			item.SetSelected(false);
			item.SetDead(false);

			item.onClickDel = OnClickItem;

			items.Add(item);

			// drag scroll view 
			UIDragScrollView dsv = t.GetComponent<UIDragScrollView>();
			if (dsv == null)
			{
				dsv = t.gameObject.AddComponent<UIDragScrollView>();
			}
			// Pooled instances may already carry the component from an earlier spawn, so it is
			// added only when missing; the scroll view link is set every time.
			dsv.scrollView = GetComponent<UIScrollView>();
		}

		for (int i = 0; i < cardList.Count; ++i)
		{
			var cardInfo = GameData.playingCards.GetPlayingCard(cardList[i].cardInfoIdx);

			// Cards tagged SECRET are skipped only while the challenge deck panel is current; on
			// every other panel all owned cards are listed.
			if (MainMenuPanelManager.Instance.CurrentPanel != PanelNames.PANEL_CHALLENGE_DECK || cardInfo.nTag != (int)eCardTag.SECRET)
			{
				var t = pool.Spawn(PlayingCardItemPrefab);
				t.localScale = new Vector3(0.8f, 0.8f, 1f);
				var item = t.GetComponent<PlayingCardItem>();
				item.Init(cardList[i].invenIdx, cardInfo, cardList[i].exp, cardList[i].locking);
				item.SetEnable(true);
				item.SetSelected(false);
				item.SetDead(false);

				item.onClickDel = OnClickItem;

				items.Add(item);

				// drag scroll view 
				UIDragScrollView dsv = t.GetComponent<UIDragScrollView>();
				if (dsv == null)
				{
					dsv = t.gameObject.AddComponent<UIDragScrollView>();
				}
				dsv.scrollView = GetComponent<UIScrollView>();
			}
		}

		// SortTypeList is empty here, so Sort reloads the saved sort type.
		Sort();
		grid.Reposition();
	}

	/// <summary>
	/// Forwards item clicks to the external handler, doing nothing when none is set.
	/// </summary>
	private void OnClickItem(PlayingCardItem item)
	{
		if (onClickItem != null)
		{
			onClickItem.Invoke(item);
		}
	}

	/// <summary>
	/// Sets each item's enabled state from the predicate, called once per item in display order.
	/// </summary>
	public void SetEnableCards(CardEnableDelegate del)
	{
		for (int i = 0; i < items.Count; ++i)
		{
			items[i].SetEnable(del(items[i]));
		}
	}

	/// <summary>
	/// Like SetEnableCards, but the callback returns an int state that is passed straight to
	/// SetEnableTriState.
	/// </summary>
	public void SetEnableCardsTriState(CardEnableTriStateDelegate del)
	{
		for (int i = 0; i < items.Count; ++i)
		{
			items[i].SetEnableTriState(del(items[i]));
		}
	}

	/// <summary>
	/// Deactivates items for which the predicate returns true and repositions the grid over the
	/// rest. It never reactivates items, and a later Sort sets every item active again, so hiding
	/// has to be reapplied after sorting.
	/// </summary>
	public void SetHideCards(CardEnableDelegate del)
	{
		for (int i = 0; i < items.Count; ++i)
		{
			if (del(items[i]) == true)
			{
				items[i].gameObject.SetActive(false);
			}
		}
		grid.Reposition();
	}

	/// <summary>
	/// Marks each item selected or not according to the predicate.
	/// </summary>
	public void SetSelectedCards(CardEnableDelegate del)
	{
		for (int i = 0; i < items.Count; ++i)
		{
			items[i].SetSelected(del(items[i]));
		}
	}

	/// <summary>
	/// Each Sort* handler makes one type the sole key, starts closing the popup and re-sorts.
	/// StartCoroutine runs HideSortPopup up to its first yield immediately, so it sees the
	/// non-empty SortTypeList and deactivates the items before Sort turns them back on.
	/// </summary>
	public void SortGetTime()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.GetTime);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortStar()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Star);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortElemental()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Elemental);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortType()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Type);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortLevel()
	{
        SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Level);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortAttack()
	{
        SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Attack);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortSalePrice()
	{
        SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.SalePrice);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortEnchantExp()
	{
        SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.EnchantExp);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortLocking()
	{
        SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Locking);
		StartCoroutine(HideSortPopup());
		Sort();
	}

	/// <summary>
	/// Compares two items for one sort type, negative when a should come first. Each case has a
	/// main key followed by tie-breakers: descending keys compute b minus a, ascending ones a minus
	/// b, and the last tie-break is Key ascending. Unknown types log an error and report equal.
	/// </summary>
	private int SortComparision(PlayingCardSortType sortType, PlayingCardItem a, PlayingCardItem b)
	{
		int result = 0;
		switch (sortType)
		{
			case PlayingCardSortType.GetTime:
				{
					result = a.Key - b.Key;
					break;
				}
			// Higher star first, then higher sub-star, lower elemental type, higher level, lower
			// Key. Example: a.nStar 5 and b.nStar 3 give 3 - 5 = -2, so a is placed before b.
			case PlayingCardSortType.Star:
				{
					if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			case PlayingCardSortType.Elemental:
				{
					if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			case PlayingCardSortType.Type:
				{
					if (a.CardData.nType - b.CardData.nType != 0)
					{
						result = a.CardData.nType - b.CardData.nType;
					}
					else if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			case PlayingCardSortType.Level:
				{
					if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			case PlayingCardSortType.Attack:
				{
					if (b.Damage - a.Damage != 0)
					{
						result = b.Damage - a.Damage;
					}
					else if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			case PlayingCardSortType.SalePrice:
				{
					if (b.CardData.nResalePrice - a.CardData.nResalePrice != 0)
					{
						result = b.CardData.nResalePrice - a.CardData.nResalePrice;
					}
					else if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			case PlayingCardSortType.EnchantExp:
				{
					if (b.CardData.nExp - a.CardData.nExp != 0)
					{
						result = b.CardData.nExp - a.CardData.nExp;
					}
					else if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			// Locked items come first. Because bools cannot be subtracted, -1 or 1 is returned
			// directly, and then the same tie-breakers as the other cases apply.
			case PlayingCardSortType.Locking:
				{
					if (a.Locking != b.Locking)
					{
						if (a.Locking == true)
						{
							result = -1;
						}
						else
						{
							result = 1;
						}
					}
					else if (a.CardData.nElementalType - b.CardData.nElementalType != 0)
					{
						result = a.CardData.nElementalType - b.CardData.nElementalType;
					}
					else if (b.CardData.nStar - a.CardData.nStar != 0)
					{
						result = b.CardData.nStar - a.CardData.nStar;
					}
					else if (b.CardData.nSubStar - a.CardData.nSubStar != 0)
					{
						result = b.CardData.nSubStar - a.CardData.nSubStar;
					}
					else if (b.Level - a.Level != 0)
					{
						result = b.Level - a.Level;
					}
					else
					{
						result = a.Key - b.Key;
					}
					break;
				}
			default:
				{
					DebugEx.LogError("Unknown SortType");
					result = 0;
					break;
				}
		}
		return result;
	}

	/// <summary>
	/// Loads the saved sort type, or GetTime when none is stored, into SortTypeList the first time
	/// a sort happens.
	/// </summary>
	void Init()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;

		SortTypeList.Clear();
		SortTypeList.Add((PlayingCardSortType)PlayerPrefs.GetInt(PrefsSortTypeKey, (int)PlayingCardSortType.GetTime));
	}

	/// <summary>
	/// Sorts items by SortTypeList and saves its first entry as the new preference. It then
	/// renames, reactivates and repositions every item and updates the button caption. The list is
	/// cleared at the end, so a later call without a new choice falls back to PlayerPrefs.
	/// </summary>
	void Sort()
	{
		Init();

		if (SortTypeList.Count < 1)
		{
			PlayingCardSortType sortType = (PlayingCardSortType)PlayerPrefs.GetInt(PrefsSortTypeKey, (int)PlayingCardSortType.GetTime);
			SortTypeList.Add(sortType);
		}

		// Saved before sorting, so the choice survives into the next session.
		PlayerPrefs.SetInt(PrefsSortTypeKey, (int)SortTypeList[0]);

		items.Sort(delegate(PlayingCardItem a, PlayingCardItem b)
		{
			// The removal entry always sorts first: the value 1000 only needs the right sign, and
			// two removal entries compare equal.
			if (a.IsRemove)
			{
				return b.IsRemove ? 0 : -1000;
			}

			if (b.IsRemove)
			{
				return 1000;
			}

			// Later types in SortTypeList act as tie-breakers when an earlier type reports
			// equality.
			for (int i = 0; i < SortTypeList.Count; ++i)
			{
				int r = SortComparision(SortTypeList[i], a, b);
				if (r != 0)
				{
					return r;
				}
			}

			return 0;
		});

		for (int i = 0; i < items.Count; ++i)
		{
			// Zero-padded index names keep name order equal to list order, e.g. position 7 becomes
			// "007" and comes before "012".
			items[i].name = string.Format("{0:000}", i);
			items[i].SetSortType(SortTypeList[0]);
			// Reactivates every item, including ones that HideSortPopup or SetHideCards turned
			// off.
			items[i].gameObject.SetActive(true);
		}

		grid.repositionNow = true;
		grid.Reposition();

		sortBtnLabel.text = stringForSortType(SortTypeList[0]);

		SortTypeList.Clear();
	}

	/// <summary>
	/// Toggles the sort popup: closes it with the reverse animation when open, otherwise opens it
	/// and plays the forward animation if one exists.
	/// </summary>
	public void ShowSortPopup()
	{
		if (SortPopup.activeSelf)
		{
			StartCoroutine(HideSortPopup());
		}
		else
		{
			SortPopup.SetActive(true);
			__isShow_Popup = true;

			if (SortPopup.animation != null)
			{
				ActiveAnimation.Play(SortPopup.animation, AnimationOrTween.Direction.Forward);
			}
		}
	}

	/// <summary>
	/// Closes the popup, waiting for the reverse animation to finish when there is one. Items are
	/// deactivated first only when a sort choice is pending, and the Sort that follows reactivates
	/// them; closing without a choice leaves them as they were. The flag is cleared only after the
	/// animation ends.
	/// </summary>
	private IEnumerator HideSortPopup()
	{
		if (SortTypeList.Count > 0)
		{
			for (int i = 0; i < items.Count; ++i)
			{
				items[i].gameObject.SetActive(false);
			}
		}

		if (SortPopup.animation != null)
		{
			ActiveAnimation anim = ActiveAnimation.Play(
				SortPopup.animation,
				AnimationOrTween.Direction.Reverse);
			// Polls at the end of each frame until the animation stops.
			while (anim.isPlaying)
			{
				yield return new WaitForEndOfFrame();
			}
		}

		SortPopup.SetActive(false);
		__isShow_Popup = false;
	}

	/// <summary>
	/// Popup close handler that keeps the current order.
	/// </summary>
	public void OnClickHideSortPopup()
	{
		StartCoroutine(HideSortPopup());
	}

	/// <summary>
	/// Calls the delegate on every item in display order.
	/// </summary>
	public void Foreach(ForeachDel del)
	{
		for (int i = 0; i < items.Count; ++i)
		{
			del(items[i]);
		}
	}
	#endregion

	/// <summary>
	/// Predicate used by the enable, hide and select helpers.
	/// </summary>
	public delegate bool CardEnableDelegate(PlayingCardItem item);

	public delegate int CardEnableTriStateDelegate(PlayingCardItem item);

	public delegate void ForeachDel(PlayingCardItem item);
}
