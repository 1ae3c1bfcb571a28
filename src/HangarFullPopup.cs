/*
 * Animated notice for a full hangar, offering to expand capacity, upgrade cards or sell cards.
 * Each button hides this popup first. Expand then hands off to CommonPopup for a priced
 * confirmation and a purchase request, while the other two switch the main menu panel.
 */
using UnityEngine;

public class HangarFullPopup : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel DescLabel;

    public UILabel ExpandBtnLabel;
    public UILabel UpgradeBtnLabel;
    public UILabel SaleBtnLabel;

    public bool isShow
    {
        get
        {
            return __isShow;
        }
    }

    private void Start()
    {
        TitleLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Title_Label);
        DescLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Desc_Label);
        ExpandBtnLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Expand_Btn);
        UpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Upgrade_Btn);
        SaleBtnLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Sale_Btn);
    }

    private bool __isShow;

    public AudioClip PopupShowClip;

    /// <summary>
    /// Plays the attached Animation's default clip forward and the show sound; isShow only tracks
    /// this flag.
    /// </summary>
    public void Show()
    {
        __isShow = true;
        ActiveAnimation.Play(this.animation, AnimationOrTween.Direction.Forward);
        AudioManager.Instance.playSoundEffect(PopupShowClip, 1.0f);
    }

    public void Hide()
    {
        __isShow = false;
        ActiveAnimation.Play(this.animation, AnimationOrTween.Direction.Reverse);
    }

    public void OnClickExpandBtn()
    {
        Hide();
        // Confirming shows the spinner and sends the inventory purchase; a successful reply shows
        // the new CardMax, while any other reply only hides the spinner.
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_Btn),
            string.Format(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_PopupDesc), GameData.shops.BuyInventoryPrice),
            delegate()
            {
                LoadingSpinner.Instance.Show();
                NetworkManager.BuyInventory(delegate(Protocol p)
                {
                    LoadingSpinner.Instance.Hide();
                    var ack = p as MSGSM_SHOP_BUY_ITEM;
                    if ((ack != null) && (ack.MSGHeader.bResult))
                    {
                        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_Btn),
                            string.Format(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_ResultDesc), UserData.Instance.CardMax),
                            null,
                            null);
                    }
                });
            },
            null);
    }

    public void OnClickUpgradeBtn()
    {
        Hide();

        // Upgrade and sale both leave this popup by changing the main menu panel; only expand
        // stays in the popup flow.
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_UPGRADE_SELECT);
    }

    public void OnClickSaleBtn()
    {
        Hide();

        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_SALE);
    }
}
