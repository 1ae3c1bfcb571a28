/*
 * Fills one row of a VIP level list from a VIP level record.
 */
using UnityEngine;

public class VIPItem : cUIScrollListBase
{
    public UILabel levelLabel;
    public UILabel levelValueLabel;
    public UILabel needPointLabel;
    public UILabel rewardGhemLabel;
    public UILabel bonusBuyCashLabel;
    public UILabel upgradeGhemLabel;
    public UILabel maxStaminaLabel;
    public UILabel specialMissionStaminaLabel;
    public UILabel dailyCashGachaLabel;
    public UILabel raidTicketLabel;
    public UILabel specialShopLabel;
    public UILabel probabilityCashGachaLabel;
    public UILabel buySpecialMaterialLabel;
    public UILabel MaxStaminaLabel;
    public UILabel MaxChargeStaminaLabel;
    public UILabel ChallengeResetLabel;
    public UILabel RaidResetLabel;
    public UILabel GirlCoolTimeTickLabel;
    public UILabel GirlCashGiftCountLabel;
    public UILabel MaxFPLabel;
    public UILabel MaxInventoryLabel;

    public void Init(VIPLevelInfozData infoz)
    {
        // The word and the level number sit in separate labels, so the number can be colored on
        // its own.
        levelLabel.text = "VIP";
        levelValueLabel.text = infoz.nVIPLevel.ToString();
        // The localized format string receives the accumulated VIP point requirement as {0}.
        needPointLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_Need_Point_Format), infoz.nAccVIPPoint);

        // This and the following nine labels all pass a literal 0 as the format argument. Each
        // shows its localized text with 0 filled in, whatever level is given.
        rewardGhemLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_Reward_Ghem_Format), 0);
        bonusBuyCashLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_Bonus_BuyCash_Format), 0);
        upgradeGhemLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_Upgrade_Ghem_Format), 0);
        maxStaminaLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_MaxStamina_Format), 0);
        specialMissionStaminaLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_SpecialMission_Stamina_Format), 0);
        dailyCashGachaLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_Daily_CashGacha_Format), 0);
        raidTicketLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_RaidReset_Format), 0);
        specialShopLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_SpecialShop_Format), 0);
        probabilityCashGachaLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_Probability_CashGacha_Format), 0);
        buySpecialMaterialLabel.text = string.Format(LanguageData.UIString(LanguageKey.Vip_Info_Buy_SpecialMaterial_Format), 0);

        int vipLevel = infoz.nVIPLevel;
        // The color depends only on the level number and comes from LAUtils.VIPLevelColor.
        levelValueLabel.color = LAUtils.VIPLevelColor(vipLevel);
    }
}
