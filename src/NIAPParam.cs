using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// One call to the NIAP (in-app purchase) plug-in: a command and the product it is about. The
/// native side takes it as the JSON text that toString gives.
/// </summary>
public class NIAPParam
{
	public enum NIAPCommand
	{
		REQUEST_PAYMENT,	// 결제 요청
		REQUEST_PURCHASES,	// 결제되었지만 지급되지 않은 구매 목록
	}

	public NIAPCommand command;
	public string productCode = string.Empty;
	/// <summary>
	/// Handed back with the receipt, so the server can tell whose purchase it is.
	/// </summary>
	public string payload = string.Empty;

	public NIAPParam(NIAPCommand command, string productCode, string payload)
	{
		this.command = command;
		this.productCode = productCode ?? string.Empty;
		this.payload = payload ?? string.Empty;
	}

	public string toString()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("command", command.ToString());
		dic.Add("productCode", productCode);
		dic.Add("payload", payload);
		return Json.Serialize(dic);
	}
}
