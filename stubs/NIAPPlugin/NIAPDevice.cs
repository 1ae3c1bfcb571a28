// Stand-in for the device side of the NIAP plug-in (the Android activity that NIAPPluginAndroid calls): sign-in answers a local account, every purchase answers unpaid.
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Takes the activity's calls ("loginProc", "getHashId", "showMessage", "callNIAPNativeExtension"
/// with a NIAPParam string) and answers the way the device does, with a message to the
/// NIAPNativeExtension object. There is no store here: a purchase is answered "onPaymentFail",
/// and the list of paid, undelivered purchases is empty. Only a test may ask for one paid answer.
/// </summary>
public static class NIAPDevice
{
    public const string Receiver = "NIAPNativeExtension";
    public const string LocalAccount = "local0001";

    private static int s_PaidAnswers;

    /// <summary>For tests only: the next purchase is answered paid, with a receipt no store issued.</summary>
    public static void AnswerNextPurchasePaidForTest()
    {
        s_PaidAnswers++;
    }

    public static void Call(string method, string arg)
    {
        switch (method)
        {
            case "loginProc":
                Answer("onLoginSuccess", "local-access-token");
                break;
            case "getHashId":
                Answer("onGetHashId", "<data><result><resultcode>0</resultcode></result><response><enc_id>" + LocalAccount + "</enc_id></response></data>");
                break;
            case "showMessage":
                Debug.Log("NIAP: " + arg);
                break;
            case "callNIAPNativeExtension":
                Command(arg);
                break;
        }
    }

    private static void Command(string param)
    {
        string command = string.Empty, productCode = string.Empty;
        using (JsonDocument doc = JsonDocument.Parse(param))
        {
            JsonElement e;
            if (doc.RootElement.TryGetProperty("command", out e)) command = e.GetString();
            if (doc.RootElement.TryGetProperty("productCode", out e)) productCode = e.GetString();
        }

        if (command == "REQUEST_PAYMENT")
        {
            if (s_PaidAnswers > 0)
            {
                s_PaidAnswers--;
                Answer("onPaymentSuccess", JsonSerializer.Serialize(new System.Collections.Generic.Dictionary<string, string>
                {
                    { "productCode", productCode }, { "paymentSeq", "test-payment" }, { "receipt", "test-receipt" }, { "signature", "test-signature" }
                }));
            }
            else
            {
                Answer("onPaymentFail", "unpaid: no store on this machine");
            }
        }
        else if (command == "REQUEST_PURCHASES")
        {
            Answer("onPurchases", "[]");
        }
    }

    private static void Answer(string method, string message)
    {
        GameObject receiver = GameObject.Find(Receiver);
        if (receiver != null)
            receiver.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
    }
}
