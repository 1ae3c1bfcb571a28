/*
 * Shows one cash-shop currency pack and starts its purchase through the shared CashShopHelper.
 * Init only stores the pack data and hands the purchase callback to the helper. Update then
 * redraws the amount, bonus, price, icon and tag badge from that data every frame, and copies it
 * into iapInfozData. OnClicked plays a caution sound and opens a confirm popup whose confirm
 * action passes iapInfozData to CashShopHelper.BuyIAP. A tagged pack keeps one looping badge
 * animation coroutine, whose handle OnDisable clears so the next Update after re-enabling starts
 * it again.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// One premium currency pack in the cash shop, with amount, bonus, price, icon and tag badge.
/// </summary>
public class ShopCashItem : cUIScrollListBase
{
	/// <summary>
	/// Creates an instance on first access, keeps it in the static field, and returns that same one
	/// on every later call.
	/// </summary>
	static public ShopCashItem Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ShopCashItem();
			}
			
			return instance;
		}
	}
	
	private static ShopCashItem instance;
	
	public delegate void OnCallBack();
	
	public UILabel CashLabel;
	public UILabel CashBonusLabel;
	public UILabel PriceLabel;
	public UISprite CashSprite;

    public AudioClip cautionClip;

    private IAPInfozData iapInfozData;


    public UISprite TagSprite;
    public UISpriteAnimation TagSpriteAnimation;
    public UILabel TagLabel_New;
    public UILabel TagLabel_Hot;
    public UILabel TagLabel_Sale;
    public UILabel TagLabel_Bonus;

    /// <summary>
    /// Null until Init runs; Update returns early while it is null, so the labels, icon and badge
    /// keep their prefab state until then.
    /// </summary>
    IAPInfozData __iapData;
    /// <summary>
    /// Handle of the looping badge coroutine. Non-null means one is already running, and the tagged
    /// cases in Update check it before starting another.
    /// </summary>
    private Coroutine tagAnimRoutine;
    /// <summary>
    /// Icon amounts indexed by the clamped value computed in Update; the chosen number becomes the
    /// sprite name suffix, e.g. 15 gives ms_item_cash15.
    /// </summary>
    private int[]	cashChunks = new int[]{1, 6, 15, 30, 50, 100};
	
	private string spriteName(int value)
	{
		return string.Format("ms_item_cash{0}", value);
	}
	
	/// <summary>
	/// Nothing is drawn here; the next Update fills every label from the stored data.
	/// </summary>
	public void Init(IAPInfozData iapData, CashShopHelper.OnCallBack callback)
	{
        
        __iapData = iapData;
        // The callback is stored on the shared CashShopHelper, so the last item initialised wins.
        CashShopHelper.Instance.onCallback = callback;
	}

	public void OnClicked () 
	{
        AudioManager.Instance.playSoundEffect(cautionClip);
		// The description takes the price (nNeedCash) as {0} and the full amount including bonus
		// (nValue) as {1}. The purchase runs only on confirm, and the cancel action does nothing.
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle), 
		string.Format(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupDesc), iapInfozData.nNeedCash, iapInfozData.nValue),
		() =>
		{
            
            // Sends the copy that Update made, not __iapData. No balance check or loading spinner
            // happens in this class before the helper is called.
            CashShopHelper.Instance.BuyIAP(iapInfozData);
		}, 
		()=>
		{
            
		}, false);
	}



    private void OnDisable()
    {
        // Coroutines stop when the object is disabled; allow Update to start it again.
        tagAnimRoutine = null;
    }

    /// <summary>
    /// Loops: play the badge animation, wait frame by frame until it stops, rewind it and pause on
    /// the first frame, then wait the given seconds. The loop has no exit of its own; Unity ends it
    /// when the object is disabled or destroyed. Callers pass a base delay plus up to 0.5 s of
    /// random offset.
    /// </summary>
    private IEnumerator StartBtnAnimator(float time)
    {
        while (true)
        {

            TagSpriteAnimation.Play();
            while (TagSpriteAnimation.isPlaying)
            {
                yield return null;
            }


            TagSpriteAnimation.ResetToBeginning();
            TagSpriteAnimation.Pause();

            yield return new WaitForSeconds(time);
        }
    }
    /// <summary>
    /// All labels and the tag are rebuilt every frame from __iapData; iapInfozData used by
    /// OnClicked is only set here.
    /// </summary>
    void Update()
    {
        if (__iapData == null)
            return;
        // nValue includes the bonus; the base amount is found by subtracting it, e.g. 120 total
        // with 20 bonus shows 100 and +20.
        int cash = __iapData.nValue - __iapData.nBonusValue;
        int cashBonus = __iapData.nBonusValue;

        // Tag 5 ("1 + 1") shows half the base amount twice, e.g. base 100 shows 50 and +50, or +70
        // with a 20 bonus. Odd amounts lose one to integer division.
        if (__iapData.nTag == 5)
        {
            CashLabel.text = string.Format("{0:n0}",cash / 2);
            if (cashBonus > 0)
            {
                CashBonusLabel.text = string.Format("+{0:n0}",cash / 2 + cashBonus);
            }
            else
            {
                CashBonusLabel.text = string.Format("+{0:n0}",cash / 2);
            }
        }
        else
        {
            // Without tag 5 the base and bonus show as they are, e.g. base 100 and bonus 0 show
            // 100 with an empty bonus label.
            CashLabel.text = string.Format("{0:n0}", cash);
            if (cashBonus > 0)
            {
                CashBonusLabel.text = string.Format("+{0:n0}",cashBonus);
            }
            else
            {
                CashBonusLabel.text = string.Empty;
            }
        }


        // The price is grouped with the current culture's thousands separator, e.g. 1200 shows as
        // 1,200 in English, and is then inserted into the localised price format.
        PriceLabel.text = string.Format(LanguageData.UIString(LanguageKey.Shop_Price_Format), __iapData.nNeedCash.ToString("n0"));
        // Higher nIdx picks smaller icons: with 6 chunks, nIdx 1 gives index 5 (cash100) and nIdx
        // 6 gives index 0 (cash1); out-of-range values clamp to the ends.
        int index = Mathf.Clamp(cashChunks.Length - __iapData.nIdx, 0, cashChunks.Length - 1);
        

        CashSprite.spriteName = spriteName(cashChunks[index]);
        iapInfozData = __iapData;
        // This runs every frame, so tagged cases start the animation coroutine only when none is running.
        switch (__iapData.nTag)
        {
            // Tag 0 hides the badge but leaves the font sizes and any running coroutine as they
            // were.
            case 0:
                TagSprite.gameObject.SetActive(false);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                break;
            case 1:
                // Every tagged case sets the amount label to size 30 and the bonus label to size
                // 22.
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 1;
                // Each tag has its own badge offset; tag 5 reuses the hot (3) or new (4) offset,
                // depending on its branch.
                TagSprite.gameObject.transform.localPosition = new Vector3(-135.0f, -32.0f, 0.0f);

                TagLabel_Sale.gameObject.SetActive(true);

                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Sale.text = __iapData.nTagValue.ToString() + "%\nOFF";
                // The delay is fixed when the coroutine starts, so a tag change while it runs
                // keeps the first tag's delay until the object is disabled.
                if (tagAnimRoutine == null)
                    tagAnimRoutine = StartCoroutine(StartBtnAnimator(1.5f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            case 2:
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 2;
                TagSprite.gameObject.transform.localPosition = new Vector3(-60.0f, -45.0f, 0.0f);
                TagLabel_Sale.gameObject.SetActive(false);

                TagLabel_Bonus.gameObject.SetActive(true);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Bonus.text = __iapData.nTagValue.ToString() + "%\nBonus";
                if (tagAnimRoutine == null)
                    tagAnimRoutine = StartCoroutine(StartBtnAnimator(2.75f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            case 3:
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 3;
                TagSprite.gameObject.transform.localPosition = new Vector3(-60.0f, -45.0f, 0.0f);
                TagLabel_Sale.gameObject.SetActive(false);

                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(true);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Hot.text = "HOT";
                if (tagAnimRoutine == null)
                    tagAnimRoutine = StartCoroutine(StartBtnAnimator(2f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            case 4:
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 4;
                TagSprite.gameObject.transform.localPosition = new Vector3(-135.0f, 30.0f, 0.0f);
                TagSprite.gameObject.SetActive(true);
                TagLabel_Sale.gameObject.SetActive(false);

                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(true);
                TagLabel_New.text = "NEW";
                if (tagAnimRoutine == null)
                    tagAnimRoutine = StartCoroutine(StartBtnAnimator(2.25f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            case 5:
                
                // For tag 5, a positive tag value adds a percent line under "1 + 1" on the hot
                // badge; otherwise the new badge shows plain "1 + 1".
                if (__iapData.nTagValue > 0)
                {
                    CashLabel.fontSize = 30;
                    CashBonusLabel.fontSize = 22;
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 3;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-60.0f, -45.0f, 0.0f);
                    TagSprite.gameObject.SetActive(true);
                    TagLabel_Sale.gameObject.SetActive(false);

                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(true);
                    TagLabel_New.gameObject.SetActive(false);
                    // Bracketed hex codes are NGUI colour tags and [-] ends each one, so the two
                    // lines take separate colours. For example, a tag value of 10 gives 1 + 1 over
                    // + 10%.
                    TagLabel_Hot.text = "[88ff44]1 + 1[-]\n[ffffff]+ " + __iapData.nTagValue.ToString() + "%[-]";
                }
                else
                {
                    CashLabel.fontSize = 30;
                    CashBonusLabel.fontSize = 22;
                    // This branch uses the new-badge animation and position but shows the 1 + 1
                    // text instead of NEW.
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 4;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-135.0f, 30.0f, 0.0f);
                    TagSprite.gameObject.SetActive(true);
                    TagLabel_Sale.gameObject.SetActive(false);

                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(false);
                    TagLabel_New.gameObject.SetActive(true);
                    TagLabel_New.text = "[ffffff]1 + 1[-]";
                }
                // Both tag 5 branches share one delay range of 2 to 2.5 seconds.
                if (tagAnimRoutine == null)
                    tagAnimRoutine = StartCoroutine(StartBtnAnimator(2f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;


        }
    }
}
