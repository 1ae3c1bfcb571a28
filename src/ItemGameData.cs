/*
 * Wraps the item table and defines numeric item identifiers and item types as enums and int
 * constants. GetItem and GetType read rows by array position after IsValidIdx checks bounds.
 * GetItemIdxByType and GetIconType instead scan the rows and match on the nItemType and nIdx
 * fields stored in each row.
 */
using System;
using UnityEngine;

public class ItemGameData
{
    /// <summary>
    /// Members without a value follow the one before, so LuckyCharm is 25, SuperPowerUp 26 and
    /// SuperMagnet 27. PowerUp restarts at 33, making SecondaryPowerUp 34 and ReduceCooltime 35,
    /// the same numbers as IngameAntiDamage, IngamePowerUp, IngameSubPowerUp and
    /// IngameReduceCooltime.
    /// </summary>
    public enum ID
    {
        InstantShield = 24,
        LuckyCharm,
        SuperPowerUp,
        SuperMagnet,
        PowerUp = 33,
        SecondaryPowerUp,
        ReduceCooltime
    }

    private ItemInfoz infoz;

    /// <summary>
    /// These are plain int constants. Cash is 3, the item type IAPGameData.CashInfoz filters on.
    /// MonthlyPayment and PackageItem equal Type.MonthlyPayment and Type.Package.
    /// </summary>
    public const int Stamina = 0;

    public const int AddInventory = 1;

    public const int FriendSlot = 2;

    public const int Cash = 3;

    public const int Ghem = 4;

    public const int RaidTicket = 5;

    public const int ChallengeTicket = 6;

    public const int CardDeckSlot = 21;

    public const int IngameBomb = 22;

    public const int IngameAntiDamage = 24;

    public const int MonthlyPayment = 27;

    public const int PackageItem = 28;

    public const int IngamePowerUp = 33;

    public const int IngameSubPowerUp = 34;

    public const int IngameReduceCooltime = 35;

    public const int GoldPiece = 39;

    /// <summary>
    /// Members without a value continue from the one before, so LuckyCharm is 14, ContinueGame 26
    /// and EnchantBonus_2 33.
    /// </summary>
    public enum Type
    {
        InstantShield = 13,
        LuckyCharm,
        ExpansionTrainingSlot = 25,
        ContinueGame,
        MonthlyPayment = 27,
        Package = 28,
        FirstOneTime = 29,
        StartPackage = 30,
        IdentifyScroll = 31,
        EnchantBonus_1_5 = 32,
        EnchantBonus_2,
        TrainingBonus_1_5 = 34,
        FavoriteBonus_1_5 = 35,
        ChangeNickname = 36,
        ArbeitTicket = 37,
        Unknown = 99999999
    }

    /// <summary>
    /// Item types of IAP purchases. Buying the title is buying the starter pack (Type.StartPackage).
    /// </summary>
    public enum eType
    {
        Title = 30
    }

    public ItemGameData(ItemInfoz infoz)
    {
        this.infoz = infoz;
    }

    public bool IsValidIdx(int idx)
    {
        bool result;
        if (idx < 0 || idx >= this.infoz.dataArray.Length)
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public ItemInfozData GetItem(int idx)
    {
        if (!this.IsValidIdx(idx))
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }

    /// <summary>
    /// Null rows are skipped. Returns the nIdx field of the first row with a matching nItemType,
    /// not its array position, or -1 when none matches.
    /// </summary>
    public int GetItemIdxByType(ItemGameData.Type type)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i] != null && this.infoz.dataArray[i].nItemType == (int)type)
            {
                return this.infoz.dataArray[i].nIdx;
            }
        }
        return -1;
    }

    public int GetType(int idx)
    {
        if (!this.IsValidIdx(idx))
        {
            return -1;
        }
        return this.infoz.dataArray[idx].nItemType;
    }

    /// <summary>
    /// Searches by the nIdx field, unlike GetType, which indexes by array position. A negative idx
    /// returns -1 without scanning.
    /// </summary>
    public int GetIconType(int idx)
    {
        if (idx < 0)
        {
            return -1;
        }
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nIdx == idx)
            {
                return this.infoz.dataArray[i].nIconType;
            }
        }
        return -1;
    }
}
