/*
 * Each item in the in-game shop list shows the item's price, currency icon, promotional tag, icon
 * and owned count, and handles both a short tap and a long touch. Init takes a ShopInfozData
 * entry, fills the labels, and looks up the item's data to set its title and sprite. A tap opens a
 * confirmation popup whose confirm callback checks the user's balance and sends the purchase
 * request, refreshing the owned count on success. A long touch is timed frame by frame from Update
 * and opens the info view of whichever shop panel is active.
 */
using UnityEngine;
using System.Collections;

public class IngameShopItem : cUIScrollListBase
{
    public UILabel TitleLabel;
    public UILabel PriceLabel;
    public GameObject GhemObj;
    public GameObject CashObj;
    public GameObject SelectObj;
    public UISprite ItemSprite;
    

    public UISprite TagSprite;
    public UISpriteAnimation TagSpriteAnimation;
    public UILabel TagLabel_New;
    public UILabel TagLabel_Hot;
    public UILabel TagLabel_Sale;
    public UILabel TagLabel_Bonus;
    
    


    public UILabel NumLabel;

    /// <summary>
    /// Set only by Init; while it is null, UpdateLongTouch does nothing and OnClicked logs an error
    /// and returns.
    /// </summary>
    public ShopInfozData shopInfozData { get; private set; }
    /// <summary>
    /// Long-touch state: OnPressBtn raises nowPress, and a release or a fired long touch clears it.
    /// pressDist adds up pointer movement per frame, and once it reaches pressDistMax (5 units) the
    /// timer stops, so a drag is never taken as a long touch.
    /// </summary>
    private bool nowPress = false;
    private const float pressDistMax = 5.0f;
    private float pressTime = 0.0f;
    private float pressDist = 0.0f;
    private Vector3 pressPos = Vector3.zero;

	// Update is called once per frame
    void Update()
    {
        UpdateLongTouch();
    }

    /// <summary>
    /// The enum member's name is lowercased and appended to the "ms_ingameitem_" prefix, so the
    /// icon only shows if the atlas holds a sprite with exactly that name.
    /// </summary>
    private string spriteName(IngameItem itemType)
    {
        return string.Format("ms_ingameitem_{0}", itemType.ToString().ToLower());
    }
    /// <summary>
    /// Fields that do not depend on the item lookup (price, currency icon, tag) are set first. The
    /// title, icon and count come after the lookup succeeds.
    /// </summary>
    public void Init(ShopInfozData shopInfozData)
    {
        if (shopInfozData == null)
        {
            DebugEx.LogError("null infoz");
            return;
        }

        this.shopInfozData = shopInfozData;
        PriceLabel.text = shopInfozData.nBuyValue.ToString();
        // The price type only selects which currency icon is visible. For an unrecognised type
        // both icons are hidden but the price text stays.
        if (shopInfozData.nBuyType == ShopGameData.ePriceType.CASH_PRICE) // BUY_CASH
        {
            this.CashObj.SetActive(true);
            this.GhemObj.SetActive(false);
        }
        else if (shopInfozData.nBuyType == ShopGameData.ePriceType.GHEM_PRICE) // BUT GEM
        {
            this.CashObj.SetActive(false);
            this.GhemObj.SetActive(true);
        }
        else
        {
            DebugEx.LogError("unknown buy type");
            this.CashObj.SetActive(false);
            this.GhemObj.SetActive(false);
        }


        SetTag(shopInfozData);
        




        // If the lookup fails, the method returns before the title, icon and owned count are set
        // and before the long-touch state is reset.
        ItemInfozData item = GameData.items.GetItem(shopInfozData.nItemInfoIdx);
        if(item==null)
        {
            DebugEx.LogError("null item infoz data");
            return;
        }

        TitleLabel.text = LanguageData.UIString(item.szItemName_Key);
        ItemSprite.spriteName = spriteName((IngameItem)item.nItemType);
        SetNum();

        // 롱터치 검사 초기화 
        InitLongTouch();
    }

