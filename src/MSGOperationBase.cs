/*
 * Three message pairs for the operation base. The upgrade request and its reply both carry only
 * _Null data. The reward request chooses between taking all rewards and a single array index. The
 * get request's reply, like the reward reply, returns an _OperationBaseInfo. Each request builds
 * its reply in ResponseProtocol, and every type sets its own MSG.Value id in its header field.
 */
using UnityEngine;

//============================================
// Comment : 작전기지 작전기지 최대레벨++
//============================================
public class MSGCM_UpgradeOperationBase : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_OPERATIONBASE_UPGRADE );
	/// <summary>
	/// The upgrade request takes no parameters; only the CM_OPERATIONBASE_UPGRADE header id
	/// identifies it.
	/// </summary>
	public _Null	m_Data = new _Null ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_UpgradeOperationBase ();
	}
}

//============================================
// Comment : 작전기지 작전기지 최대레벨++ 결과
//============================================
public class MSGSM_UpgradeOperationBase : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_OPERATIONBASE_UPGRADE );
	public _Null	m_Data = new _Null ();
}



//============================================
// Comment : 작전기지 +@ 보상요청
//============================================
public class MSGCM_OperationBaseReward : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_OPERATIONBASE_REWARD );
	public _Data	m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_OperationBaseReward ();
	}
	
	public class _Data : Protocol
	{
        /// <summary>
        /// Defaults to true, with nRewardArrayIdx at -1. A caller that wants a single reward must
        /// set both fields, because leaving this true keeps the all-take flag on whatever index is
        /// given.
        /// </summary>
        public bool bAllTake = true;
		public int nRewardArrayIdx = -1;
	}
}

//============================================
// Comment : 작전기지 +@ 보상 응답
//============================================
public class MSGSM_OperationBaseReward : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_OPERATIONBASE_REWARD );
	public _Data	m_Data = new _Data ();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Same _OperationBaseInfo type as the get reply's field, so both replies deliver the
		/// operation base data in one layout.
		/// </summary>
		public _OperationBaseInfo	m_OperationBaseInfo = new _OperationBaseInfo ();
	}
}


//============================================
// Comment : 작전기지 +@ 보상 리스트 요청
//============================================
public class MSGCM_GetOperationBase : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.CM_OPERATIONBASE_GET );
	/// <summary>
	/// Also has no parameters; only the CM_OPERATIONBASE_GET id separates it from the upgrade
	/// request, which has the same shape.
	/// </summary>
	public _Null	m_Data = new _Null ();

	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_GetOperationBase ();
	}
}

//============================================
// Comment : 작전기지 +@ 보상 리스트 요청 응답
//============================================
public class MSGSM_GetOperationBase : Protocol
{
	public _MSGHeader	MSGHeader = new _MSGHeader ( MSG.Value.SM_OPERATIONBASE_GET );
	public _Data	m_Data = new _Data ();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Created empty with the reply, so the field is non-null even before any values are filled
		/// in.
		/// </summary>
		public _OperationBaseInfo	m_OperationBaseInfo = new _OperationBaseInfo ();
	}
}
