/*
 * Fills one scroll-list row for a ghem purchase from a GhemInfozData record and runs the purchase
 * when the row is clicked. Init sets the amount, bonus and price labels, picks an icon tier and
 * shows a tag badge chosen by nTag, starting a looping badge animation. It also keeps the record,
 * which OnClicked and BuyGhem read later, so Init must run first. OnClicked opens a confirm popup
 * whose confirm action calls BuyGhem. BuyGhem checks local cash, shows a spinner, sends the
 * request and sets a result popup when the reply succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopGhemItem : cUIScrollListBase
{
    public UILabel GhemLabel;
    public UILabel GhemBonusLabel;
    public UILabel PriceLabel;
    public UISprite GhemSprite;
    public UISprite TagSprite;
    public UISpriteAnimation TagSpriteAnimation;
    public UILabel TagLabel_New;
    public UILabel TagLabel_Hot;
    public UILabel TagLabel_Sale;
    public UILabel TagLabel_Bonus;

    /// <summary>
    /// Icon tiers in ascending order; Init indexes them from the end, so lower nIdx values get
    /// larger tiers.
    /// </summary>
    private int[] moneyChunks = new int[] { 1000, 5000, 10000, 50000, 100000, 500000 };

    private GhemInfozData ghemInfozData;

    public void Init(GhemInfozData infozData)
    {
        // nGhem includes the bonus, so the base label shows the total minus the bonus. For
        // example, nGhem 1100 with nBonusValue 100 shows "1,100"-style grouping as "1,000" and
        // "+100".
        int ghem = infozData.nGhem - infozData.nBonusValue;
        int bonus = infozData.nBonusValue;

        GhemLabel.text = string.Format("{0:n0}", ghem);
        if (bonus > 0)
        {
            GhemBonusLabel.text = string.Format("+{0:n0}", bonus);
        }
        else
        {
            GhemBonusLabel.text = string.Empty;
        }
        PriceLabel.text = infozData.nNeedCash.ToString();

        // With six tiers, nIdx 1 gives index 5 (500000) and nIdx 6 gives index 0 (1000).
        // Out-of-range values are clamped: nIdx 0 gives 6, clamped to 5, and nIdx 10 gives -4,
        // clamped to 0.
        int moneyChunk = Mathf.Clamp(moneyChunks.Length - infozData.nIdx, 0, moneyChunks.Length - 1);

        GhemSprite.spriteName = spriteName(moneyChunks[moneyChunk]);

        // Stored for OnClicked and BuyGhem, which have no other source for the cost, amount and
        // index.
        ghemInfozData = infozData;

        // nTag picks the badge: 0 hides it, 1 shows a sale percent, 2 a bonus percent, 3 "HOT", 4
        // "NEW", and 5 "1 + 1" on the HOT label. Any other value leaves the badge objects as they
        // were.
        switch (infozData.nTag)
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
                    // The digit is appended to the string, giving the prefix
                    // "eff_shop_decoration1".
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 1;
                    TagLabel_Sale.gameObject.SetActive(true);
                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(false);
                    TagLabel_New.gameObject.SetActive(false);
                    // The newline puts "OFF" under the percent. For example, nTagValue 30 shows
                    // "30%" above "OFF".
                    TagLabel_Sale.text = infozData.nTagValue.ToString() + "%\nOFF";

                    // The base delay differs per tag, and up to half a second of random time is
                    // added, so rows with the same tag fall out of step. The coroutine runs until
                    // the GameObject is deactivated or destroyed.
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
                    TagLabel_Bonus.text = infozData.nTagValue.ToString() + "%\nBonus";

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
                    // Cases 1 and 4 leave the badge position unchanged; cases 2, 3 and 5 move it
                    // to (-60, -45).
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 4;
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
                    // Reuses animation 3 and the HOT label, with different text.
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + 3;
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
    }

    private string spriteName(int value)
    {
        return string.Format("ms_item_ghem{0}", value);
    }


    /// <summary>
    /// The confirm text is filled with the cash cost and the total ghem, bonus included. The cancel
    /// callback does nothing.
    /// </summary>
    public void OnClicked()
    {
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyGhem_PopupTitle),
            string.Format(LanguageData.UIString(LanguageKey.Shop_BuyGhem_PopupDesc), ghemInfozData.nNeedCash, ghemInfozData.nGhem),
            () =>
            {
                BuyGhem();
            },
            () =>
            {
                
            }, false);
    }

    private void BuyGhem()
    {
        // Checks the cached local cash before contacting the server. On a shortfall, an error
        // popup is shown and no request is sent.
        if (UserData.Instance.Cash < ghemInfozData.nNeedCash)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle), 
                LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc), null, null, false);
            CommonPopup.Instance.ShowPopup();
            return;
        }

        LoadingSpinner.Instance.Show();

        NetworkManager.BuyGhem(ghemInfozData.nIdx, (Protocol p) =>
        {
            // Hidden first in the callback, so the spinner also goes away on a failed or
            // unexpected reply.
            LoadingSpinner.Instance.Hide();

            MSGSM_Shop_Buy_Ghem response = p as MSGSM_Shop_Buy_Ghem;
            // A reply of another protocol type, or one whose header result is false, ends without
            // any message.
            if(response == null || !response.MSGHeader.bResult)
            {
                return;
            }
            
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyGhem_PopupTitle), LanguageData.UIString(LanguageKey.Shop_BuyGhem_ResultDesc), null, null, false);
           
        });
    }

    /// <summary>
    /// Loops forever: it plays the badge animation and waits frame by frame until it stops. It then
    /// rewinds and pauses on the first frame, and waits the given seconds before the next play.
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

            // Rewinding before pausing keeps the first frame on screen during the wait.
            TagSpriteAnimation.ResetToBeginning();
            TagSpriteAnimation.Pause();

            yield return new WaitForSeconds(time);
        }
    }
}
