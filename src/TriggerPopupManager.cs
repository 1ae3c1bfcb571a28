/*
 * Decides whether to show a purchase popup for a given trigger type and keeps per-day show and
 * purchase counters. Init requests the popup table from the server once, keeps only entries with
 * nApply above zero and appends one hard-coded entry. CheckPopupAndShow then filters that shared
 * static list by type, affordability, daily show cap, a global flag for type 4 and required item,
 * and makes a random roll. When an entry wins, ShowPopup hands it to the main-menu popup and
 * raises today's show count. Counts live in PlayerPrefs under keys that include today's date and
 * the user id.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerPopupManager
{
    public delegate void voidDelNoArg();

    static bool isInit = false;
    public static List<_TriggerPopup> infoList = new List<_TriggerPopup>();
    public static voidDelNoArg buySuccessDel = null;

    public static void Init()
    {
        // isInit is set before the response arrives, so every later call returns here even if the
        // response had bResult false and the list stayed empty.
        if (true == isInit)
            return;
        isInit = true;

        NetworkManager.GetTriggerPopupInfo((Protocol p) =>
        {
            MSGSM_Trigger_Popup msg = p as MSGSM_Trigger_Popup;

            if (msg == null || msg.MSGHeader.bResult == false)
                return;

            infoList.Clear();

            // Entries with nApply of zero or less are dropped and never considered by CheckPopup.
            foreach (var item in msg.m_Data.gInfo_TriggerPopUpz.Values)
            {
                if (item.nApply > 0)
                    infoList.Add(item);
            }

            // This entry is added without an nApply check and comes after all server entries. With
            // nProbability 10000 its roll always passes, and nMaxShowPerDay 0 and nUseItemIdx -1
            // turn off the show cap and the item requirement.
            _TriggerPopup stamina = new _TriggerPopup();

            stamina.nIdx = 4;
            stamina.szKey = "TriggerPopup_Stamina";
            stamina.nApply = 1;
            stamina.nType = 5;
            stamina.nProbability = 10000;
            stamina.nMaxShowPerDay = 0;
            stamina.nMaxBuyPerDay = 0;
            stamina.nMaxBuy = 0;
            stamina.nShopInfoIdx = 0;
            stamina.nGachaInfoIdx = -1;
            stamina.nUseItemIdx = -1;
            stamina.szGirlTexture = "020_01";
            stamina.szPopupTitleStringKey = "TriggerPopup_Common_Title";
            stamina.szPopupDescStringKey = "TriggerPopup_Stamina_Desc";
            infoList.Add(stamina);
        });
    }

    /// <summary>
    /// Both lookups always run. A shop item wins over a gacha, and 0 is returned when neither is
    /// found, so such an entry always passes the cash check.
    /// </summary>
    public static int GetPrice(_TriggerPopup info)
    {
        ShopInfozData shop = GameData.shops.GetShopItem(info.nShopInfoIdx);
        GachaInfozData gacha = GameData.gachas.GetGacha(info.nGachaInfoIdx);
        if (shop != null)
        {
            return shop.nBuyValue;
        }
        else if (gacha != null)
        {
            return gacha.nBuyCost;
        }
        return 0;
    }

    static int CheckPopup(int type)
    {
        // Entries are tried in list order. An entry that passes every filter but fails its roll
        // lets the loop go on, so later entries still get a chance, and -1 means none won.
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].nType != type)
                continue;

            if (GetPrice(infoList[i]) > UserData.Instance.Cash)
                continue;

            if (infoList[i].nMaxShowPerDay > 0 && ShowCountToday(infoList[i].szKey) >= infoList[i].nMaxShowPerDay)
                continue;

            if (type == 4 && GlobalVariables.Check_nStar)
                continue;

            if (infoList[i].nUseItemIdx > -1 && UserData.Instance.GetNumItem(infoList[i].nUseItemIdx) < 1)
                continue;

            // Random.Range with int bounds excludes the upper bound, giving 0 to 9999.
            // nProbability 2500 therefore wins on 25 percent of rolls.
            int r = Random.Range(0, 10000);
            if (r < infoList[i].nProbability)
                return infoList[i].nIdx;

        }
        return -1;
    }

    static void ShowPopup(int idx)
    {
        _TriggerPopup info = getPopupInfo(idx);
        if (info != null)
        {
            MainMenuPanelManager.Instance.TriggerPopup.SetPopup(info);
            // The show count is raised after the popup is set, so the popup shown now counts
            // against nMaxShowPerDay on the next check.
            int count = ShowCountToday(info.szKey);
            count++;
            SetShowCountToday(info.szKey, count);
        }
    }

    public static void BuyItem(string key)
    {
        int count = BuyCountToday(key);
        count++;
        SetBuyCountToday(key, count);
    }

    static _TriggerPopup getPopupInfo(int idx)
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].nIdx == idx)
                return infoList[i];
        }

        return null;
    }

    public static void CheckPopupAndShow(int type, voidDelNoArg successDel = null)
    {
        int idx = CheckPopup(type);
        if (idx >= 0)
        {
            ShowPopup(idx);
            // The callback is replaced only when a popup is shown. If nothing qualifies, the
            // previous buySuccessDel stays in place.
            buySuccessDel = successDel;
        }
    }

    static string PrefsKey(string type, string key)
    {
        int year = System.DateTime.Now.Year;
        int month = System.DateTime.Now.Month;
        int day = System.DateTime.Now.Day;

        // Month and day are zero-padded to two digits, so month 3 gives "03". A new local date
        // gives new keys, and the counters start again from PlayerPrefs' default of 0.
        string today = string.Format("{0}{1:00}{2:00}", year, month, day);
        string id = UserData.Instance.Id;

        return string.Format("{0}.{1}.{2}.{3}", today, id, type, key);
    }

    static int BuyCountToday(string key)
    {
        string prefsKey = PrefsKey("BUYCOUNT", key);
        return PlayerPrefs.GetInt(prefsKey);
    }

    static void SetBuyCountToday(string key, int value)
    {
        string prefsKey = PrefsKey("BUYCOUNT", key);
        PlayerPrefs.SetInt(prefsKey, value);
    }

    public static int ShowCountToday(string key)
    {
        string prefsKey = PrefsKey("SHOWCOUNT", key);
        return PlayerPrefs.GetInt(prefsKey, 0);
    }

    static void SetShowCountToday(string key, int value)
    {
        string prefsKey = PrefsKey("SHOWCOUNT", key);
        PlayerPrefs.SetInt(prefsKey, value);
    }
}