    /// <summary>
    /// Reads the user's owned count for this item. SelectObj is shown only when that count is at
    /// least one. shopInfozData must already be set.
    /// </summary>
    public void SetNum()
    {
        int cnt = UserData.Instance.GetNumItem(shopInfozData.nItemInfoIdx);
        this.NumLabel.text = cnt.ToString();
        if (cnt > 0)
        {
            this.SelectObj.SetActive(true);
        }
        else
        {
            this.SelectObj.SetActive(false);
        }
    }

    /// <summary>
    /// Each tag value turns on one label and one decoration animation and starts the looping tag
    /// coroutine. Tag 0 hides everything, and values outside 0–5 leave the tag visuals unchanged.
    /// </summary>
    public void SetTag(ShopInfozData shopInfozData)
    {
        switch (shopInfozData.nTag)
        {
            case 0:
                TagSprite.gameObject.SetActive(false);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                break;
            case 1:
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 1;
                TagLabel_Sale.gameObject.SetActive(true);
                
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                // For example, an nTagValue of 30 gives "30%" and "OFF" on two lines.
                TagLabel_Sale.text = shopInfozData.nTagValue.ToString() + "%\nOFF";
                // The pause between plays is the base value plus a random 0–0.5 s. Items with the
                // same tag therefore replay at slightly different moments.
                StartCoroutine(StartBtnAnimator(1.5f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            case 2:
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 2;
                TagSprite.gameObject.transform.localPosition = new Vector3(-60.0f, -45.0f, 0.0f);
                TagLabel_Sale.gameObject.SetActive(false);
                
                TagLabel_Bonus.gameObject.SetActive(true);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Bonus.text = shopInfozData.nTagValue.ToString() + "%\nBonus";
                StartCoroutine(StartBtnAnimator(2.75f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
             case 3:
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 3;
                TagSprite.gameObject.transform.localPosition = new Vector3(-60.0f, -45.0f, 0.0f);
                TagLabel_Sale.gameObject.SetActive(false);
                
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(true);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Hot.text="HOT";
                StartCoroutine(StartBtnAnimator(2f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            case 4:
                
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 4;
                TagSprite.gameObject.SetActive(true);
                TagLabel_Sale.gameObject.SetActive(false);
                
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(true);
                TagLabel_New.text="NEW";
                StartCoroutine(StartBtnAnimator(2.25f+ UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            // Reuses decoration 3 and the Hot label, with "1 + 1" as its text.
            case 5:
                
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 3;
                TagSprite.gameObject.SetActive(true);
                TagLabel_Sale.gameObject.SetActive(false);
                
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(true);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Hot.text="1 + 1";
                StartCoroutine(StartBtnAnimator(2f + UnityEngine.Random.Range(0.0f, 0.5f)));
                break;
            
           
        }
    }

    /// <summary>
    /// Loops for as long as the coroutine runs: it plays the tag animation once, waits for it to
    /// finish, rewinds and pauses it on the first frame, then waits `time` seconds before playing
    /// again.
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
    /// Looks up the popup text for the buy type and opens a confirmation popup with BuyItem as its
    /// confirm callback. For any other buy type it logs an error and no popup opens.
    /// </summary>
    public void OnClicked()
    {
        if (shopInfozData == null)
        {
            DebugEx.LogError("null infoz");
            return;
        }

        string itemName = LanguageData.UIString(shopInfozData.szItemName_key);
        string desc = string.Empty;
        if (shopInfozData.nBuyType == 4) // BUY_CASH
        {
            desc = LanguageData.UIString(LanguageKey.IngameItem_BuyCash_PopupDesc);
        }
        else if (shopInfozData.nBuyType == 2) // BUT GEM
        {
            desc = LanguageData.UIString(LanguageKey.IngameItem_BuyGhem_PopupDesc);
        }
        else
        {
            DebugEx.LogError("unknown buy type");
            return;
        }

        // The description string is formatted with the price as {0} and the localized item name as
        // {1}.
        CommonPopup.Instance.SetPopup(itemName, string.Format(desc, shopInfozData.nBuyValue, itemName), BuyItem, null, false);
    }

    /// <summary>
    /// Checks the balance locally before any network call. For a buy type that matches neither
    /// branch, no balance check runs and the request is still sent.
    /// </summary>
    void BuyItem()
    {
        if (shopInfozData.nBuyType == 4) // BUY_CASH
        {
            if (UserData.Instance.Cash < shopInfozData.nBuyValue)
            {
                CommonPopup.Instance.ShowInsufficientCashPopup();
                return;
            }
        }
        else if (shopInfozData.nBuyType == 2) // BUT GEM
        {
            if (UserData.Instance.Money < shopInfozData.nBuyValue)
            {
                CommonPopup.Instance.ShowInsufficientGhemPopup();
                return;
            }
        }

        // The spinner is hidden first in the callback, so it closes whatever the response turns
        // out to be.
        LoadingSpinner.Instance.Show();
        NetworkManager.BuyItem(shopInfozData.nIdx, false, (p) =>
        {
            LoadingSpinner.Instance.Hide();

            // When the response is not an MSGSM_SHOP_BUY_ITEM, or its header reports failure,
            // nothing else happens after the spinner hides.
            MSGSM_SHOP_BUY_ITEM msg = p as MSGSM_SHOP_BUY_ITEM;
            if (msg != null)
            {
                if (msg.MSGHeader.bResult)
                {
                    // Re-reads the owned count from UserData, so the label and selection marker
                    // match the state after the purchase.
                    SetNum();

                    // buyby[cash or gold], itemname
                    if (shopInfozData.nBuyType == 4) // BUY_CASH
                    {
                        AnalyticsManager.BuyByCash(shopInfozData.szItemName);
                    }
                    else if (shopInfozData.nBuyType == 2) // BUT GEM
                    {
                        AnalyticsManager.BuyByGhem(shopInfozData.szItemName);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Records where the press started and restarts the timer and the distance sum that
    /// UpdateLongTouch builds on.
    /// </summary>
    public void OnPressBtn()
    {
        pressPos = Input.mousePosition;
        nowPress = true;
        pressDist = 0.0f;
        pressTime = 0.0f;
    }

    public void OnReleaseBtn()
    {
        nowPress = false;
        pressTime = 0.0f;
        pressDist = 0.0f;
    }

    void InitLongTouch()
    {
        pressPos = Vector3.zero;
        nowPress = false;
        pressTime = 0.0f;
        pressDist = 0.0f;
    }

    /// <summary>
    /// Runs every frame. While a press is held and the pointer has moved less than pressDistMax in
    /// total, it adds frame time and movement. When the time passes GlobalVariables.LongTapTime,
    /// the item info opens.
    /// </summary>
    void UpdateLongTouch()
    {
        if (shopInfozData == null)
            return;
        if (nowPress && pressDist < pressDistMax)
        {
            pressTime += Time.deltaTime;
            // Movement is measured from last frame's position, so slow drifting over many frames
            // adds up toward the limit.
            pressDist += Vector3.Distance(pressPos, Input.mousePosition);
            pressPos = Input.mousePosition;

            if (pressTime > GlobalVariables.LongTapTime)
            {
                // Both panel types are searched for in the scene, and each one whose UIObj is
                // active receives the info request.
                PVPShopPanel panel = FindObjectOfType<PVPShopPanel>();
                if (panel != null && panel.UIObj.activeSelf)
                {
                    panel.ShowInfo(shopInfozData);
                }

                IngameShopPanel panel2 = FindObjectOfType<IngameShopPanel>();
                if (panel2 != null && panel2.UIObj.activeSelf)
                {
                    panel2.ShowInfo(shopInfozData);
                }

                // Clearing nowPress makes the long touch fire once per press, until OnPressBtn
                // runs again.
                nowPress = false;
            }
        }
    }
}
