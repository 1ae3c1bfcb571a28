/*
 * Plays a timed banner that announces a set-deck skill. UpdateInfo loads the skill's name,
 * description and card images and counts the slots that hold a card. Setting activate to true
 * resets the banner and shows it. Update then derives one elapsed time, dTime, and uses it to
 * drive the background, the label and the cards through four phases in order: start delay, start,
 * wait and end. Once the sum of the four phase lengths has passed, it hides itself.
 */
using UnityEngine;

public class InGameSetDeck : MonoBehaviour {

	// our resources
	public UISprite spriteBG;
	public UILabel labelEffect;
	/// <summary>
	/// Sized by GlobalVariables.CardCountInDeck. Reset and UpdateInfo walk the whole array, while
	/// the animation code writes slots 0 to 4 directly, so at least five entries must be assigned.
	/// </summary>
	public PlayingCardItem[] playingCardItem = new PlayingCardItem[GlobalVariables.CardCountInDeck];
	
	// private value
	private bool __activate = false;
	/// <summary>
	/// Used as the label text: the skill name wrapped in an NGUI colour tag, then " - " and the
	/// description.
	/// </summary>
	private string title {
		get { return "[ffaa00]"+skillName+"[-] - "+skillEffectDesc; }
	}
	
    /// <summary>
    /// Number of slots whose card index is above -1, as counted by UpdateInfo; it stays 5 until
    /// UpdateInfo runs. Reset shows this many leading slots and hides the rest.
    /// </summary>
    private int __numActiveCards = 5;
	private string skillName = string.Empty;
	private string skillEffectDesc = string.Empty;

	// UI effect timing property
	public float aniStartDelay	= 0.35f;
	public float aniStartDuration = 0.2f;
	public float aniWaitDuration = 1.15f;
	public float aniEndDuration = 0.3f;
	
	// animation key
	private float __timeStartAnimation = 0;
	
