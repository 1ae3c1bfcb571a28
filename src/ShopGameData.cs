/// <summary>
/// 상점 게임데이터
/// </summary>
public class ShopGameData
{
    /// <summary>
    /// Item accessors address the table by its row position, not by nItemInfoIdx.
    /// </summary>
    private ShopInfoz infoz;

    /// <summary>
    /// nBuyType values: the currency a shop item is paid in (see CanBuyItem).
    /// </summary>
    public static class ePriceType
    {
        public const int GHEM_PRICE = 2;
        public const int CASH_PRICE = 4;
    }

    /// <summary>
    /// These constants are row positions in dataArray, read directly by the price properties below.
    /// </summary>
    public static readonly int StaminaChargeIdx = 56;        // 스테미너 충전의 인덱스
    public static readonly int BuyInventoryIdx = 57;         // 인벤토리 슬롯 증가의 인덱스
    public static readonly int BuyFriendSlotIdx = 58;        // 친구 슬롯 증가의 인덱스
    public static readonly int BuyRaidTicketIdx = 60;        // 보스 레이드 티켓 구매의 인덱스
    public static readonly int BuyChallengeTicketIdx = 61;   // 도전하기 티켓 구매의 인덱스
    public static readonly int DeckSlotIdx3 = 96;            // 3번 째 덱 슬롯의 인덱스
    public static readonly int DeckSlotIdx4 = 62;            // 4번 째 덱 슬롯의 인덱스
    public static readonly int DeckSlotIdx5 = 63;            // 5번 째 덱 슬롯의 인덱스
    public static readonly int FirstContinueGame = 97;       // 1Step Continue Game idx.
    
    public ShopGameData(ShopInfoz infoz)
    {
        this.infoz = infoz;
    }

    public int Size {
        get {
            return infoz.dataArray.Length;
        }
    }

    public ShopInfozData GetShopItem(int idx)
    {
        if (idx < 0 || idx >= infoz.dataArray.Length) {
            return null;
        }
        
        return infoz.dataArray[idx];
    }

    /// <summary>
    /// Continue counts 1 to 5 map to item info 37 to 41. Any other count keeps -1 and normally
    /// returns null.
    /// </summary>
    public ShopInfozData GetContinueItem(int continueCount)
    {
        int continueItemInfoIdx = -1;
        switch(continueCount)
        {
            case (1):
                continueItemInfoIdx = 37;
                break;
            case (2):
                continueItemInfoIdx = 38;
                break;
            case (3):
                continueItemInfoIdx = 39;
                break;
            case (4):
                continueItemInfoIdx = 40;
                break;
            case (5):
                continueItemInfoIdx = 41;
                break;
        }

        for (int i = 0; i< infoz.dataArray.Length; ++i)
        {
            // Only rows whose nUsed is 2 or 99 are eligible. The first matching row wins.
            if (infoz.dataArray[i].nItemInfoIdx == continueItemInfoIdx
                && (infoz.dataArray[i].nUsed == 2 || infoz.dataArray[i].nUsed == 99))
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }

    public bool CanBuyItem(ShopInfozData shopInfozData)
    {
        if (shopInfozData == null)
        {
            return false;
        }
        
        // Only buy types 4, 2 and 5 are checked. Any other type is refused without showing a
        // popup.
        switch (shopInfozData.nBuyType)
        {
            case (4):   // 캐시
                // When the player is short, a popup is shown and false is returned. Calling this
                // method therefore has a visible side effect.
                if (UserData.Instance.Cash < shopInfozData.nBuyValue)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle), LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc), null, null, false);
                    return false;
                }
                break;

            case (2):   // 젬
                if (UserData.Instance.TotalGhem < shopInfozData.nBuyValue)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupTitle), LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupDesc), null, null, false);
                    return false;
                }
                break;

            case (5):   // 친구 포인트
                if (UserData.Instance.FriendPointNow < shopInfozData.nBuyValue)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_InsufficientFP_PopupTitle), LanguageData.UIString(LanguageKey.Common_InsufficientFP_PopupDesc), null, null, false);
                    return false;
                }
                break;
            
            default:
                return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// 아이템 가격을 조회함
    /// </summary>
    /// <param name="idx">아이템 인덱스</param>
    /// <returns>아이템 가격</returns>
    public int GetPrice(int idx)
    {
        ShopInfozData shopInfozData = GetShopItem(idx);
        if (shopInfozData != null) {
            return shopInfozData.nBuyValue;
        }

        // A missing item reports a price of 0, which looks the same as a free item.
        return 0;
    }
    
    /// <summary>
    /// 아이템의 명칭 키를 조회함
    /// </summary>
    /// <param name="idx">아이템 인덱스</param>
    /// <returns>명칭 키</returns>
    public string GetItemNameKey(int idx)
    {
        ShopInfozData shopInfozData = GetShopItem(idx);
        if (shopInfozData != null) {
            return shopInfozData.szItemName_key;
        }
        
        return null;
    }

    public ShopInfozData GetShopItemByItemNameKey(string itemNameKey)
    {
        // The same nUsed filter as GetContinueItem: 2 or 99. Keys are compared with ordinal string
        // equality.
        int USED = 2;
        
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].szItemName_key == itemNameKey
                && (infoz.dataArray[i].nUsed == USED || infoz.dataArray[i].nUsed == 99))
            {
                return infoz.dataArray[i];
            }
        }
        
        return null;
    }

    /// <summary>
    /// 스테미너 충전 가격을 조회함
    /// </summary>
    public int StaminaChargePrice { 
        get {
            // There is no bounds check. A table shorter than the constant index throws.
            return infoz.dataArray[StaminaChargeIdx].nBuyValue;
        }
    }

    /// <summary>
    /// 인벤토리 슬롯 증가 가격을 조회함
    /// </summary>
    public int BuyInventoryPrice { 
        get {
            return infoz.dataArray[BuyInventoryIdx].nBuyValue;
        }
    }

    /// <summary>
    /// 친구 슬롯 증가 가격을 조회함
    /// </summary>
    public int BuyFriendSlotPrice { 
        get {
            return infoz.dataArray[BuyFriendSlotIdx].nBuyValue;
        }
    }

    /// <summary>
    /// 보스 레이드 티켓 구매 가격을 조회함
    /// </summary>
    public int BuyRaidTicketPrice { 
        get {
            return infoz.dataArray[BuyRaidTicketIdx].nBuyValue;
        }
    }

    /// <summary>
    /// 도전하기 티켓 구매 가격을 조회함
    /// </summary>
    public int BuyChallengeTicketPrice { 
        get {
            return infoz.dataArray[BuyChallengeTicketIdx].nBuyValue;
        }
    }
}
