//====================================================
// Comment : 크로스 광고 설치 보상 응답
//====================================================
public class MSGSM_AdCrossShock : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_ADCROSSSHOCK );
	public _Null		m_Data = new _Null ();
}
