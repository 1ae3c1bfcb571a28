/*
 * Plays the reveal for a card result. ShowPanel disables the main menu tabs and the user info bar,
 * resets the UI through Init and starts Anim2, which plays the card effect, fills the big card
 * from the first entry of playerCards and then chains into ShowResultCards. ShowResultCards
 * restarts itself once per card to open the small card items in turn; for a single card it plays
 * the big card's star animation instead. playerCards is static and must be set through InitInfo,
 * with at least one entry, before ShowPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SecretCardResultPanel : BasePanel
{
    public GameObject step2;

    public UISprite BallCover;
    public UISprite BallBase;
    public GameObject stickAnchor;
    public GameObject textAnim;
    public GameObject effCardAnim;

    public GameObject resultCards;
    public GameObject[] cardItems;

    public UISprite eff_card2;
    public UISprite eff_card3;

    public TweenScale tweenScale1;
    public TweenAlpha tweenAlpha1;

    public TweenRotation tweenRotation1;
    public TweenAlpha tweenAlpha2;
    public TweenScale tweenScale2;

    public GameObject backBtn;

    /// <summary>
    /// Seconds into the effect before the big card is filled and shown.
    /// </summary>
    public float timeDisplayBigCard = 0.44f;
    /// <summary>
    /// Multiplier on the 0.3-second wait before each card is opened.
    /// </summary>
    private float skipTime = 1.0f;
    /// <summary>
    /// Playback speed given to each small card's open animation.
    /// </summary>
    private float skipTime_Anime = 1.0f;

    public AudioClip leverClip;
    public AudioClip handDownClip;
    public AudioClip handGrapClip;
    public AudioClip waitCharClip;
    public AudioClip endClip;
    public AudioClip rareEndClip;

    /// <summary>
    /// Shared by all instances; InitInfo replaces this reference with the caller's list.
    /// </summary>
    private static List<_PlayerCard> playerCards = new List<_PlayerCard>();
    public string spriteNameNomalCard = "eff_Gachya_card1";
    public string spriteNameRareCard = "eff_Gachya_card2";

    private bool stickOn;
    private int showCardIdx;

    public UILabel backBtnLabel;

    private bool touchNow;
    private Camera CameraForInput;

    private float touchStartY;
    private float uiHeight = 960.0f;
    private float anchorMax;
    private Vector3 anchorBase = new Vector3(0.0f, 0.0f, 0.0f);
    private float anchorCut = -140.0f;
    private float anchorMin = -155.0f;

    private static bool GachaForGift = false;
    private static List<_PlayerCard> cards = new List<_PlayerCard>();

    public BigPlayingCardItem bigCardItem;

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

    /// <summary>
    /// Hides step2, the back button and both effect objects so each showing starts from the same
    /// state.
    /// </summary>
    void Reset()
    {
        stickOn = false;
        touchNow = false;

        step2.SetActive(false);
        backBtn.SetActive(false);

        textAnim.SetActive(false);
        effCardAnim.SetActive(false);
    }

    protected override void Start()
    {

    }

    void ResetHand()
    {
    }

    public static void InitUserCards()
    {
    }

    private static readonly string charShowAnimName = "GachaResult_Character_Show";
    private static readonly string charHideAnimName = "GachaResult_Character_Hide";

    IEnumerator Anim()
    {    
        stickOn = true;

        yield return null;
    }

    /// <summary>
    /// The big card is filled partway through the effect, after timeDisplayBigCard, and the
    /// coroutine then waits for the effect animation to end before hiding it and starting the
    /// reveal. Reading playerCards[0] needs a non-empty list.
    /// </summary>
    IEnumerator Anim2()
    {
        effCardAnim.SetActive(true);

        effCardAnim.animation.Play();

        yield return new WaitForSeconds(timeDisplayBigCard);

        bigCardItem.Init(-1, GameData.playingCards.GetPlayingCard(playerCards[0].nPlayerCardInfoIdx), 0);

        // Long-touch stays off during the reveal and is turned on only in the finishing block.
        bigCardItem.IsLongTouch(false);
        bigCardItem.gameObject.SetActive(true);

        while (effCardAnim.animation.isPlaying)
        {
            yield return null;
        }

        effCardAnim.SetActive(false);

        StartCoroutine(ShowResultCards());

        yield return null;
    }

    IEnumerator ShowResultCards()
    {
        // Finishing case, reached once showCardIdx passes the last card; the wait and long-touch
        // setup are skipped when the back button is already on.
        if (showCardIdx >= playerCards.Count)
        {
            if (!backBtn.activeSelf)
            {
                yield return new WaitForSeconds(0.3f);

                backBtn.SetActive(true);

                for (int i = 0; i < cardItems.Length; i++)
                {
                    PlayingCardItem item = cardItems[i].GetComponentInChildren<PlayingCardItem>();

                    if (item != null) item.IsLongTouch(true);
                }

                bigCardItem.IsLongTouch(true);
            }

            MainMenuPanelManager.Instance.EnableChangePrevPanel = true;

            yield break;
        }

        // A single result uses only the big card: wait, show the back button, wait for the menu
        // lock to clear, then play the star animation. This branch neither advances showCardIdx
        // nor restarts, so the finishing block is not reached from it.
        if (playerCards.Count == 1)
        {
            CardInfoPanel.GachaResultCheck = false;
            BigPlayingCardItem item = bigCardItem;

            if (item.CardData != null)
            {
                yield return new WaitForSeconds(0.3f * skipTime);

                backBtn.gameObject.SetActive(true);

                while (MainMenuPanelManager.Instance.IsLock)
                {
                    yield return null;
                }

                item.gameObject.SetActive(true);

                yield return new WaitForSeconds(0.5f);

                item.PlayStarAnimation();

                while (item.isStarAnimationPlay)
                {
                    yield return null;
                }
            }
        }
        else
        {
            // cardItems needs an entry for each index below playerCards.Count; an entry without a
            // PlayingCardItem ends the chain before the back button is shown.
            PlayingCardItem item = cardItems[showCardIdx].GetComponentInChildren<PlayingCardItem>();

            if (item == null) yield break;

            if (item.CardData != null)
            {
                yield return new WaitForSeconds(0.3f * skipTime);

                while (MainMenuPanelManager.Instance.IsLock)
                {
                    yield return null;
                }

                cardItems[showCardIdx].animation.Play();

                // The speed is set on the named clip after Play, and the loop below waits until
                // the clip ends.
                cardItems[showCardIdx].animation["GachaResult_Eleven_CardOpen"].speed = skipTime_Anime;

                while (cardItems[showCardIdx].animation.isPlaying)
                {
                    yield return null;
                }
            }

            // Advances even when the item has no card data, then starts a fresh coroutine for the
            // next card.
            showCardIdx++;
            StartCoroutine(ShowResultCards());
        }
    }

    public static void InitInfo(List<_PlayerCard> cards)
    {
        playerCards = cards;
    }

    /// <summary>
    /// Resets flags and objects, sets the back button label, stops any running effect and rewinds
    /// the reveal to the first card.
    /// </summary>
    void Init()
    {
        Reset();

        backBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);

        effCardAnim.animation.Stop();

        bigCardItem.gameObject.SetActive(false);

        showCardIdx = 0;

        if(cards.Count >= 1)
        {
            SetInfo(cards[0].nPlayerCardInfoIdx);
        }
    }

    private void SetInfo(int idx)
    {
        PlayingCardInfozData gameCard = GameData.playingCards.GetPlayingCard(idx);
    }

    protected override void Update()
    {
    }

    public void OnClickBackBtn()
    {
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

    public void OnFinishEff()
    {
    }
}
