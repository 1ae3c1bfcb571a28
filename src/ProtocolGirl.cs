/*
 * Message pairs for girl updates and girl present purchases. The update request sends a type, girl
 * index, nUseGhem, cooldown and a full _Girl record; the purchase sends one index; both replies
 * are empty.
 */
using UnityEngine;

//여자 보유 및 업데이트
public class MSGCM_Update_Girl : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13200);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public int 		   nUpdateType;
		public int 		   nGirlIdx;
		public int  	   nUseGhem;
		public int 		   nNeedCooltime;
		/// <summary>
		/// The whole _Girl is sent, including its event, date and gift dictionaries.
		/// </summary>
		public _Girl 	   GirlData 				= new _Girl();
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Update_Girl();
	}
};

public class MSGSM_Update_Girl : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13201);
	public _Null m_Data = new _Null();
};

//여자 선물 : 인앱 보석
public class MSGCM_Shop_Buy_Girl_Present : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13210);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public int nIdx;
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Shop_Buy_Girl_Present();
	}
};

public class MSGSM_Shop_Buy_Girl_Present : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(13211);
	public _Null m_Data = new _Null();	
};
