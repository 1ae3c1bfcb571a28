using System.Collections.Generic;

//====================================================
// Comment : 트리거 팝업 정보 응답
//====================================================
public class MSGSM_Trigger_Popup : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_TRIGGER_POPUP );
	public _Data		m_Data = new _Data ();

	public class _Data : Protocol
	{
		/// <summary>
		/// Offer popups keyed by their table index as a string; starts empty so a reply without
		/// offers leaves a usable map.
		/// </summary>
		public Dictionary<string, _TriggerPopup>	gInfo_TriggerPopUpz = new Dictionary<string, _TriggerPopup> ();
	}
}
