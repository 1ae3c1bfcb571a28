/*
 * Shared modal popup that screens reach through the static Instance, which forwards to the
 * CommonUI holder. Callers fill the title and body with a SetPopup overload or one of the Show
 * helpers; SetPopup stores the confirm and cancel callbacks and then opens the popup through
 * ShowPopup. The private popup-type field selects which of three layouts SetPopup enables: plain
 * text, item purchase or exit. The buy and exit setups set that field just before calling SetPopup
 * and put it back to Common right after. A button click closes the popup first and then runs its
 * stored callback once.
 */
using UnityEngine;
using System;
using System.Text;


public class CommonPopup : MonoBehaviour {
    public enum PopupType{
       Common,
       BuyItem,
       Exit
    }
	#region singleton
    /// <summary>
    /// Not a stored singleton: each access goes through CommonUI.Instance, which may find or create
    /// the CommonUI object.
    /// </summary>
    public static CommonPopup Instance { get { return CommonUI.Instance.CommonPopup; } }
    #endregion

    #region Value
    /// <summary>
    /// Read only inside SetPopup to pick the layout; it stays Common except during the synchronous
    /// SetPopup call made from SetPopupBuyItem or SetPopupExit.
    /// </summary>
    private PopupType __popupType;

    public string Title {
        get { return title; }
        set {
            this.title = value;
            this.titleLabel.text = this.title;
        }
    }

    public string Desc {
        get { return desc; }
        set {
            this.desc = value;
            this.descLabel.text = this.desc;
        }
    }

