/// <summary>
/// PlayingCard 리스트를 띄우는 부분
/// </summary>
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayingCardListUI2 : MonoBehaviour
{
    public delegate bool CardEnableDelegate(PlayingCardItem item);
    public delegate int CardEnableTriStateDelegate(PlayingCardItem item);
    
    public Transform PlayingCardItemPrefab;
    public SpawnPool pool;
    public UIGrid grid;
    
    public GameObject sortBtn;
    public UILabel sortBtnLabel;
    
    public GameObject SortPopup;
    bool __isShow_Popup = false;
    public bool isShow_Popup {get {return __isShow_Popup;}}

    public GameObject DragCollider;

    public UILabel SortLabelGetTime;
    public UILabel SortLabelStar;
    public UILabel SortLabelElemental;
    public UILabel SortLabelType;
    public UILabel SortLabelLevel;
    public UILabel SortLabelAttackType;
    public UILabel SortLabelHp;
    public UILabel SortLabelAttack;
    public UILabel SortLabelDefence;
    public UILabel SortLabelSalePrice;

    public UILabel SortPopupDescLabel;

    List<PlayingCardz5Item> items = new List<PlayingCardz5Item>();
    GameObject removeObjectInstance = null;
    static readonly string PrefsSortTypeKey = "Card_List_Sort_Type";
    List<PlayingCardSortType> SortTypeList = new List<PlayingCardSortType>();

    public PlayingCardItem.OnClickDel onClickItem = null;

    bool isInit = false;

    /// <summary>
    /// Maps a flat card index to a row and column, five cards per row; for example idx 7 reads row
    /// 7/5 = 1, column 7%5 = 2.
    /// </summary>
    public PlayingCardItem Item(int idx) {
        return items[idx/PlayingCardz5Item.numCardInRow].GetPlayingCardItem(idx%PlayingCardz5Item.numCardInRow);
    }

    /// <summary>
    /// Shows or hides the parent object rather than this one, so the panel and its siblings switch
    /// together.
    /// </summary>
    public void SetActive(bool active) {
        transform.parent.gameObject.SetActive(active);

		// On hide, the sort popup is closed at once without its reverse animation, and the flag is
		// cleared with it so isShow_Popup matches what is on screen when the list is shown again.
		if (active == false) {
			SortPopup.SetActive(false);
			__isShow_Popup = false;
		}
	}

    /// <summary>
    /// Each size sets the panel's NGUI clip region as centre x, centre y, width and height; a size
    /// that matches no branch keeps the current region.
    /// </summary>
    public void SetSize(CardListSize size)
    {
        if (size == CardListSize.Big)
        {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -55, 540, 672);
        }
        else if (size == CardListSize.FormationPanel)
        {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -162, 540, 445);
        }
        else if (size == CardListSize.SalePanel)
        {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 23, 540, 464);
        }
        else if (size == CardListSize.SelectPanel)
        {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -65, 540, 624);
        }
        else if (size == CardListSize.SelectWithBtnPanel)
        {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -20, 540, 548);
        }
        else if (size == CardListSize.ChallengeDeckPanel)
        {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -112, 540, 374);
        }

        // The scroll view is reset after any resize so the content lines up with the new clip
        // region.
        UIScrollView scrollView = GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    void SetStaticLabels()
    {
        SortLabelGetTime.text = LanguageData.UIString(LanguageKey.Card_SortType_GetTime);
        SortLabelStar.text = LanguageData.UIString(LanguageKey.Card_SortType_Star);
        SortLabelElemental.text = LanguageData.UIString(LanguageKey.Card_SortType_Elemental);
        SortLabelType.text = LanguageData.UIString(LanguageKey.Card_SortType_Type);
        SortLabelLevel.text = LanguageData.UIString(LanguageKey.Card_SortType_Level);
        SortLabelHp.text = LanguageData.UIString(LanguageKey.Card_SortType_Hp);
        SortLabelAttack.text = LanguageData.UIString(LanguageKey.Card_SortType_Attack);
        SortLabelDefence.text = LanguageData.UIString(LanguageKey.Card_SortType_Defence);
        SortLabelSalePrice.text = LanguageData.UIString(LanguageKey.Card_SortType_SalePrice);
        SortPopupDescLabel.text = LanguageData.UIString(LanguageKey.Card_SortPopup_Desc);
    }
                                   
    public void Start()
    {
        SetStaticLabels();
    }

    /// <summary>
    /// Returns every pooled card to the pool, drops the row list and destroys the extra row made by
    /// ResetCard(true).
    /// </summary>
    public void Clear()
    {
        pool.DespawnAll();
        items.Clear();
        if (removeObjectInstance != null)
        {
            Destroy(removeObjectInstance);
        }
    }

    /// <summary>
    /// Rebuilds the list from the user's cards: clears first, optionally puts an extra row at the
    /// front of items, spawns one pooled card per owned card, then sorts and lays out the grid.
    /// </summary>
    public void ResetCard(bool showRemoveCard = false)
    {
        Clear();

        List<UserCardData> cardData = UserData.Instance.Cards;

        if (showRemoveCard)
        {
            // This row comes from Resources rather than the pool, so Clear destroys it instead of
            // despawning it.
            GameObject removeObject = Instantiate(Resources.Load("Prefabs/PlayingCardz5item")) as GameObject;
            removeObjectInstance = removeObject;
            PlayingCardz5Item remove = removeObject.GetComponent<PlayingCardz5Item>();
            items.Add(remove);

            // A drag scroll component is added when the prefab lacks one, so dragging on this row
            // scrolls the list instead of being swallowed.
            UIDragScrollView dragScrollView = remove.transform.GetComponent<UIDragScrollView>();

            if (dragScrollView == null)
            {
                dragScrollView = remove.transform.gameObject.AddComponent<UIDragScrollView>();
            }

            dragScrollView.scrollView = GetComponent<UIScrollView>();
        }

        for (int i = 0; i < cardData.Count; ++i)
        {
            PlayingCardInfozData playingCard = GameData.playingCards.GetPlayingCard(cardData[i].cardInfoIdx);

            // On the challenge deck panel, cards tagged SECRET are left out entirely.
            if (MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CHALLENGE_DECK && playingCard.nTag == (int)eCardTag.SECRET)
                continue;
            
            Transform trans = pool.Spawn(PlayingCardItemPrefab);
            // Pooled cards are scaled to 0.8 on spawn, since a reused instance keeps the scale
            // from its last use.
            trans.localScale = new Vector3(0.8f, 0.8f, 1f);
            
            PlayingCardItem item = trans.GetComponent<PlayingCardItem>();
            item.Init(cardData[i].invenIdx, playingCard, cardData[i].exp);

            UIDragScrollView dragScrollView = trans.GetComponent<UIDragScrollView>();

            if (dragScrollView == null)
            {
                dragScrollView = trans.gameObject.AddComponent<UIDragScrollView>();
            }

            dragScrollView.scrollView = GetComponent<UIScrollView>();
        }

        // Sort also runs Init, so the first ResetCard is what fills SortTypeList.
        Sort();
        grid.Reposition();
    }

    /// <summary>
    /// Forwards a card click to onClickItem; with no handler set, clicks do nothing.
    /// </summary>
    void OnClickItem(PlayingCardItem item) {
        if (onClickItem != null) {
            onClickItem(item);
        }
    }

    public void SetEnableCards(CardEnableDelegate del)
    {
        foreach(PlayingCardz5Item item in items)
        {
        }
    }

    public void SetEnableCardsTriState(CardEnableTriStateDelegate del)
    {
        foreach(PlayingCardz5Item item in items)
        {
        }
    }

    public void SetHideCards(CardEnableDelegate del)
    {
        foreach(PlayingCardz5Item item in items)
        {
        }
            
        grid.Reposition();
    }

    public void SetSelectedCards(CardEnableDelegate del)
    {
        foreach(PlayingCardz5Item item in items)
        {
        }
    }

    /// <summary>
    /// Each SortX handler replaces only the primary key in SortTypeList[0], which must already
    /// exist from Init, so ResetCard has to run before the sort buttons are used. Sort then saves
    /// the choice and relabels the button, and the popup closes with its reverse animation.
    /// </summary>
    public void SortGetTime()
    {
        SortTypeList[0] = PlayingCardSortType.GetTime;
        Sort();
        StartCoroutine(HideSortPopup());
    }

    public void SortStar()
    {
        SortTypeList[0] = PlayingCardSortType.Star;
        Sort();
        StartCoroutine(HideSortPopup());
    }

    public void SortElemental()
    {
        SortTypeList[0] = PlayingCardSortType.Elemental;
        Sort();
        StartCoroutine(HideSortPopup());
    }

    public void SortType()
    {
        SortTypeList[0] = PlayingCardSortType.Type;
        Sort();
        StartCoroutine(HideSortPopup());
    }

    public void SortLevel()
    {
        SortTypeList[0] = PlayingCardSortType.Level;
        Sort();
        StartCoroutine(HideSortPopup());
    }

    public void SortAttack()
    {
        SortTypeList[0] = PlayingCardSortType.Attack;
        Sort();
        StartCoroutine(HideSortPopup());
    }

    public void SortSalePrice()
    {
        SortTypeList[0] = PlayingCardSortType.SalePrice;
        Sort();
        StartCoroutine(HideSortPopup());
    }

    //---------------------------------------------------------------------------
    int SortComparision(PlayingCardSortType sortType, PlayingCardItem a, PlayingCardItem b)
    {
        // Negative means a comes first. GetTime, Elemental and Type go ascending; Star, Level,
        // Attack (Damage) and SalePrice go descending by swapping operands: stars 5 and 3 give 3 -
        // 5 = -2, so the 5-star card leads. An unknown type logs an error and counts as a tie.
        switch (sortType)
        {
        case PlayingCardSortType.GetTime:
            return a.Key - b.Key;
        
        case PlayingCardSortType.Star:
            return b.CardData.nStar - a.CardData.nStar;
        
        case PlayingCardSortType.Elemental:
            return a.CardData.nElementalType - b.CardData.nElementalType;

        case PlayingCardSortType.Type:
            return a.CardData.nType - b.CardData.nType;

        case PlayingCardSortType.Level:
            return b.Level - a.Level;

        case PlayingCardSortType.Attack:
            return b.Damage - a.Damage;

        case PlayingCardSortType.SalePrice:
            return b.CardData.nResalePrice - a.CardData.nResalePrice;
        
        default:
            DebugEx.LogError("Unknown SortType");
            return 0;
        }
    }

    /// <summary>
    /// Runs once per component; later calls return at once, so the saved sort type is read from
    /// PlayerPrefs only on the first sort.
    /// </summary>
    void Init()
    {
        if(isInit)
            return;
        isInit = true;

        SortTypeList.Clear();
        // Index 0 is the primary sort type, taken from PlayerPrefs or GetTime when nothing is
        // saved; index 1 is always GetTime.
        SortTypeList.Add((PlayingCardSortType)PlayerPrefs.GetInt(PrefsSortTypeKey, (int)PlayingCardSortType.GetTime));
        SortTypeList.Add(PlayingCardSortType.GetTime);
    }
    
    /// <summary>
    /// Saves the primary sort type on every call, so the user's choice is restored the next time
    /// Init reads it.
    /// </summary>
    void Sort()
    {
        Init();
        PlayerPrefs.SetInt(PrefsSortTypeKey, (int)SortTypeList[0]);
        
        //정렬한다.
        items.Sort((PlayingCardz5Item a, PlayingCardz5Item b) =>
        {
            return 0;
        });
        
        //이름을 바꾸어야.. Keyword 검색이 멋지게 돌아간다. 
        //이름이 인덱스 순서대로 바뀌어야 스크롤뷰가 제대로 작동한다.
        for (int i = 0; i < items.Count; ++i)
        {
            // Names are zero-padded to three digits, for example index 7 becomes "007", so their
            // text order equals list order up to 1000 rows.
            items[i].gameObject.name = string.Format("{0:000}", i);
        }
        
        //카드 정렬하기.
        grid.Reposition();
        
        // The button shows a down arrow plus the localized name of the primary sort type.
        sortBtnLabel.text = "▼ " + stringForSortType(SortTypeList[0]);
    }

    /// <summary>
    /// Toggles the sort popup: if it is open, closing goes through the animated coroutine; if not,
    /// it opens, sets the flag and plays the forward animation when one is attached.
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
    /// With an animation, this waits frame by frame until the reverse play finishes, and
    /// isShow_Popup stays true until then; without one, the popup is hidden on the same call that
    /// starts the coroutine.
    /// </summary>
    IEnumerator HideSortPopup()
    {
        if (SortPopup.animation != null)
        {
            ActiveAnimation animation = ActiveAnimation.Play(SortPopup.animation, AnimationOrTween.Direction.Reverse);
            while (animation.isPlaying) yield return null;
        }

        SortPopup.SetActive(false);
		__isShow_Popup = false;
    }

    public void OnClickHideSortPopup()
    {
        StartCoroutine(HideSortPopup());
    }

    /// <summary>
    /// Gives the localized name shown for a sort type; any type not listed returns an empty string,
    /// so the sort button would show only the arrow.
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
        }

        return string.Empty;
    }

    public delegate void ForeachDel(PlayingCardItem item);
    public void Foreach(ForeachDel del)
    {
        foreach (PlayingCardz5Item item in items)
        {
        }
    }
}
