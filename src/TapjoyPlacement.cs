/*
 * Receives Tapjoy SDK callbacks for two placements and the virtual currency, and most of them only
 * log. The currency-balance callback does the real work. It redeems a positive balance through a
 * server ViewMovieAD request, and only after the server succeeds does it spend that balance at
 * Tapjoy and rebuild the local inventory from the reply. On a zero balance it queries again while
 * nRequestCnt allows; otherwise it clears the send state and hides the spinner.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyPlacement
{

	public bool IsVideoReady { get; private set; }
    public bool IsOfferReady { get; private set; }
    
    private TJPlacement _videoPlacement;
    private TJPlacement _offerPlacement;

    /// <summary>
    /// Placement names for the video and offer content.
    /// </summary>
    private string szVideoName = "AutoPlayVideoShow";
    private string szOfferName = "OfferwallShow";

    public bool bRequestEnd;

    /// <summary>
    /// Remaining balance re-queries allowed when Tapjoy reports zero; starting at 0 means no retry.
    /// </summary>
    public int nRequestCnt;

    public TapjoyPlacement()
    {
        bRequestEnd = false;
        // No retries are allowed and no request has finished at construction.
        nRequestCnt = 0;
    }

    ~TapjoyPlacement()
    {
    }

    public void ShowVideo()
    {
    }


    //===========================================================

    private void HandleOnOffersResponse()
    {
        DebugEx.Log("=====> HandleOnOffersResponse");
    }

    private void HandleOnOffersResponseFailure(string errorMessage)
    {
        DebugEx.LogWarning("=====> HandleOnOffersResponseFailure");
    }

    private void HandleOnRequestSuccess(TJPlacement placement)
    {
        DebugEx.Log(string.Format("=====> HandleOnRequestSuccess ({0})", placement.GetName()));
        // Logs whether the placement's content is ready after the request succeeded.
        DebugEx.Log(string.Format("=====>=====> {0} is {1}", placement.GetName(), placement.IsContentReady() ? "Ready" : "Not Ready"));
    }

    private void HandleOnRequestFailure(TJPlacement placement, string error)
    {
        DebugEx.LogWarning(string.Format("=====> HandleOnRequestFailure({0}, {1})", placement.GetName(), error));
    }

    private void HandleOnContentReady(TJPlacement placement)
    {
        DebugEx.Log(string.Format("=====> HandleOnContentReady({0})", placement.GetName()));
    }

    private void HandleOnContentShow(TJPlacement placement)
    {
        DebugEx.Log(string.Format("=====> HandleOnContentShow({0})", placement.GetName()));
    }

    private void HandleOnContentDismiss(TJPlacement placement)
    {
        DebugEx.Log(string.Format("=====> HandleOnContentDismiss({0})", placement.GetName()));
    }

    private void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
    {
        DebugEx.Log("=====> HandleOnPurchaseRequest");
    }

    private void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
    {
        DebugEx.Log("=====> HandleOnRewardRequest");
    }

    private void HandleOnAwardCurrencyResponse(string currencyName, int balance)
    {
        DebugEx.Log(string.Format("=====> HandleOnAwardCurrencyResponse({0}, {1})", currencyName, balance));
    }

    private void HandleOnAwardCurrencyResponseFailure(string errorMessage)
    {
        DebugEx.LogWarning(string.Format("=====> HandleOnAwardCurrencyResponseFailure({0})", errorMessage));
    }

    private void HandleOnSpendCurrencyResponse(string currencyName, int balance)
    {
        DebugEx.Log(string.Format("=====> HandleOnSpendCurrencyResponse({0}, {1})", currencyName, balance));
    }

    private void HandleOnSpendCurrencyResponseFailure(string errorMessage)
    {
        DebugEx.LogWarning(string.Format("=====> HandleOnSpendCurrencyResponseFailure({0})", errorMessage));
    }

    private void HandleOnGetCurrencyBalanceResponse(string currencyName, int balance)
    {
        DebugEx.Log(string.Format("=====> HandleOnGetCurrencyBalanceResponse({0}, {1})", currencyName, balance));
        if (balance > 0)
        {
            NetworkManager.PopAllSendState();
            // The balance goes to the server request, and the callback receives its reply
            // protocol.
            NetworkManager.ViewMovieAD(balance, p =>
            {
                MSGSM_ViewMovieAD data = p as MSGSM_ViewMovieAD;
                if (data != null && data.MSGHeader.bResult)
                {
                    // Spending happens only after the server confirms, so a failed request leaves
                    // the Tapjoy balance for a later query.
                    Tapjoy.SpendCurrency(balance);
                    // The item list is replaced wholesale by the inventory in the reply, not
                    // merged.
                    UserData.Instance.Items.Clear();
                    foreach (var item in data.m_Data.m_Inven.Values)
                    {
                        UserData.Instance.Items.Add(new UserItemData(item));
                    }
                    // The popup reports the balance times three; for example, a balance of 5 shows
                    // 15.
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Etc_Item_Btn), string.Format(LanguageData.UIString(LanguageKey.FreeCharge_Cash_Piece), balance * 3));
                }
                else
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Error_Title));
                }
                // The spinner is hidden on success and failure alike.
                LoadingSpinner.Instance.Hide();
            });
        }
        else
        {
            // Example: with nRequestCnt at 2, each of two zero answers triggers another query, and
            // the third zero answer ends the wait.
            if (nRequestCnt > 0)
            {
                nRequestCnt--;
                Tapjoy.GetCurrencyBalance();
            }
            else
            {
                // With no retries left, the send state is cleared and the spinner hidden without
                // any server call.
                NetworkManager.PopAllSendState();
                LoadingSpinner.Instance.Hide();
            }

        }
    }

    private void HandleOnGetCurrencyBalanceResponseFailure(string errorMessage)
    {
        DebugEx.LogWarning(string.Format("=====> HandleOnGetCurrencyBalanceResponseFailure({0})", errorMessage));
    }

    private void HandleOnEarnedCurrency(string currencyName, int amount)
    {
        DebugEx.Log(string.Format("=====> HandleOnEarnedCurrency({0}, {1})", currencyName, amount));
    }

    private void HandleOnVideoStart()
    {
        DebugEx.Log("=====> HandleOnVideoStart");
    }

    private void HandleOnVideoError(string errorMessage)
    {
        DebugEx.LogWarning("=====> HandleOnVideoError");
    }

    private void HandleOnVideoComplete()
    {
        DebugEx.Log("=====> HandleOnVideoComplete");
    }

}
