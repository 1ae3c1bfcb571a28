/*
 * Runs the capsule-draw result screen: a lever pull (dragged or auto-run) plays the draw
 * animations, then the drawn cards are revealed one at a time. The static entry points
 * InitResultInfo or InitInfo store the drawn card list, and ShowPanel picks a path from it. Init
 * turns that list into cardInfoz; Anim, then Update's lever handling, then Anim2 (or Anim3
 * directly for gift draws) play the sequence. ShowResultCards then steps through showCardIdx. A
 * card that is new to the static userCards snapshot, or flagged isBuddy, opens the card info
 * panel. When this panel is shown again, ShowPanel resumes the reveal at the next card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaResultPanel : BasePanel {
	public GameObject step1;
	public GameObject step2;
	
	public UISprite HandBallSprite;
	public UISprite BallCover;
	public UISprite BallBase;
	
	public GameObject stickAnchor;
	
	public GameObject ballsAnim;
	public GameObject charAnim;
	public GameObject handAnim;
	public GameObject textAnim;
	public GameObject effCardAnim;
	public GameObject resultCards;
	public GameObject[] cardItems;
	public GameObject capsuleAnim;
	public GameObject Flash;
	public GameObject backBtn;
	
	public AudioClip leverClip;
	public AudioClip handDownClip;
	public AudioClip handGrapClip;
	public AudioClip waitCharClip;
	public AudioClip endClip;
	public AudioClip rareEndClip;
	
	public UILabel backBtnLabel;
	
	public UILabel TitleLabel;
	public UILabel GirlTalk1Label;
	public UILabel GirlTalk2Label;
	public UILabel RareLabel;
	
	public BigPlayingCardItem bigCardItem;
	
	/// <summary>
	/// Snapshot of the user's card book keyed by card index, filled by InitUserCards; a drawn card
	/// missing here counts as new and is added once shown.
	/// </summary>
	private static Dictionary<int, CardBookData> userCards = new Dictionary<int, CardBookData>();
	/// <summary>
	/// Set by InitResultInfo when gachaType is 0 and cleared in HidePanel; makes ShowPanel skip the
	/// lever and hand steps.
	/// </summary>
	private static bool GachaForGift = false;
	private static List<_PlayerCard> cards = new List<_PlayerCard>();
	private bool stickOn = false;	
	/// <summary>
	/// Index of the next card ShowResultCards reveals; it survives hiding the panel so the reveal
	/// can resume where it left off.
	/// </summary>
	private int showCardIdx = 0;

	private bool touchNow = false;
	private Camera CameraForInput;
	private float touchStartY = 0f;
	/// <summary>
	/// Never assigned, so it stays 0 and the lever can only be pulled down from its base.
	/// </summary>
	private float anchorMax;

	/// <summary>
	/// Multiplies the wait before each reveal; ShowResultCards sets it to 0 once the card info
	/// panel reports a skip.
	/// </summary>
	private float skipTime = 1f;
	/// <summary>
	/// Playback speed of the card-open animation; raised to 1000 on skip so the remaining cards
	/// flip almost instantly.
	/// </summary>
	private float skipTime_Anime = 1f;
	
	private List<PlayingCardInfozData> cardInfoz = new List<PlayingCardInfozData>();

	/// <summary>
	/// Mouse heights are scaled to this many UI units so drag distance does not depend on screen
	/// resolution.
	/// </summary>
	private float uiHeight = 960;
	private Vector3 anchorBase = new Vector3(0.0f, 0, 0f);
	/// <summary>
	/// A release below this lever height counts as a pull; anchorMin is the lowest the lever can be
	/// dragged.
	/// </summary>
	private float anchorCut = -140;
	private float anchorMin = -155;
	
	private static GachaResultPanel instance = null;
	public static GachaResultPanel Instance {
		get {
			return instance;
		}
		
		private set {}
	}

    public string spriteNameNomalCard = "eff_Gachya_card1";
    public string spriteNameRareCard = "eff_Gachya_card2";

	private static readonly string charShowAnimName = "GachaResult_Character_Show";
	private static readonly string charHideAnimName = "GachaResult_Character_Hide";

	/// <summary>
	/// Chooses how to continue. A gift draw starts the capsule sequence directly. An active step1
	/// means a fresh draw that waits for the lever. Otherwise this is a return from the card info
	/// panel, so it only resumes ShowResultCards.
	/// </summary>
	public override void ShowPanel() {
		CardInfoPanel.GachaResultCheck = true;
		base.ShowPanel();
		MainMenuPanelManager.Instance.EnableTabBtns( false );
		MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
		UserInfoUI.Instance.SetEnable(false);
		
		if(GachaForGift) {
			Init();
			StartCoroutine(Anim3());
		} else if(step1.activeSelf) {
			Init();
			StartCoroutine(Anim());
		} else {
			AudioManager.Instance.stopBGM();
			StartCoroutine(ShowResultCards());
		}	
	}
	
	/// <summary>
	/// Clearing GachaForGift here keeps a gift draw from affecting the next normal draw.
	/// </summary>
	public override void HidePanel() {
		CardInfoPanel.SkipBtnCheck = false;
		base.HidePanel();
		MainMenuPanelManager.Instance.EnableTabBtns( true );
		UserInfoUI.Instance.SetEnable(true);
		GachaForGift = false;
	}
	
	/// <summary>
	/// Hides every result slot but turns its eff_card child back on so the next multi-draw shows it
	/// again; a slot without that child is left as it was.
	/// </summary>
	private void Reset(){
		foreach(GameObject item in cardItems) {
			Transform tm = item.transform.FindChild("eff_card");
	        if (tm == null) {
	            continue;
	        }
	
	        tm.gameObject.SetActive(true);
	        
			item.SetActive(false);
		}
		
		stickOn	= false;	
		touchNow = false;
		
		step1.SetActive(true);
		step2.SetActive(false);
		backBtn.SetActive(false);
		textAnim.SetActive(false);
		effCardAnim.SetActive(false);
	}
	
	protected override void Start() {
		
		GirlTalk2Label.text= LanguageData.UIString(LanguageKey.GachaResult_GirlTalk2_Label);
		RareLabel.text = LanguageData.UIString(LanguageKey.GachaResult_Rare_Label);
		
		CameraForInput = MainMenuPanelManager.Instance.panelCamera.camera;
	}
	
	private void ResetHand() {
		
	}

	/// <summary>
	/// Copies the current card books into userCards so the reveal can tell newly obtained cards
	/// from ones the user already had.
	/// </summary>
	public static void InitUserCards() {
		userCards.Clear();
		foreach (var card in UserData.Instance.CardBooks)
		{
			userCards.Add(card.Key, card.Value);
		}
    }
		
	/// <summary>
	/// Plays the ball and character intros in order, then sets stickOn, which is what lets Update
	/// start reacting to the lever.
	/// </summary>
	private IEnumerator Anim() {
		ballsAnim.animation.Play();
		while(ballsAnim.animation.isPlaying){ yield return null; }
		
		charAnim.animation.Play(charShowAnimName);
		while(charAnim.animation.isPlaying){ yield return null; }
		
		stickOn = true;
		yield return null;
	}
	
	/// <summary>
	/// Full pull sequence: character hides, the hand grabs with timed sounds, then a flash covers
	/// the switch from step1 to step2 before the capsule opens.
	/// </summary>
	private IEnumerator Anim2() {
		charAnim.animation.Play(charHideAnimName);
		while(charAnim.animation.isPlaying){ yield return null; }
		
		handAnim.animation.Play();
		AudioManager.Instance.playSoundEffect(handDownClip, 1f);
		yield return new WaitForSeconds(1.6f);
		AudioManager.Instance.playSoundEffect(handGrapClip, 1f);
		while(handAnim.animation.isPlaying){ yield return null; }
		
		AudioManager.Instance.stopBGM();
		
		// The screen fades to white over 0.3 s, step2 is swapped in while hidden, then it fades
		// back over 0.12 s.
		TweenAlpha.Begin(Flash, 0.3f, 1f);
		yield return new WaitForSeconds(0.3f);
		
		step2.SetActive(true);
		step1.SetActive(false);
		
		TweenAlpha.Begin(Flash, 0.12f, 0f);
		yield return new WaitForSeconds(0.12f);
		
		AudioManager.Instance.playSoundEffect(waitCharClip, 1f);
		
		capsuleAnim.animation.Play();
		capsuleAnim.SetActive(true);
		while(capsuleAnim.animation.isPlaying){ yield return null; }
		capsuleAnim.SetActive(false);
		
		textAnim.animation.Play();
		textAnim.SetActive(true);
		
		// Only as many cards as there are slots can be shown; a single draw goes to bigCardItem
		// instead of the slots.
		int totCount = Mathf.Min(cardInfoz.Count, cardItems.Length);
		// Three stars or more plays the rare end sound for a single card.
		if(totCount == 1){
			if(cardInfoz[0].nStar >= 3)
				AudioManager.Instance.playSoundEffect(rareEndClip, 1f);
			else
				AudioManager.Instance.playSoundEffect(endClip, 1f);
			bigCardItem.Init(-1, cardInfoz[0], 0);
			bigCardItem.IsLongTouch(false);
		} else {
			effCardAnim.SetActive(true);
			effCardAnim.animation.Play();
			while(effCardAnim.animation.isPlaying) { yield return null; }
			
			// Reset before the loop and set if any shown card has five or more stars.
			GlobalVariables.Check_nStar = false;	
				
			for(int cardItemIndex = 0; cardItemIndex < totCount; cardItemIndex++) {
				PlayingCardInfozData data = cardInfoz[cardItemIndex];
				if(data == null) continue;
				
				cardItems[cardItemIndex].SetActive(true);
				
				PlayingCardItem item = cardItems[cardItemIndex].GetComponentInChildren<PlayingCardItem>();
				if(item == null) continue;
			
				item.Init(-1, data, 0, false);
				item.IsLongTouch(false);
				
				if(data.nStar >= 5)
				{
					GlobalVariables.Check_nStar = true;
				}
	
	            Transform tm = cardItems[cardItemIndex].transform.FindChild("eff_card");
	            if (tm == null) {
	                continue;
	            }
				
				UISprite sprite = tm.GetComponentInChildren<UISprite>();
				if(sprite == null) continue;
				
				// Up to three stars gets the normal glow; four or more gets the rare one. For
				// example, nStar 3 plays the rare sound for a single draw but still gets the
				// normal glow in a multi-draw.
				if(data.nStar <= 3) {
					sprite.spriteName = spriteNameNomalCard;
				} else {
					sprite.spriteName = spriteNameRareCard;
				}
			}
			
			effCardAnim.SetActive(false);

			resultCards.animation.Play();
			while(resultCards.animation.isPlaying){ yield return null; }
		}
		StartCoroutine(ShowResultCards());
		yield return null;
	}
	
	/// <summary>
	/// Same capsule, text and card setup as the second half of Anim2, with no hand animation, no
	/// flash and no Check_nStar update, so gift draws start straight at step2.
	/// </summary>
	private IEnumerator Anim3() {
		step2.SetActive(true);
		step1.SetActive(false);
		
		capsuleAnim.animation.Play();
		capsuleAnim.SetActive(true);
		while(capsuleAnim.animation.isPlaying){ yield return null; }
		capsuleAnim.SetActive(false);
		
		textAnim.animation.Play();
		textAnim.SetActive(true);
		
		int totCount = Mathf.Min(cardInfoz.Count, cardItems.Length);
		if(totCount == 1){
			if(cardInfoz[0].nStar >= 3)
				AudioManager.Instance.playSoundEffect(rareEndClip, 1f);
			else
				AudioManager.Instance.playSoundEffect(endClip, 1f);
			bigCardItem.Init(-1, cardInfoz[0], 0);
			bigCardItem.IsLongTouch(false);
		} else {
			effCardAnim.SetActive(true);
			effCardAnim.animation.Play();
			while(effCardAnim.animation.isPlaying) { yield return null; }
			
			for(int cardItemIndex = 0; cardItemIndex < totCount; cardItemIndex++) {
				PlayingCardInfozData data = cardInfoz[cardItemIndex];
				if(data == null) continue;
				
				cardItems[cardItemIndex].SetActive(true);
				
				PlayingCardItem item = cardItems[cardItemIndex].GetComponentInChildren<PlayingCardItem>();
				if(item == null) continue;
				
				item.Init(-1, data, 0, false);
				item.IsLongTouch(false);
				
	            Transform tm = cardItems[cardItemIndex].transform.FindChild("eff_card");
	            if( tm == null ){ continue; }

	            UISprite sprite = tm.GetComponentInChildren<UISprite>();
	            if( sprite == null ){ continue; }
	            if(data.nStar <= 3) {
	                sprite.spriteName = spriteNameNomalCard;
	            } else {
	                sprite.spriteName = spriteNameRareCard;
	            }
			}

            effCardAnim.SetActive(false);
            resultCards.animation.Play();
            while( resultCards.animation.isPlaying ){ yield return null; }
		}
		
		StartCoroutine(ShowResultCards());
		yield return null;
	}
	
	/// <summary>
	/// Reveals one card per call and chains itself for the next card. When it hands off to the card
	/// info panel, it falls through to the showCardIdx increment at the end. The next ShowPanel
	/// call then resumes with the following card.
	/// </summary>
	private IEnumerator ShowResultCards() {
		// All cards shown: the back button appears once, after a 0.3 s pause, and long-touch is
		// turned on for every card.
		if(showCardIdx >= cardInfoz.Count) {
			if(!backBtn.activeSelf) {
				yield return new WaitForSeconds(0.3f);
				
				backBtn.SetActive(true);
			
				// At tutorial step 13 it returns before enabling long-touch or going back a panel,
				// so the user must follow the tutorial's button prompt.
				if(TutorialUI.TutorialStep == 13) {
					TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,LanguageData.UIString(LanguageKey.Tutorial_3_4),backBtn, new Vector3(0,100,0)));
					yield break;
				}
				
				for(int cardItemIndex = 0; cardItemIndex < cardItems.Length; cardItemIndex++) {
					PlayingCardItem item = cardItems[cardItemIndex].GetComponentInChildren<PlayingCardItem>();
					if(item != null) item.IsLongTouch(true);
				}
				
				bigCardItem.IsLongTouch(true);
			}
			MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
			yield break;
		} 		
		// A single draw uses bigCardItem, whose star animation plays before the new-card check.
		if(cardInfoz.Count == 1) {
			CardInfoPanel.GachaResultCheck = false;
			
			BigPlayingCardItem item = bigCardItem;
			if(item.CardData != null) {
				yield return new WaitForSeconds(0.3f * skipTime);
				
				// Waits while the panel manager is locked, so the reveal does not run during
				// another panel change.
				while(MainMenuPanelManager.Instance.IsLock){ yield return null; }
				
				item.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				item.PlayStarAnimation();
				while(item.isStarAnimationPlay) { yield return null; }
				
				// A known card opens info only if its isBuddy flag is set; the flag is cleared
				// first, so that card opens info once. Otherwise the next card is revealed
				// straight away.
				if(userCards.ContainsKey( item.CardData.nIdx ) == true) {
					if(userCards[ item.CardData.nIdx ].isBuddy){
						userCards[ item.CardData.nIdx ].isBuddy = false;
						CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
						
						MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					}
					else {
						showCardIdx++;
						StartCoroutine(ShowResultCards());
						yield break;
					}
				}else {
					// A new card is recorded so a later duplicate in the same draw is treated as
					// known.
					userCards.Add( item.CardData.nIdx, new CardBookData(item.CardData.nIdx, false) );
					CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
					
					MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
					// While skip is active, new cards no longer open the info panel; the timings
					// are shortened and the reveal goes straight on.
					if(!CardInfoPanel.SkipBtnCheck)
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					else{
						skipTime = 0;
						skipTime_Anime = 1000;
						
						showCardIdx++;
						StartCoroutine(ShowResultCards());
						yield break;
					}
				}
			}
		} else {
			// In a multi-draw, showCardIdx indexes the slot; a slot with no card item ends the
			// reveal there.
			PlayingCardItem item = cardItems[showCardIdx].GetComponentInChildren<PlayingCardItem>();
			if(item == null) yield break;
			
			if(item.CardData != null) {
				yield return new WaitForSeconds(0.3f * skipTime);
				
				while(MainMenuPanelManager.Instance.IsLock){ yield return null; }
				
				cardItems[showCardIdx].animation.Play();
				// The speed is set after Play so the skip speed also applies to this card's open
				// animation.
				cardItems[showCardIdx].animation["GachaResult_Eleven_CardOpen"].speed = skipTime_Anime;
				
				while(cardItems[showCardIdx].animation.isPlaying) { yield return null; }
				
				if(userCards.ContainsKey( item.CardData.nIdx ) == true) {
					
					if(userCards[ item.CardData.nIdx ].isBuddy){
						userCards[ item.CardData.nIdx ].isBuddy = false;
						CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
						
						MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					}
					else {
						showCardIdx++;
						StartCoroutine(ShowResultCards());
						yield break;
					}
				} else {
					userCards.Add( item.CardData.nIdx, new CardBookData(item.CardData.nIdx, false) );
					CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
					
					MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
					if(!CardInfoPanel.SkipBtnCheck)
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					else{
						skipTime = 0;
						skipTime_Anime = 1000;
						
						showCardIdx++;
						StartCoroutine(ShowResultCards());
						yield break;
					}
				}
			}
		}
		// Reached only after handing off to the card info panel, so the next ShowPanel starts with
		// the following card.
		showCardIdx++;
	}
	
	/// <summary>
	/// Stores the list itself; Init reads it when the panel is next shown.
	/// </summary>
	public static void InitInfo( List<_PlayerCard> cards ) {
		GachaResultPanel.cards = cards;
	}
	
	/// <summary>
	/// Rebuilds everything a fresh draw needs. That covers the titles for one versus many cards and
	/// the ball sprites. cardInfoz comes from cards, limited to the slot count, and unknown card
	/// indices are skipped.
	/// </summary>
	private void Init() {
		Reset();
		backBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
		
		if(cards.Count == 1) {
			TitleLabel.text  =  LanguageData.UIString(LanguageKey.GachaResult_OnceTitle_Label);
			GirlTalk1Label.text = LanguageData.UIString(LanguageKey.GachaResult_GirlTalk1Once_Label);
		}
		else {
			TitleLabel.text =  LanguageData.UIString(LanguageKey.GachaResult_ElevenTitle_Label);
			GirlTalk1Label.text = LanguageData.UIString(LanguageKey.GachaResult_GirlTalk1Eleven_Label);
		}
		
		bigCardItem.gameObject.SetActive(false);		
		showCardIdx = 0;
		
		cardInfoz.Clear();
		
		// Only a single draw colours the ball by star count; any multi-draw uses the top ball set.
		if(cards.Count == 1)
			SetInfo( cards[0].nPlayerCardInfoIdx );
		else {
			HandBallSprite.spriteName = "ball_4";
			BallBase.spriteName  = "ball_4_base";
			BallCover.spriteName = "ball_4_cover";
		}
		
		int totCount = Mathf.Min(cards.Count, cardItems.Length);
		for(int cardItemIndex = 0; cardItemIndex < totCount; cardItemIndex++) {
			PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(cards[cardItemIndex].nPlayerCardInfoIdx);
			if(data == null) continue;
			cardInfoz.Add(data);
		}
	}
	
	/// <summary>
	/// Picks ball sprites by star count: 1 or below, 2, 3, or higher. The three lower tiers share
	/// one cover sprite. A missing card leaves the previous sprites.
	/// </summary>
	private void SetInfo( int idx ) {
		PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(idx);
		if(data == null) return;
		if(data.nStar <= 1) {
			HandBallSprite.spriteName = "ball_1";
			BallBase.spriteName  = "ball_1_base";
			BallCover.spriteName = "ball_2_cover";
		} else if(data.nStar == 2) {
			HandBallSprite.spriteName = "ball_2";
			BallBase.spriteName  = "ball_2_base";
			BallCover.spriteName = "ball_2_cover";
		} else if(data.nStar == 3) {
			HandBallSprite.spriteName = "ball_3";
			BallBase.spriteName  = "ball_3_base";
			BallCover.spriteName = "ball_2_cover";
		} else {
			HandBallSprite.spriteName = "ball_4";
			BallBase.spriteName  = "ball_4_base";
			BallCover.spriteName = "ball_4_cover";
		}
	}
	
	/// <summary>
	/// Lever input, active only while the panel is visible and stickOn is set. A press must hit the
	/// collider named Ball on the NGUI layer to start a drag.
	/// </summary>
	protected override void Update() {
		if(UIObj.activeSelf && stickOn) {
			if(Input.GetMouseButtonDown(0)) {
				Vector3 mousePos = Input.mousePosition;
				RaycastHit hit = new RaycastHit();
				LayerMask tmask = 1 << LayerMask.NameToLayer("NGUI");
				
				if(Physics.Raycast(CameraForInput.ScreenPointToRay(mousePos), out hit, 50f, tmask) && hit.collider.name == "Ball") {
					touchNow = true;
					
					// Example: a press at y=500 on a 1000-pixel screen gives 480 UI units.
					touchStartY = (mousePos.y/Screen.height) * uiHeight;
				}
			} else if(Input.GetMouseButton(0)) {
				if(touchNow) {
					float currentY =  (Input.mousePosition.y/Screen.height) * uiHeight;
					float posY = currentY - touchStartY;
					
					// Continuing the example, dragging to y=300 gives 288, so posY is -192. That
					// is clamped to anchorMin, -155, which is below anchorCut (-140), so releasing
					// there counts as a pull.
					posY = Mathf.Min(Mathf.Max(posY, anchorMin), anchorMax);
									
					stickAnchor.gameObject.transform.localPosition = (anchorBase + new Vector3(0, posY, 0));
				}
			} else if(Input.GetMouseButtonUp(0)) {
				if(touchNow) {
					if(stickAnchor.transform.localPosition.y < anchorCut ) {
						StartCoroutine(Anim2());
						AudioManager.Instance.playSoundEffect(leverClip, 1f);
						
						stickOn = false;
					}
						
					// The lever springs back to its base whether or not the pull counted.
					TweenPosition.Begin(stickAnchor, 0.12f, anchorBase);
					
					touchNow = false;
				} else {
					// A release that did not start on the ball pulls the lever automatically.
					StartCoroutine(AutoRun());
				}
			}
		}
	}
		
	/// <summary>
	/// Clears stickOn first so further clicks cannot start a second run. It then animates the lever
	/// fully down and back before the same sequence as a manual pull.
	/// </summary>
	private IEnumerator AutoRun() {
		stickOn = false;
		
		TweenPosition.Begin(stickAnchor, 0.2f, new Vector3(0, anchorMin, 0));
		yield return new WaitForSeconds(0.2f);
		
		AudioManager.Instance.playSoundEffect(leverClip, 1f);
		
		TweenPosition.Begin(stickAnchor, 0.12f, anchorBase);
		StartCoroutine(Anim2());
	}
	
	/// <summary>
	/// At tutorial step 13 it moves the tutorial to step 9 and goes to the main panel instead of
	/// the previous one.
	/// </summary>
	public void OnClickBackBtn() {
		if(TutorialUI.TutorialStep == 13) {
			TutorialUI.TutorialStep = 9;
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
			MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
			return;
		}
		MainMenuPanelManager.Instance.ChangePrevPanel();
	}
	
	/// <summary>
	/// Empties the stored list before replacing it. Only gachaType 0 marks a gift draw; other types
	/// leave the flag as it was.
	/// </summary>
	public static void InitResultInfo(List<_PlayerCard> cards, int gachaType) {
		GachaResultPanel.cards.Clear();
		GachaResultPanel.cards = cards;
		if(gachaType == 0) {
			GachaForGift = true;
		}
	}
	
	public static void SetUserCardBooks() {
		InitUserCards();
	}
}
