using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Store side of cash purchases, over the NIAP plug-in: pays for a product and lists purchases
/// that were paid but not delivered yet. It only talks to the store; CashShopHelper takes the
/// receipts to the game server. One persistent object, made on first use (LoginUI does so early).
/// </summary>
public class IAPManager : MonoBehaviour
{
	/// <summary>
	/// What the store hands back for a paid purchase.
	/// </summary>
	public class Receipt
	{
		public string productCode = string.Empty;
		public string receipt = string.Empty;
		public string signature = string.Empty;
	}

	public delegate void OnPurchased(Receipt receipt);
	public delegate void OnFailed(string error);
	public delegate void OnReceipts(List<Receipt> receipts);

	private static IAPManager instance = null;
	public static IAPManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("IAPManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<IAPManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// The store's product code: the NStore table's code for the product, or its Android key when
	/// that table has none.
	/// </summary>
	public static string ProductCode(IAPInfozData iapData)
	{
		string code = GameData.IAPNStores != null ? GameData.IAPNStores.GetProductCode(iapData.nIdx) : string.Empty;
		return string.IsNullOrEmpty(code) ? iapData.szAndroidKey : code;
	}

	/// <summary>
	/// The IAP table index of a product code, or -1.
	/// </summary>
	public static int IAPInfoIdx(string productCode)
	{
		if (GameData.IAPNStores != null)
		{
			int idx = GameData.IAPNStores.GetIndexFromProductCode(productCode);
			if (idx >= 0)
				return idx;
		}
		IAPInfozData data = GameData.iaps != null ? GameData.iaps.GetIAPByAndroidKey(productCode) : null;
		return data != null ? data.nIdx : -1;
	}

	/// <summary>
	/// Exactly one of the two callbacks runs: paid with the receipt, or failed (not paid,
	/// cancelled, or an answer without a receipt).
	/// </summary>
	public void Purchase(IAPInfozData iapData, OnPurchased paid, OnFailed failed)
	{
		NIAPNativeExtension.Instance.requestPayment(ProductCode(iapData), Protocol.GetLoginId(),
			delegate(string result)
			{
				Receipt receipt = ToReceipt(Json.Deserialize(result) as IDictionary);
				if (receipt == null)
					failed("no receipt");
				else
					paid(receipt);
			},
			delegate(string error)
			{
				failed(error);
			});
	}

	public void GetUndeliveredPurchases(OnReceipts result)
	{
		NIAPNativeExtension.Instance.requestPurchases(delegate(string list)
		{
			List<Receipt> receipts = new List<Receipt>();
			IList items = Json.Deserialize(list) as IList;
			if (items != null)
			{
				foreach (object item in items)
				{
					Receipt receipt = ToReceipt(item as IDictionary);
					if (receipt != null)
						receipts.Add(receipt);
				}
			}
			result(receipts);
		});
	}

	/// <summary>
	/// A receipt needs its product code and receipt text; the signature may be missing.
	/// </summary>
	private static Receipt ToReceipt(IDictionary dic)
	{
		if (dic == null || !dic.Contains("productCode") || !dic.Contains("receipt"))
			return null;

		Receipt receipt = new Receipt();
		receipt.productCode = dic["productCode"] as string;
		receipt.receipt = dic["receipt"] as string;
		receipt.signature = dic.Contains("signature") ? dic["signature"] as string : string.Empty;
		if (string.IsNullOrEmpty(receipt.productCode) || string.IsNullOrEmpty(receipt.receipt))
			return null;
		return receipt;
	}
}