    /// <summary>
    /// Showing blocks the global UI event receiver, fills the button captions on the first show
    /// only, plays the popup animation forward and plays the show sound; hiding re-enables UI
    /// events and plays the animation in reverse.
    /// </summary>
    public bool Show {
        get { return isShow; }
        private set {
            isShow = value;
            this.popupObj.SetActive(value);
            GlobalVariables.Instance.SetUIEventReceiver(!value);

            if (isShow)
            {
                if (!isInitialized)
                {
                    isInitialized = true;
                    SetString();
                }
                ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Forward);
                AudioManager.Instance.playSoundEffect(popupShowClip, 1.0f);
            }
            else
            {
                ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Reverse);
            }
        }
    }

    public bool ShowBlackSprite {
        get { return isShowBlackSprite; }
        set {
            if (value)
                this.blackSpriteObj.SetActive(value);
            isShowBlackSprite = value;
        }
    }

    public delegate void OnCallBack();
    public OnCallBack onCallback;
    public OnCallBack onCancelCallBack;

    public UILabel titleLabel;
    public UILabel descLabel;

    public UILabel closeBtnLabel;
    public UILabel confirmBtnLabel;
    public UILabel cancelBtnLabel;

    public GameObject popupObj;
    public GameObject blackSpriteObj;
    public GameObject confirmBtnObj;
    public GameObject cancelBtnObj;
    public GameObject closeBtnObj;
    public Animation popupAnim;
    public AudioClip popupShowClip;

    public UITexture textureGirl;

    public UILabel itemNameLabel;
    public UISprite itemCostTypeSprite;
    public UILabel itemCostValueLabel;
    public UILabel itemBuyingTextLabel;
    public UILabel itemDescLabel;

    public GameObject exitContain;
    public UILabel exitLabel1;
    public UILabel exitLabel2;
    public LoginEventDayItem exitTomorrow;
    public UILabel exitTomorrowLabel;
    

    private string title;
    private string desc;

    private bool isInitialized = false;
    private bool isShow;
    private bool isShowBlackSprite;
    public OnCallBack tempCallback;
    /// <summary>
    /// Set when SetBtnStr replaces the captions, so that ClosePopup restores the localized defaults
    /// and the next popup does not keep the custom button text.
    /// </summary>
    private bool strChanged = false;
    #endregion

    #region MonoBehaviour method
    void Awake()
    {
    }
    #endregion

    /// <summary>
    /// Resets the three button captions to localized text and clears the custom-caption flag.
    /// </summary>
    private void SetString()
    {
        cancelBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
        confirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
        closeBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
        strChanged = false;
    }
    
    /// <summary>
    /// With a confirm callback the popup offers confirm and cancel buttons, and without one it
    /// offers only the close button; the cancel callback plays no part here, so a popup given only
    /// a cancel callback still shows just the close button.
    /// </summary>
    public void ShowPopup()
    {
        bool bHaveCallback = true;
        if (onCallback == null)
        {
            bHaveCallback = false;
        }        
        confirmBtnObj.SetActive(bHaveCallback);
        cancelBtnObj.SetActive(bHaveCallback);
        closeBtnObj.SetActive(!bHaveCallback);

        Show = true;
    }

    /// <summary>
    /// Closing also restores captions changed by SetBtnStr, via SetString.
    /// </summary>
    public void ClosePopup()
    {
        Show = false;

        if (strChanged == true)
        {
            SetString();
        }
    }

    public void SetBtnStr(string confirmBtnStr, string cancelBtnStr)
    {
        this.confirmBtnLabel.text = confirmBtnStr;
        this.cancelBtnLabel.text = cancelBtnStr;
        strChanged = true;
    }

    /// <summary>
    /// 팝업에 구매 아이템을 표시합니다.
    /// </summary>
    /// <param name="aTitle">팝업창에 보여질 제목</param>
    /// <param name="aShopInfozData">구매 아이템 정보</param>
    /// <param name="aSuccessCallBack">구매 성공시, 호출할 이벤트핸들러</param>
    /// <param name="aErrorDesc">표시할 불가사유. 값이 있으면, 구매버튼이 동작 하지 않게 된다.</param>
    public void SetPopupBuyItem(string aTitle, ShopInfozData aShopInfozData, OnCallBack aSuccessCallBack = null, string aErrorDesc = null)
    {
        // A null shop entry, a missing item record or an unrecognized price type returns without
        // opening anything.
        if(aShopInfozData == null)
        {
            return;
        }
        ItemInfozData aItemData = GameData.items.GetItem(aShopInfozData.nItemInfoIdx);
        if(aItemData == null)
        {
            return;
        }

        // Picks the currency icon from the price type; any other value reaches default and returns
        // before the popup is shown.
        switch(aShopInfozData.nBuyType)
        {
            case ShopGameData.ePriceType.CASH_PRICE:
                itemCostTypeSprite.spriteName = "main_topbg_cash";
                break;
            case ShopGameData.ePriceType.GHEM_PRICE:
                itemCostTypeSprite.spriteName = "main_topbg_ghem";
                break;
            case 5:
                itemCostTypeSprite.spriteName = "ms_fp";
                break;
            default:
                return;
        }

        itemNameLabel.text = LanguageData.UIString(aShopInfozData.szItemName_key);
        // Thousands-grouped price, e.g. 12345 becomes "12,345" and 0 stays "0".
        itemCostValueLabel.text = aShopInfozData.nBuyValue.ToString("#,##0");

        itemBuyingTextLabel.text = LanguageData.UIString(LanguageKey.Common_BuyPopup_DescLabel);
        itemDescLabel.text = LanguageData.UIString(aItemData.szItemDesc_Key);
        // Switches SetPopup to the purchase layout; the type is reset to Common once SetPopup
        // returns, so popups opened later from the network callback use the plain text layout.
        __popupType = PopupType.BuyItem;
        if(aErrorDesc == null)
        {
            // Confirming shows the spinner and sends the purchase; the reply hides the spinner and
            // replaces the popup with a success or failure message, and the caller's success
            // handler runs only after a successful reply.
            this.SetPopup(aTitle, string.Empty, delegate()
            {
                LoadingSpinner.Instance.Show();
                NetworkManager.BuyItem(aShopInfozData.nIdx, true, delegate(Protocol p)
                {
                    LoadingSpinner.Instance.Hide();
                    var ack = p as MSGSM_SHOP_BUY_ITEM;
                    if ((ack != null) && (ack.MSGHeader.bResult))
                    {
                        SetPopup(LanguageData.UIString(LanguageKey.Common_BuySuccess_TitleLabel), LanguageData.UIString(LanguageKey.Common_BuySuccess_DescLabel), null, null);
                        if (aSuccessCallBack != null)
                        {
                            aSuccessCallBack();
                        }
                    }
                    else
                    {
                        SetPopup(LanguageData.UIString(LanguageKey.Common_BuyFail_TitleLabel), LanguageData.UIString(LanguageKey.Common_BuyFail_DescLabel), null, null);
                    }
                });
            }, delegate()
            {
            });
        }
        else
        {
            // With an error reason the body shows that reason and no confirm callback is passed,
            // so ShowPopup offers only the close button and no purchase can be sent from this
            // popup.
            itemBuyingTextLabel.text = string.Empty;
            itemDescLabel.text = aErrorDesc;
            this.SetPopup(aTitle, string.Empty, null, null);
        }
        __popupType = PopupType.Common;
    }
    /// <summary>
    /// 팝업창을 종료 팝업으로 보여준다.
    /// </summary>
    /// <param name="aTitle">팝업창에 보여질 제목</param>
    public void SetPopupExit(string aTitle)
    {
        exitLabel1.text = LanguageData.UIString(LanguageKey.Quit_Popup_Desc);
        exitLabel2.text =LanguageData.UIString(LanguageKey.Quit_Popup_Desc2);
        _LoginEventInfo LoginInfo; 
        // Previews the next day's login reward at LoginEventInfoIdx + 1, wrapping to entry 0 once
        // that would reach 90, e.g. 88 shows entry 89 and 89 shows entry 0.
        if(UserData.Instance.LoginEventInfoIdx + 1 < 90)
        {
           LoginInfo = UserData.Instance.GotLoginEvent[UserData.Instance.LoginEventInfoIdx+1];
        }
        else        
        {
           LoginInfo = UserData.Instance.GotLoginEvent[0];
        }
        exitTomorrow.Init(LoginInfo, false);
        exitTomorrowLabel.text = LanguageData.UIString(LanguageKey.LoginEvent_Tomorrow);
        this.Show = true;
        // The exit layout applies only to this SetPopup call; confirming quits the application.
        __popupType = PopupType.Exit;
        this.SetPopup(aTitle, string.Empty, delegate()
        {
            Application.Quit();
        }, null);
        __popupType = PopupType.Common;
    }

    /// <summary>
    /// Sets the text, applies the layout for the current popup type, picks a random illustration,
    /// aligns the body, stores both callbacks and opens the popup; ShowMyInfoPopup passes alignLeft
    /// for its multi-line body.
    /// </summary>
    public void SetPopup(string _title, string _desc, OnCallBack _confirmCallback = null, OnCallBack _cancelCallback = null, bool alignLeft = false)
    {
        int tryCount = 0;
        Title = _title;
        Desc = _desc;
        int jobIdx = 0;
        switch (__popupType)
        {
            case PopupType.BuyItem:
                this.descLabel.gameObject.SetActive(false);
                this.itemNameLabel.gameObject.SetActive(true);
                exitContain.SetActive(false);
                break;
            case PopupType.Exit:
                this.descLabel.gameObject.SetActive(false);
                this.itemNameLabel.gameObject.SetActive(false);
                exitContain.SetActive(true);
                break;
            default:
                this.descLabel.gameObject.SetActive(true);
                this.itemNameLabel.gameObject.SetActive(false);
                exitContain.SetActive(false);
                break;
        }

        // Tries up to five random illustration indices from 0 to 74 until one loads; if all five
        // fail, the texture is left null.
        do
        {
            jobIdx = UnityEngine.Random.Range(0, 75);
            textureGirl.mainTexture = ResourceManager.Instance.LoadIllustIdx(jobIdx);
            tryCount++;
        } while (tryCount < 5 && textureGirl.mainTexture == null);

        if (alignLeft)
        {
            descLabel.alignment = NGUIText.Alignment.Left;
        }
		else
		{
			descLabel.alignment = NGUIText.Alignment.Center;
		}

        // The callbacks are stored before ShowPopup because ShowPopup chooses the visible buttons
        // from onCallback.
        SetPopup(_confirmCallback, _cancelCallback);
        ShowPopup();
    }

    public void SetPopup(OnCallBack _confirmCallback, OnCallBack _cancelCallback)
    {
        onCallback = _confirmCallback;
        onCancelCallBack = _cancelCallback;
    }

    /// <summary>
    /// No confirm callback is passed, so ShowPopup shows only the close button; the trigger popup
    /// check with argument 1 is stored as the cancel callback and runs only when ClickedCancelBtn
    /// fires.
    /// </summary>
    public void ShowInsufficientGhemPopup()
    {
        SetPopup(LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupTitle),
                LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupDesc),
                null,
                delegate()
                {
                    TriggerPopupManager.CheckPopupAndShow(1);
                });
    }

    public void ShowInsufficientCashPopup()
    {
        SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle),
                LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc),
                null,
                null);
    }

    /// <summary>
    /// Same pattern as the ghem popup, with the trigger check for argument 5 as the cancel
    /// callback.
    /// </summary>
    public void ShowInsufficientStaminaPopup()
    {
        SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_StaminaTitle),
                LanguageData.UIString(LanguageKey.MissionStart_Error_StaminaDesc),
                null,
                delegate()
                {
                    TriggerPopupManager.CheckPopupAndShow(5);
                });
    }

    /// <summary>
    /// Builds a summary with NGUI colour tags ([ffff00] … [-]) covering nickname, experience, base
    /// level, part-time retries and active timed items, and shows it left-aligned.
    /// </summary>
    public void ShowMyInfoPopup()
    {
        StringBuilder sb = new StringBuilder();
        // Shifts Now by the gap between the local clock and the time converted from NowDate4STP,
        // giving Now + (Now − t): if t is ten minutes behind the local clock, the comparison time
        // ends up ten minutes ahead.
        DateTime Now = DateTime.Now;
        Now += (DateTime.Now - LAUtils.LocalTimeFromEpoch1000(UserData.Instance.PCInfo.m_Data.NowDate4STP));

        sb.AppendFormat("{0}: [ffff00]{1}[-]\n\n", LanguageData.UIString(LanguageKey.Nickname), UserData.Instance.Nickname);
        // The "#,###" format groups thousands, e.g. 1234567 becomes "1,234,567", but prints
        // nothing for an experience of 0.
        sb.AppendFormat("{0}: [ffff00]{1:#,###}[-]\n\n", LanguageData.UIString(LanguageKey.Rank_Exp), UserData.Instance.Exp);
        sb.AppendFormat("{0}: [ffff00]{1}[-]\n\n", LanguageData.UIString(LanguageKey.OperationBase_Title), string.Format(LanguageData.UIString(LanguageKey.Evolve_Level_Format), UserData.Instance.OperationBaseInfo.Level));

        sb.AppendFormat("{0}: {1}\n\n", LanguageData.UIString(LanguageKey.World_Arbeit_Btn), string.Format(LanguageData.UIString(LanguageKey.Format_RestTry), UserData.Instance.PartTimeReset));

        for (int i = 0; i < UserData.Instance.UseItemList.Count; i++)
        {
            DateTime aftertime;
            TimeSpan LeftTime;

            var item = GameData.items.GetItem(UserData.Instance.UseItemList[i].Idx);
            aftertime = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.UseItemList[i].EndDate);
            // Expired items, and items missing from the item table, are skipped; remaining time is shown in whole days, so under a day
            // left shows as 0.
            if (item != null && aftertime >= Now)
            {
                LeftTime = aftertime - Now;
                sb.AppendFormat(LanguageData.UIString(LanguageKey.UseItem_Desc), LanguageData.UIString(item.szItemName_Key), LeftTime.Days);
                sb.Append("\n\n");
            }
        }

        SetPopup(LanguageData.UIString(LanguageKey.MyInfo),
            sb.ToString(),
            null,
            null, true);
    }

    /// <summary>
    /// Closing comes first, so a callback that reopens the popup leaves it shown; onCallback is
    /// cleared before the call, so a callback that installs a new confirm callback through SetPopup
    /// keeps it.
    /// </summary>
    public void ClickedConfirmBtn()
    {
        ClosePopup();

        if (onCallback != null)
        {
            tempCallback = onCallback;
            onCallback = null;
            tempCallback();
        }
    }

    /// <summary>
    /// Same order as ClickedConfirmBtn, applied to the cancel callback.
    /// </summary>
    public void ClickedCancelBtn()
    {
        ClosePopup();

        if (onCancelCallBack != null)
        {
            tempCallback = onCancelCallBack;
            onCancelCallBack = null;
            tempCallback();
        }

    }

    /// <summary>
    /// Sends the purchase at once with no confirmation step; a null entry, or a failed or
    /// unexpected reply, shows the failure popup, and a successful reply changes nothing here.
    /// </summary>
    private void __ShowTypeBuyItem(ShopInfozData shopInfozData)
    {
        if (shopInfozData == null)
        {
            this.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }
        NetworkManager.BuyItem(shopInfozData.nIdx, true, delegate(Protocol p)
        {
            var ack = p as MSGSM_SHOP_BUY_ITEM;
            if ((ack != null) && (ack.MSGHeader.bResult))
            {
            }
            else
            {
                this.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
                return;
            }
        });
    }

    /// <summary>
    /// Resolves the shop entry from the item's itemIdx; a null item or an unknown index shows the
    /// failure popup instead of sending a request.
    /// </summary>
    public void ShowTypeBuyItem(ShopItem shopItem)
    {
        if (shopItem == null)
        {
            this.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }
        ShopInfozData shopInfozData = GameData.shops.GetShopItem(shopItem.itemIdx);
        if (shopInfozData == null)
        {
            this.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }
        __ShowTypeBuyItem(shopInfozData);
    }

    /// <summary>
    /// Same as the ShopItem overload, but takes the shop index directly.
    /// </summary>
    public void ShowTypeBuyItem(int shopItemIdx)
    {
        ShopInfozData shopInfozData = GameData.shops.GetShopItem(shopItemIdx);
        if (shopInfozData == null)
        {
            this.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }
        __ShowTypeBuyItem(shopInfozData);
    }

}
