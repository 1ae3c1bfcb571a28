/*
 * One login event record: a date split into year, month and day, a reward type, item index and
 * amount, plus name and key strings.
 */
using UnityEngine;

public class _LoginEventInfo : Protocol
{
	public int nIdx 						= 0;	//number
	public int nYear 						= 0;
	public int nMonth 						= 0;
	public int nDay 						= 0;
	public int nRewardType 					= 0;
	public int nRewardItemInfoIdx 			= 0;
	public int nRewardItemAmount 			= 0;
	public int nNotiRewardBoxIdx 			= 0;
	public int nEventValue 					= 0;
	public int nEff							= 0;
	public string szName_kr 				= string.Empty;
	public string szGiftKey 				= string.Empty;
}
