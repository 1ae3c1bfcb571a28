/*
 * Fills one scroll-list row for a shop item from a ShopInfozData record and forwards clicks to a
 * listener. Init sets the localized title, price, currency icon and item icon, plus an amount or
 * duration label. It also shows a tag badge with the same looping animation as the ghem row. It
 * stores the record's nIdx in itemIdx. OnClickBtn hands the row to onClickItem, which the owner
 * assigns, so the owner reads itemIdx to learn which record was picked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopItem : cUIScrollListBase
{
    public UILabel TitleLabel;
    public UILabel PriceLabel;
    public UILabel NumberLabel;
    public UISprite ItemSprite;
    public UISprite PriceCash;
    public UISprite TagSprite;
    public UISpriteAnimation TagSpriteAnimation;
    public UILabel TagLabel_New;
    public UILabel TagLabel_Hot;
    public UILabel TagLabel_Sale;
    public UILabel TagLabel_Bonus;

    public delegate void OnClickItemDel(ShopItem shopItem);

    /// <summary>
    /// Set at the end of Init from the record's nIdx. Outside code can read it but not change it.
    /// </summary>
    public int itemIdx { get; private set; }

    /// <summary>
    /// While this is null, clicks do nothing.
    /// </summary>
    public OnClickItemDel onClickItem;

    private string spriteName(int idx)
    {
        return GlobalVariables.GetItemIconSpriteName(idx);
    }

    public void Init(ShopInfozData item)
    {
        // The title comes from the localization key, not from szItemName.
        TitleLabel.text = LanguageData.UIString(item.szItemName_key);
        PriceLabel.text = item.nBuyValue.ToString();
        
        // Duration in days from the item table; it stays 0 when nItemInfoIdx matches no item.
        int period = 0;
        var findItem = GameData.items.GetItem(item.nItemInfoIdx);
        if(findItem != null)
        {
            period = findItem.nPeriod;
        }

        // Sizes the label to its text, so its width follows the number of price digits. The
        // currency icon is then placed at x = 180 minus that width: a 60-wide price puts it at
        // 120, and a wider price moves it further left.
        PriceLabel.AssumeNaturalSize();
        float pWidth = PriceLabel.width;
        PriceCash.gameObject.transform.localPosition = new Vector3(180 - pWidth, -1, 0);

        // Buy types other than ghem or cash leave whatever sprite the icon already had.
        if (item.nBuyType == ShopGameData.ePriceType.GHEM_PRICE)
        {
            PriceCash.spriteName = "ms_item_ghem1000";
        }
        else if (item.nBuyType == ShopGameData.ePriceType.CASH_PRICE)
        {
            PriceCash.spriteName = "ms_item_cash1";
        }
        ItemSprite.spriteName = spriteName(item.nItemInfoIdx);

        // The amount takes precedence over the duration. Amount 3 shows "3" even for a timed item,
        // and the period shows only when the amount is 1 or less. For example, period 7 fills the
        // localized day string with 7.
        if (item.nAmount > 1)
        {
            NumberLabel.text = item.nAmount.ToString();
            NumberLabel.gameObject.SetActive(true);
        }
        else if (period > 0)
        {
            NumberLabel.text = string.Format(LanguageData.UIString(LanguageKey.Common_Time_Day), period);
            NumberLabel.gameObject.SetActive(true);
        }
        else
        {
            NumberLabel.gameObject.SetActive(false);
        }

        // Uses the same tag rules as the ghem row. Here case 1 also moves the badge to (-135,
        // -32), and case 4 to (-135, 30).
        switch (item.nTag)
        {
            case 0:
                TagSprite.gameObject.SetActive(false);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                break;
            case 1:
                {
                    TagSprite.gameObject.SetActive(true);
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 1;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-135, -32, 0);
                    TagLabel_Sale.gameObject.SetActive(true);
                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(false);
                    TagLabel_New.gameObject.SetActive(false);
                    TagLabel_Sale.text = item.nTagValue.ToString() + "%\nOFF";

                    // The base delay differs per tag, and up to half a second of random time is
                    // added. The loop runs until the GameObject is deactivated or destroyed.
                    StartCoroutine(StartBtnAnimator(1.5f + UnityEngine.Random.Range(0.0f, 0.5f)));

                }
                break;
            case 2:
                {
                    TagSprite.gameObject.SetActive(true);
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 2;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-60, -45, 0);
                    TagLabel_Sale.gameObject.SetActive(false);
                    TagLabel_Bonus.gameObject.SetActive(true);
                    TagLabel_Hot.gameObject.SetActive(false);
                    TagLabel_New.gameObject.SetActive(false);
                    TagLabel_Bonus.text = item.nTagValue.ToString() + "%\nBonus";

                    StartCoroutine(StartBtnAnimator(2.75f + UnityEngine.Random.Range(0.0f, 0.5f)));
                }
                break;
            case 3:
                {
                    TagSprite.gameObject.SetActive(true);
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 3;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-60, -45, 0);
                    TagLabel_Sale.gameObject.SetActive(false);
                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(true);
                    TagLabel_New.gameObject.SetActive(false);
                    TagLabel_Hot.text = "HOT";

                    StartCoroutine(StartBtnAnimator(2.0f + UnityEngine.Random.Range(0.0f, 0.5f)));
                }
                break;
            case 4:
                {
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 4;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-135, 30, 0);
                    TagSprite.gameObject.SetActive(true);
                    TagLabel_Sale.gameObject.SetActive(false);
                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(false);
                    TagLabel_New.gameObject.SetActive(true);
                    TagLabel_New.text = "NEW";

                    StartCoroutine(StartBtnAnimator(2.25f + UnityEngine.Random.Range(0.0f, 0.5f)));
                }
                break;
            case 5:
                {
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 3;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-60, -45, 0);
                    TagSprite.gameObject.SetActive(true);
                    TagLabel_Sale.gameObject.SetActive(false);
                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(true);
                    TagLabel_New.gameObject.SetActive(false);
                    TagLabel_Hot.text = "1 + 1";

                    StartCoroutine(StartBtnAnimator(2.0f + UnityEngine.Random.Range(0.0f, 0.5f)));
                }
                break;
            default:
                break;
        }

        // Assigned last, after the labels and badge are set up.
        itemIdx = item.nIdx; 
    }

    public void OnClickBtn()
    {
        // Passes the whole row so the listener can read itemIdx from it.
        if(onClickItem != null)
        {
            onClickItem(this);
        }
    }

    /// <summary>
    /// Same loop as the ghem row: play, wait until it stops, rewind, pause on the first frame, then
    /// wait the given seconds.
    /// </summary>
    IEnumerator StartBtnAnimator(float time)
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
}
