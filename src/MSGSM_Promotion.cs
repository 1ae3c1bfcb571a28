/*
 * Sends a coupon code to the server; ResponseProtocol pairs the request with a new
 * MSGSM_Use_Coupon, whose payload class declares no fields.
 */
using UnityEngine;

public class MSGCM_Use_Coupon : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_USE_COUPON );
	public _Data	m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		// Each call builds a fresh reply object, so two requests never share one reply instance.
		return new MSGSM_Use_Coupon ();
	}
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Coupon code sent as text; empty by default.
		/// </summary>
		public string szCouponNum = string.Empty;
	}
}

public class MSGSM_Use_Coupon : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_USE_COUPON );
	public _Data	m_Data = new _Data ();
	
	public class _Data : Protocol
	{
	}
}
