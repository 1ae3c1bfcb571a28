using UnityEngine;
using Cmd = NIAPParam.NIAPCommand;

/// <summary>
/// Game side of the NIAP plug-in (Naver sign-in and in-app purchases). Calls go out through a
/// NIAPPlugin; the device answers with messages to this object (named NIAPNativeExtension, as
/// the native side addresses it), which hand the answer to the callbacks of the call waiting for it.
/// </summary>
public class NIAPNativeExtension : MonoBehaviour
{
	public delegate void OnSuccess(string result);
	public delegate void OnFail(string error);

	private static readonly string objectName = "NIAPNativeExtension";

	private static NIAPNativeExtension instance = null;
	public static NIAPNativeExtension Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null)
				{
					go = new GameObject(objectName);
				}
				DontDestroyOnLoad(go);
				instance = go.GetComponent<NIAPNativeExtension>();
				if (instance == null)
				{
					instance = go.AddComponent<NIAPNativeExtension>();
				}
			}
			return instance;
		}
	}

	private NIAPPlugin plugin;

	private OnSuccess loginSuccess;
	private OnFail loginFail;
	private OnSuccess paymentSuccess;
	private OnFail paymentFail;
	private OnSuccess purchasesResult;

	private NIAPPlugin Plugin
	{
		get
		{
			if (plugin == null)
			{
#if UNITY_ANDROID
				plugin = new NIAPPluginAndroid();
#else
				plugin = new NIAPPluginLocal();
#endif
			}
			return plugin;
		}
	}

	/// <summary>
	/// Signs in, then turns the access token into the account's hash id; success gets the hash id
	/// answer as XML (data/result/resultcode, data/response/enc_id).
	/// </summary>
	public void login(OnSuccess success, OnFail fail)
	{
		loginSuccess = success;
		loginFail = fail;
		Plugin.loginProc();
	}

	/// <summary>
	/// Success gets the receipt as JSON (productCode, paymentSeq, receipt, signature).
	/// </summary>
	public void requestPayment(string productCode, string payload, OnSuccess success, OnFail fail)
	{
		paymentSuccess = success;
		paymentFail = fail;
		Plugin.invoke(new NIAPParam(Cmd.REQUEST_PAYMENT, productCode, payload));
	}

	/// <summary>
	/// Gets a JSON array of the receipts of purchases that were paid but not yet delivered.
	/// </summary>
	public void requestPurchases(OnSuccess result)
	{
		purchasesResult = result;
		Plugin.invoke(new NIAPParam(Cmd.REQUEST_PURCHASES, string.Empty, string.Empty));
	}

	// 네이티브에서 오는 응답
	public void onLoginSuccess(string accessToken)
	{
		Plugin.getHashId(accessToken);
	}

	public void onLoginFail(string error)
	{
		OnFail fail = loginFail;
		loginSuccess = null;
		loginFail = null;
		if (fail != null)
			fail(error);
	}

	public void onGetHashId(string hashXml)
	{
		OnSuccess success = loginSuccess;
		loginSuccess = null;
		loginFail = null;
		if (success != null)
			success(hashXml);
	}

	public void onPaymentSuccess(string receipt)
	{
		OnSuccess success = paymentSuccess;
		paymentSuccess = null;
		paymentFail = null;
		if (success != null)
			success(receipt);
	}

	public void onPaymentFail(string error)
	{
		DebugEx.Log("NIAP payment failed: " + error);
		OnFail fail = paymentFail;
		paymentSuccess = null;
		paymentFail = null;
		if (fail != null)
			fail(error);
	}

	public void onPurchases(string receipts)
	{
		OnSuccess result = purchasesResult;
		purchasesResult = null;
		if (result != null)
			result(receipts);
	}

#if !UNITY_ANDROID
	/// <summary>
	/// Without Android the same calls go to the device stand-in.
	/// </summary>
	private class NIAPPluginLocal : NIAPPlugin
	{
		public override void invoke(NIAPParam param)
		{
			DebugEx.Log("callNIAPNativeExtension: " + param.toString());
			NIAPDevice.Call("callNIAPNativeExtension", param.toString());
		}

		public override void showMessage(string message)
		{
			NIAPDevice.Call("showMessage", message);
		}

		public override void loginProc()
		{
			NIAPDevice.Call("loginProc", string.Empty);
		}

		public override void getHashId(string accessToken)
		{
			NIAPDevice.Call("getHashId", accessToken);
		}
	}
#endif
}
