/*
 * Configures and runs a purchase or use-item popup from a _TriggerPopup record. SetPopup resolves
 * a shop item, a gacha entry or an owned item from the record's indexes, fills the price, text,
 * portrait and reward icons, then opens the popup. When the buy button is pressed, a valid
 * use-item index sends a use-item request; otherwise the popup buys through the shop or the gacha
 * after a local cash check. Successful purchases fire the manager's one-shot success delegate and
 * report the record's key to TriggerPopupManager.
 */
using System;
using UnityEngine;

public class TriggerPopup : MonoBehaviour
{
    public GameObject popupObj;
    public Animation popupAnim;

    public AudioClip popupShowClip;
    
    public UILabel titleLabel;
    public UILabel descLabel;

    public Reward reward;

    public GameObject RaidTicketObj;

    public GameObject ChallengeResetObj;
    
    public GameObject StaminaObj;

    public UILabel priceLabel;

    public UILabel buyBtnLabel;
    public UILabel closeBtnLabel;

    public UITexture girlTexture;

    public bool isShow;

    /// <summary>
    /// Kept from the last SetPopup for the click handlers and the network calls.
    /// </summary>
    _TriggerPopup popupInfo;

    /// <summary>
    /// Passed to the shop purchase. Coin and HP items set it to true, and raid ticket and challenge
    /// reset items set it to false. The gacha and unknown branches leave the previous value, which
    /// starts as true.
    /// </summary>
    bool isUseItem = true;

