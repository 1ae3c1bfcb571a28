using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a cash purchase from the shop: asks the server whether the product may be bought, pays at
/// the store through IAPManager, and hands the receipt to the server, which gives the cash. Only a
/// receipt the server accepts counts; onCallback then runs (the shop refreshes its VIP info).
/// </summary>
public class CashShopHelper
{
	public delegate void OnCallBack();

	private static CashShopHelper instance = null;
	public static CashShopHelper Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CashShopHelper();
			}
			return instance;
		}
	}

	/// <summary>
	/// Set by the shop's cash items; the last one set is called.
	/// </summary>
	public OnCallBack onCallback;

	public void BuyIAP(IAPInfozData iapData)
	{
		if (iapData == null)
		{
			DebugEx.LogError("BuyIAP : no IAP data");
			return;
		}

		LoadingSpinner.Instance.Show();
		// A refused check or a failed reply ends here: NetworkManager shows the error.
		NetworkManager.CheckIAP(iapData.nIdx, delegate(Protocol p)
		{
			MSGSM_Check_IAP check = p as MSGSM_Check_IAP;
			if (check == null || check.MSGHeader.bResult == false)
			{
				LoadingSpinner.Instance.Hide();
				return;
			}

			IAPManager.Instance.Purchase(iapData,
				delegate(IAPManager.Receipt receipt)
				{
					SendReceipt(iapData, receipt);
				},
				delegate(string error)
				{
					LoadingSpinner.Instance.Hide();
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null, false);
				});
		});
	}

	/// <summary>
	/// Delivers purchases that were paid at the store but never reached the server (for example
	/// when the game was closed in between). The shop runs it each time it opens.
	/// </summary>
	public IEnumerator CheckPurchasing()
	{
		bool end = false;
		List<IAPManager.Receipt> receipts = null;
		IAPManager.Instance.GetUndeliveredPurchases(delegate(List<IAPManager.Receipt> result)
		{
			receipts = result;
			end = true;
		});

		while (end == false)
		{
			yield return null;
		}

		foreach (IAPManager.Receipt receipt in receipts)
		{
			IAPInfozData iapData = GameData.iaps.GetIAPInfozData(IAPManager.IAPInfoIdx(receipt.productCode));
			if (iapData == null)
			{
				DebugEx.LogError("CheckPurchasing : unknown product " + receipt.productCode);
				continue;
			}

			LoadingSpinner.Instance.Show();
			SendReceipt(iapData, receipt);
		}
	}

	/// <summary>
	/// The cash itself comes with m_PCInfo in the reply; a refused receipt never calls back.
	/// </summary>
	private void SendReceipt(IAPInfozData iapData, IAPManager.Receipt receipt)
	{
		NetworkManager.BuyIAPAndroid(iapData.nIdx, iapData.nCash, receipt.signature, receipt.receipt, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_IAP ack = p as MSGSM_IAP;
			if (ack == null || ack.MSGHeader.bResult == false)
				return;

			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_BuySuccess_TitleLabel), LanguageData.UIString(LanguageKey.Common_BuySuccess_DescLabel), null, null, false);
			if (onCallback != null)
			{
				onCallback();
			}
		});
	}
}