	public bool activate {
		get {
			return __activate;
		}
		set {
			// Setting the current value again does nothing when it is true, so a running animation
			// is not restarted; setting false again still calls Hide so the object ends up
			// inactive.
			if(__activate == value) {
				if(!value)
					Hide();
				return;
			}
			
			if(value)
				Show();
			else
				Hide();
			
			__activate = value;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Puts every element at the start of the timeline. The background is empty and fully opaque
	/// again after the previous fade-out, and the label is hidden. Each card in use is parked at
	/// (1000, 1000) until the slide-in moves it.
	/// </summary>
	public void Reset() {
		__timeStartAnimation = 0.0f;
	
		spriteBG.fillAmount = 0.0f;
		spriteBG.alpha = 1.0f;
		labelEffect.gameObject.SetActive(false);
		
		for(var i = 0; i < __numActiveCards; ++i) {
            playingCardItem[i].gameObject.SetActive(true);
			playingCardItem[i].gameObject.transform.localPosition = new Vector3(1000, 1000, 1);
        }

        for (var i = __numActiveCards; i < GlobalVariables.CardCountInDeck; ++i) {
			playingCardItem[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Reset runs before activation so the first visible frame does not show the last run's
	/// positions or alpha.
	/// </summary>
	void Show() {
		Reset();
		
		gameObject.SetActive(true);
	}
	void Hide() {
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Should be called before activating. A card index of -1 marks an empty slot: Init still
	/// receives whatever the lookup returns for it, but the slot is not counted.
	/// </summary>
	public void UpdateInfo(SetDeckGameData.SetDeckSkill setDeckSkill)
	{
		skillName = setDeckSkill.GetNameString();
        skillEffectDesc = setDeckSkill.GetDescString();
        
        labelEffect.text = title;

        // The count restarts from zero so that repeated calls do not add up.
        __numActiveCards = 0;

        for (var i = 0; i < GlobalVariables.CardCountInDeck; i++)
        {
            var cardIdx = setDeckSkill.GetCardIdx(i);
            playingCardItem[i].Init(-1, GameData.playingCards.GetPlayingCard(cardIdx));
            if (cardIdx > -1) {
                __numActiveCards++;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		if(__activate)
		{
			// The start time is stamped on the first active frame after Reset, not when activate
			// was set.
			if(__timeStartAnimation <= 0)
				__timeStartAnimation = Time.time;
			
			// dTime is shared by the three update helpers below, so it must be written before they
			// run.
			dTime = Time.time - __timeStartAnimation;
			
			__UpdateBG();
			__UpdateLabel();
			__UpdatePlayingCard();

			// UI 업데이트 끝나면 Auto Hide
			if(dTime > (aniStartDelay+aniStartDuration+aniWaitDuration+aniEndDuration))
				activate = false;
		}
	}

	/// <summary>
	/// Seconds since the animation started, recomputed each active frame by Update.
	/// </summary>
	float dTime;
	/// <summary>
	/// Fill stays 0 during the delay and rises linearly to 1 during start; with the defaults, at
	/// dTime 0.45 the fill is (0.45 - 0.35) / 0.2 = 0.5. It stays full during the wait, then the
	/// alpha fades, e.g. at 1.85 the alpha is 1 - (1.85 - 1.7) / 0.3 = 0.5.
	/// </summary>
	void __UpdateBG () {
		if(dTime < aniStartDelay) {
			spriteBG.fillAmount = 0.0f;
		} else if(dTime < (aniStartDelay+aniStartDuration)) {
            spriteBG.fillAmount = (dTime - aniStartDelay) / aniStartDuration;
		} else if(dTime < (aniStartDelay + aniStartDuration + aniWaitDuration)) {
			spriteBG.fillAmount = 1.0f;
		} else {
			spriteBG.alpha = 1.0f - (dTime - (aniStartDelay + aniStartDuration + aniWaitDuration)) / aniEndDuration;
		}
	}

	void __UpdateLabel ()
	{
		// The label appears once start ends and stays until Hide; only Reset hides it again.
		if(dTime >= (aniStartDelay+aniStartDuration)) {
			labelEffect.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// During the delay the cards keep their parked position. In start they slide from (600, 600)
	/// to their hold spots, e.g. slot 0 halfway through is at x = 600 - 800 * 0.5 = 200, y = 580.
	/// Each slot has its own x travel (800 down to 400), so all start at x 600 and land 100 apart
	/// at y 560.
	/// </summary>
	void __UpdatePlayingCard() {
        if (dTime < aniStartDelay)
        {
        }
        else if (dTime < (aniStartDelay + aniStartDuration)) {
			for(int i = 0; i < GlobalVariables.CardCountInDeck; ++i)
			{
				playingCardItem[0].transform.localPosition = new Vector3(600f - 800f * (dTime - aniStartDelay) / aniStartDuration, 600f - 40f * (dTime - aniStartDelay) / aniStartDuration, 0);
				playingCardItem[1].transform.localPosition = new Vector3(600f - 700f * (dTime - aniStartDelay) / aniStartDuration, 600f - 40f * (dTime - aniStartDelay) / aniStartDuration, 0);
				playingCardItem[2].transform.localPosition = new Vector3(600f - 600f * (dTime - aniStartDelay) / aniStartDuration, 600f - 40f * (dTime - aniStartDelay) / aniStartDuration, 0);
				playingCardItem[3].transform.localPosition = new Vector3(600f - 500f * (dTime - aniStartDelay) / aniStartDuration, 600f - 40f * (dTime - aniStartDelay) / aniStartDuration, 0);
				playingCardItem[4].transform.localPosition = new Vector3(600f - 400f * (dTime - aniStartDelay) / aniStartDuration, 600f - 40f * (dTime - aniStartDelay) / aniStartDuration, 0);
			}
		} else if(dTime < (aniStartDelay + aniStartDuration + aniWaitDuration)) {
			// Hold positions are fixed for all five slots; slots beyond the active count are
			// inactive, so moving them shows nothing.
			playingCardItem[0].transform.localPosition = new Vector3(  -200f,  560f, 0);
			playingCardItem[1].transform.localPosition = new Vector3(  -100f,  560f, 0);
			playingCardItem[2].transform.localPosition = new Vector3(     0f,  560f, 0);
			playingCardItem[3].transform.localPosition = new Vector3(   100f,  560f, 0);
			playingCardItem[4].transform.localPosition = new Vector3(   200f,  560f, 0);
		} else {
			// Moment the end phase begins.
			float time = aniStartDelay + aniStartDuration + aniWaitDuration;
			
			for(int i = 0; i < GlobalVariables.CardCountInDeck; ++i)
			{
				// Each slot moves left by a different amount (600 up to 1000) and 40 up, so at the
				// end of the phase every card meets at (-800, 600), e.g. slot 4: 200 - 1000 =
				// -800.
				playingCardItem[0].transform.localPosition = new Vector3(-200f - 600f * (dTime - time) / aniEndDuration, 560f + 40f * (dTime - time) / aniEndDuration, 0);
				playingCardItem[1].transform.localPosition = new Vector3(-100f - 700f * (dTime - time) / aniEndDuration, 560f + 40f * (dTime - time) / aniEndDuration, 0);
				playingCardItem[2].transform.localPosition = new Vector3(   0f - 800f * (dTime - time) / aniEndDuration, 560f + 40f * (dTime - time) / aniEndDuration, 0);
				playingCardItem[3].transform.localPosition = new Vector3( 100f - 900f * (dTime - time) / aniEndDuration, 560f + 40f * (dTime - time) / aniEndDuration, 0);
				playingCardItem[4].transform.localPosition = new Vector3( 200f -1000f * (dTime - time) / aniEndDuration, 560f + 40f * (dTime - time) / aniEndDuration, 0);
			}
		}
	}
}