    /// <summary>
    /// Setting true activates the popup, plays the forward animation and the show sound. Setting
    /// false only deactivates it, with no closing animation.
    /// </summary>
    public bool Show
    {
        get { return isShow; }
        private set
        {
            isShow = value;
            popupObj.SetActive(value);
            
            if (isShow)
            {
                ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Forward);
                AudioManager.Instance.playSoundEffect(popupShowClip);
            }
        }
    }

    /// <summary>
    /// Lookup order: the shop entry's item first, then the gacha entry. Only when neither resolves
    /// is the use-item index read as an item.
    /// </summary>
    public void SetPopup(_TriggerPopup popupInfo)
    {
        this.popupInfo = popupInfo;
        
        var shopInfo = GameData.shops.GetShopItem(popupInfo.nShopInfoIdx);
        ItemInfozData itemInfo = null;
        if (shopInfo != null)
        {
            itemInfo = GameData.items.GetItem(shopInfo.nItemInfoIdx);
        }
        
        var gachaInfo = GameData.gachas.GetGacha(popupInfo.nGachaInfoIdx);

        if (itemInfo == null && gachaInfo == null)
        {
            itemInfo = GameData.items.GetItem(popupInfo.nUseItemIdx);
        }

        // A price of zero or less hides the price label entirely.
        var price = TriggerPopupManager.GetPrice(popupInfo);
        if (price > 0)
        {
            priceLabel.text = price.ToString();
            priceLabel.gameObject.SetActive(true);
        }
        else
        {
            priceLabel.gameObject.SetActive(false);
        }

        // The amount comes from the item's type value when an item was found, or the gacha count
        // otherwise. It stays 0 when neither exists.
        int amount = 0;

        if (itemInfo != null)
        {
            amount = itemInfo.nTypeValue;
        }
        else if (gachaInfo != null)
        {
            amount = gachaInfo.nCount;
        }
        
        
        closeBtnLabel.text = LanguageData.UIString(LanguageKey.TriggerPopup_Close_Btn);
        titleLabel.text = LanguageData.UIString(popupInfo.szPopupTitleStringKey);
        var descStr = LanguageData.UIString(popupInfo.szPopupDescStringKey);
        DebugEx.Log(descStr);
        // The localized description receives the price as {0} and the amount as {1}. For example,
        // price 300 and amount 50 fill those two slots.
        descLabel.text = string.Format(descStr, price, amount);
        girlTexture.mainTexture = ResourceManager.Instance.LoadIllust(popupInfo.szGirlTexture);

        // Each branch shows exactly one of the reward, raid ticket, challenge reset or stamina
        // displays and picks the buy button text.
        if (itemInfo != null)
        {
            if (itemInfo.nItemType == ItemInfozData.ItemType.COIN)
            {
                reward.SetReward(new RewardData(RewardData.RewardType.COIN, -1, amount, -1));
                reward.SetEnable(true);
                reward.gameObject.SetActive(true);
                RaidTicketObj.SetActive(false);
                ChallengeResetObj.SetActive(false);
                StaminaObj.SetActive(false);
                isUseItem = true;
                buyBtnLabel.text = LanguageData.UIString(LanguageKey.TriggerPopup_Buy_Btn);
            }
            else if ((itemInfo.nItemType == ItemInfozData.ItemType.RAID_TICKET) && GlobalVariables.areaCode != "KR")
            {
                reward.gameObject.SetActive(false);
                RaidTicketObj.SetActive(true);
                ChallengeResetObj.SetActive(false);
                StaminaObj.SetActive(false);
                isUseItem = false;
                buyBtnLabel.text = LanguageData.UIString(LanguageKey.TriggerPopup_Buy_Btn);
            }
            else if (itemInfo.nItemType == ItemInfozData.ItemType.CHALLENGE_RESET)
            {
                reward.gameObject.SetActive(false);
                RaidTicketObj.SetActive(false);
                ChallengeResetObj.SetActive(true);
                StaminaObj.SetActive(false);
                isUseItem = false;
                buyBtnLabel.text = LanguageData.UIString(LanguageKey.TriggerPopup_Buy_Btn);
            }
            else if (itemInfo.nItemType == ItemInfozData.ItemType.HP)
            {
                reward.gameObject.SetActive(false);
                RaidTicketObj.SetActive(false);
                ChallengeResetObj.SetActive(false);
                StaminaObj.SetActive(true);
                isUseItem = true;
                // The button reads as "use" when the record names an owned item to consume, and
                // "buy" otherwise.
                if (popupInfo.nUseItemIdx > -1)
                {
                    buyBtnLabel.text = LanguageData.UIString(LanguageKey.ItemInventory_Item_UseBtn);
                }
                else
                {
                    buyBtnLabel.text = LanguageData.UIString(LanguageKey.TriggerPopup_Buy_Btn);
                }
            }
            else
            {
                DebugEx.LogError("unknown trigger popup type");
            }
        }
        else if (gachaInfo != null)
        {
            // A gacha purchase shows a fixed reward icon with amount 0, and uses the generic buy
            // title as the button text.
            reward.SetReward(new RewardData(RewardData.RewardType.CB, -1, 0, -1));
            reward.SetEnable(true);
            reward.gameObject.SetActive(true);
            RaidTicketObj.SetActive(false);
            ChallengeResetObj.SetActive(false);
            buyBtnLabel.text = LanguageData.UIString(LanguageKey.Common_BuyPopup_TitleLabel);
        }
        else
        {
            DebugEx.LogError("unknown trigger popup type");
        }

        ShowPopup();
    }

    public void ShowPopup()
    {
        Show = true;
    }

    public void ClosePopup()
    {
        Show = false;
    }
    
    public void OnClickCloseBtn()
    {
        ClosePopup();
    }

    /// <summary>
    /// The popup closes before the request is sent. A use-item index above -1 takes priority over
    /// any shop or gacha index.
    /// </summary>
    public void OnClickBuyBtn()
    {
        ClosePopup();
        
        if (popupInfo.nUseItemIdx > -1)
        {
            UseItem();
        }
        else
        {
            BuyItem();
        }
    }

    /// <summary>
    /// If the user does not own the item, the spinner is hidden again and nothing is sent. Exactly
    /// one unit is consumed per request.
    /// </summary>
    public void UseItem()
    {
        LoadingSpinner.Instance.Show();
        UserItemData data = UserData.Instance.GetItem(popupInfo.nUseItemIdx);

        if (data == null)
        {
            LoadingSpinner.Instance.Hide();
            return;
        }

        NetworkManager.UseItem(data.Idx, 1, p =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Use_Item msg = p as MSGSM_Use_Item;
            if (msg == null || !msg.MSGHeader.bResult)
                return;
        });
    }

    /// <summary>
    /// The cash check uses the same GetPrice value that SetPopup displayed. A shop index of 0 or
    /// more takes priority over a gacha index.
    /// </summary>
    public void BuyItem()
    {
        var price = TriggerPopupManager.GetPrice(popupInfo);
        
        //잔액이 충분한 경우
        if (UserData.Instance.Cash >= price)
        {
            if (popupInfo.nShopInfoIdx >= 0)
            {
                LoadingSpinner.Instance.Show();
                NetworkManager.BuyItem(popupInfo.nShopInfoIdx, isUseItem, p =>
                {
                    LoadingSpinner.Instance.Hide();
                    MSGSM_SHOP_BUY_ITEM msg = p as MSGSM_SHOP_BUY_ITEM;
                    if (msg == null || !msg.MSGHeader.bResult)
                        return;

                    if (UserData.Instance.Items.Count < 0)
                    {
                        DebugEx.LogError("Shop Item Count Error");
                        CommonPopup.Instance.SetPopup("Error", "Shop Item Count Error", null, null, false);
                        return;
                    }
                    
                    // The success delegate is invoked at most once and then cleared, so a later
                    // purchase does not fire it again unless it is set anew.
                    if (TriggerPopupManager.buySuccessDel != null)
                    {
                        TriggerPopupManager.buySuccessDel();
                        TriggerPopupManager.buySuccessDel = null; 
                    }

                    TriggerPopupManager.BuyItem(popupInfo.szKey);

                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_BuySuccess_TitleLabel),
                                                  LanguageData.UIString(LanguageKey.Common_BuySuccess_DescLabel), null, null, false);
                });
            }
            else if (popupInfo.nGachaInfoIdx >= 0)
            {
                GachaResultPanel.SetUserCardBooks();
                LoadingSpinner.Instance.Show();
                NetworkManager.BuyGacha(popupInfo.nGachaInfoIdx, p =>
                {
                    LoadingSpinner.Instance.Hide();
                    MSGSM_SHOP_BUY_GOTCHA msg = p as MSGSM_SHOP_BUY_GOTCHA;
                    if (msg == null || !msg.MSGHeader.bResult)
                        return;

                    if (TriggerPopupManager.buySuccessDel != null)
                    {
                        TriggerPopupManager.buySuccessDel();
                        TriggerPopupManager.buySuccessDel = null;
                    }

                    TriggerPopupManager.BuyItem(popupInfo.szKey);
                    
                    // The cards returned in the response feed the gacha result panel, recorded as
                    // a cash purchase, before that panel is opened.
                    GachaResultPanel.InitResultInfo(msg.m_Data.Cardz, GachaGameData.BuyTypeCash);
                    MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
                });
            }
            else
            {
                DebugEx.LogError("unknown trigger popup type");
            }
        }
        else
        {
            // With too little cash no request is made, and only the insufficient-cash popup is
            // shown.
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle),
                LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc), null, null, false);
        }
    }
}
