//====================================================
// Comment : 크로스 광고 설치 보상
//====================================================
public class MSGCM_AdCrossShock : Protocol
{
	/// <summary>
	/// Reports how many promoted games the ad service counts as installed; the server rewards the
	/// ones not rewarded yet.
	/// </summary>
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_ADCROSSSHOCK );
	public _Data		m_Data = new _Data ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_AdCrossShock ();
	}

	public class _Data : Protocol
	{
		public int	nCount;
	}
}
