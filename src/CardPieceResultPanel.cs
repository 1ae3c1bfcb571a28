/*
 * Shows the outcome of a card-piece draw. InitInfo stores a single card in static state, and
 * ShowPanel later reads it. ShowPanel locks the main-menu tabs and user info, calls Init to reset
 * the visuals, then starts Anim2. Anim2 plays the card effect, fills bigCardItem from the stored
 * card and hands off to ShowResultCards. ShowResultCards reveals either the big card or the
 * current grid item, depending on the card count. HidePanel undoes the menu and user-info changes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardPieceResultPanel : BasePanel
{
	 
	/// <summary>
	/// Static, so it outlives the panel. InitInfo must fill it before ShowPanel, because Anim2
	/// reads element 0.
	/// </summary>
	private static List<_PlayerCard> playerCards = new List<_PlayerCard>();
	/// <summary>
	/// Cleared back to false in HidePanel.
	/// </summary>
	private static bool GachaForGift = false; 

	private static List<_PlayerCard> cards = new List<_PlayerCard>();
	private static SecretCardResultPanel instance = null;
	public static SecretCardResultPanel Instance
	{
		get
		{
			return instance;
		}
		private set
		{
		}
	}

	public override void ShowPanel()
	{
		CardInfoPanel.GachaResultCheck = true;
		base.ShowPanel();
		MainMenuPanelManager.Instance.EnableTabBtns(false);

		MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		UserInfoUI.Instance.SetEnable(false);

		// Must run before Anim2, since it hides the effect and big card and resets showCardIdx to
		// 0.
		Init();

		StartCoroutine(Anim2());
	}

	public override void HidePanel()
	{
		CardInfoPanel.SkipBtnCheck = false;
		base.HidePanel();
		MainMenuPanelManager.Instance.EnableTabBtns(true);

		UserInfoUI.Instance.SetEnable(true);
		GachaForGift = false;
	}

	public GameObject step2;
	public UISprite BallCover;
	public UISprite BallBase;
	public GameObject stickAnchor;
	public GameObject textAnim;
	public GameObject effCardAnim;
	public GameObject resultCards;
	public GameObject[] cardItems;
	public UISprite eff_card2, eff_card3;
	public TweenScale tweenScale1;
	public TweenAlpha tweenAlpha1;
	public TweenRotation tweenRotation1;
	public TweenAlpha tweenAlpha2;
	public TweenScale tweenScale2;
	public GameObject backBtn;

	private bool stickOn = false;
	private Vector3 anchorBase = new Vector3(0.0f, 0.0f, 0.0f);
	private float anchorCut = -140.0f;
	private float anchorMin = -155.0f;
	private int showCardIdx = 0;
	private bool touchNow = false;
	private Camera CameraForInput;

	private float touchStartY = 0.0f;

	public AudioClip leverClip;
	public AudioClip handDownClip;
	public AudioClip handGrapClip;
	public AudioClip waitCharClip;
	public AudioClip endClip;
	public AudioClip rareEndClip;

	public float timeDisplayBigCard = 0.44f;
	/// <summary>
	/// Scales the 0.3-second pause before each reveal. For example, 0.5 gives 0.15 seconds.
	/// </summary>
	private float skipTime = 1f;
	/// <summary>
	/// Playback speed applied to the GachaResult_Eleven_CardOpen clip after it starts.
	/// </summary>
	private float skipTime_Anime = 1f;

	public UILabel backBtnLabel;
	public BigPlayingCardItem bigCardItem;
	public string spriteNameNomalCard = "eff_Gachya_card1";
	public string spriteNameRareCard = "eff_Gachya_card2";
	private float anchorMax;
	private float uiHeight = 960.0f;
	private static readonly string charShowAnimName = "GachaResult_Character_Show";
	private static readonly string charHideAnimName = "GachaResult_Character_Hide";

	/// <summary>
	/// Returns flags and child objects to their hidden starting state.
	/// </summary>
	private void Reset()
	{
		this.stickOn = false;
		this.touchNow = false;
		this.step2.SetActive(false);
		this.backBtn.SetActive(false);
		this.textAnim.SetActive(false);
		this.effCardAnim.SetActive(false);
	}

	protected override void Start()
	{
	}

	private void ResetHand()
	{
	}

	public static void InitUserCards()
	{
	}


	private IEnumerator Anim()
	{
		stickOn = true;
		yield return null;


	}

	private IEnumerator Anim2()
	{
		effCardAnim.SetActive(true);
		effCardAnim.animation.Play();
		// The big card is filled only after this delay, while the effect animation keeps running.
		yield return new WaitForSeconds(timeDisplayBigCard);
		bigCardItem.Init(-1, GameData.playingCards.GetPlayingCard(CardPieceResultPanel.playerCards[0].nPlayerCardInfoIdx), 0);
		bigCardItem.IsLongTouch(false);
		bigCardItem.gameObject.SetActive(true);
		// Polls once per frame until the effect clip ends, then hands off to ShowResultCards.
		while (effCardAnim.animation.isPlaying == true)
		{
			yield return null;
		}

		effCardAnim.SetActive(false);
		StartCoroutine(ShowResultCards());
		yield return null;
	}

	private IEnumerator ShowResultCards()
	{
		// Runs when every card has been shown. The activeSelf check means the 0.3-second wait and
		// the long-touch enabling happen only the first time.
		if (showCardIdx >= playerCards.Count)
		{
			if (backBtn.activeSelf == false)
			{
				yield return new WaitForSeconds(0.3f);
				backBtn.SetActive(true);

				for (int i = 0; i < cardItems.Length; i++)
				{
					PlayingCardItem card = cardItems[i].GetComponentInChildren<PlayingCardItem>();
					if (card != null)
						card.IsLongTouch(true);
				}
				bigCardItem.IsLongTouch(true);
			}

			MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
			yield break;
		}

		// A single card uses the big card view and its star animation instead of the grid items.
		if (playerCards.Count == 1)
		{
			CardInfoPanel.GachaResultCheck = false;
			BigPlayingCardItem card = bigCardItem;
			if (card.CardData != null)
			{
				yield return new WaitForSeconds(0.3f * skipTime);
				backBtn.gameObject.SetActive(true);
				// Holds the reveal while the menu manager reports a lock.
				while (MainMenuPanelManager.Instance.IsLock == true)
				{
					yield return null;
				}
				card.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);

				card.PlayStarAnimation();
				while (card.isStarAnimationPlay)
				{
					yield return null;
				}
			}
		}
		else
		{
			// Takes the PlayingCardItem child of the current slot. If the slot has none, the
			// routine stops.
			PlayingCardItem card = cardItems[showCardIdx].GetComponentInChildren<PlayingCardItem>();
			if (card == null)
				yield break;

			if (card.CardData != null)
			{
				yield return new WaitForSeconds(0.3f * skipTime);
				while (MainMenuPanelManager.Instance.IsLock == true)
				{
					yield return null;
				}

				cardItems[showCardIdx].animation.Play();
				// Set after Play so the speed applies to the running clip. A value of 1 plays it
				// at normal speed.
				cardItems[showCardIdx].animation["GachaResult_Eleven_CardOpen"].speed = skipTime_Anime;
				while (cardItems[showCardIdx].animation.isPlaying == true)
				{
					yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Replaces any earlier contents, so the list always holds exactly this one card.
	/// </summary>
	public static void InitInfo(_PlayerCard card)
	{
		CardPieceResultPanel.playerCards.Clear();
		CardPieceResultPanel.playerCards.Add(card);
	}

	private void Init()
	{
		this.Reset();
		backBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
		effCardAnim.animation.Stop();
		bigCardItem.gameObject.SetActive(false);
		showCardIdx = 0;

		// Reads the static cards list, not playerCards, and does nothing when that list is empty.
		if (cards.Count >= 1)
		{
			SetInfo(CardPieceResultPanel.cards[0].nPlayerCardInfoIdx);
		}
	}

	private void SetInfo(int idx)
	{
		PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(idx);
		
	}

	protected override void Update()
	{
	}

	public void OnClickBackBtn()
	{
		// Returns to the previous panel through the menu manager.
		MainMenuPanelManager.Instance.ChangePrevPanel();
	}

	public void OnFinishEff()
	{
	}
}
