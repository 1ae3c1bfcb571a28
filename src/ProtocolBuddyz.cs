/*
 * Friend-related message pairs. Each request carries a header number and a payload, and its
 * ResponseProtocol returns a new instance of the matching reply class. The recommend reply does
 * the main work in PostProcess: it turns JSON friend strings into _Friend objects, filters and
 * de-duplicates them, and hands both the list and the help entries to UserData.Instance. The add,
 * cancel, accept, reject and delete requests also log a friend action to AnalyticsManager. In this
 * file, each reply header is one above its request header.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class _Friend : Protocol
{
	public int nIdx 				= 0; //유저 인덱스 number
	public string szChannelName 	= string.Empty; //프로필 이미지 파일 이름
	public string szAppName 		= string.Empty;  //앱 네임 AppId
	public string szLoginKey 		= string.Empty; //페이스북 id, 구글 id 등등
	public string szNickName 		= string.Empty;
	public string _id 				= string.Empty;  //db _id

	/// <summary>
	/// PostProcess compares m_Data.nLastRecvTime when the same login key arrives more than once.
	/// </summary>
	public _UserData m_Data 		= new _UserData();
	public _PlayerCard m_LeaderCard = new _PlayerCard();
}

/// <summary>
/// Help entry from the recommend reply; PostProcess wraps each entry whose _id is not the empty
/// string in a FriendHelpData.
/// </summary>
public class _FriendHelpz : Protocol
{
	public int nIdx 				= 0; //유저 인덱스 number
	public string _id 				= default(string);  //db _id
	public long nCoolTimeTick 		= 0;
}

public class MSGCM_Buddyz_Recommend : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10720);
	public _Null Data = new _Null();
	
	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Buddyz_Recommend();
	}
};

public class MSGSM_Buddyz_Recommend : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10721);
	public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// Each value is a list of JSON strings, one friend per string; PostProcess reads only the
		/// values, so the keys do not affect the result.
		/// </summary>
		public Dictionary<string, List<string>> Buddyz;
		public Dictionary<string, _FriendHelpz> m_Friend_Helpz;

		public _Data()
		{
			Buddyz = new Dictionary<string, List<string>>();
			m_Friend_Helpz = new Dictionary<string, _FriendHelpz>();
		}
	}

	/// <summary>
	/// PostProcess fills this list and also passes it to UserData.Instance.SetFriendRecommend;
	/// Recommends returns this same list object, not a copy.
	/// </summary>
	private List<_Friend> recommends = new List<_Friend>();
	public List<_Friend> Recommends { get { return recommends; }}

	/// <summary>
	/// base.PostProcess runs before m_Data is read; then the recommend list is built from
	/// m_Data.Buddyz, and the player's FriendHelps list is cleared and refilled from
	/// m_Data.m_Friend_Helpz.
	/// </summary>
	public override void PostProcess()
	{
		DebugEx.Log("PostProcess");
		base.PostProcess();

		foreach(List<string> friendz in m_Data.Buddyz.Values)
		{
			foreach(string json in friendz)
			{
				_Friend friend = new _Friend();
				// MiniJSON returns an object, and the as-cast yields null whenever that object is
				// not a dictionary.
				friend.DeserializeField(MiniJSON.Json.Deserialize(json) as IDictionary);

				// 자기 자신을 제외
				if(friend.szLoginKey == UserData.Instance.PCInfo.szLoginKey)
					continue;

				// 친구리스트에 있는 친구를 제외 
				if(UserData.Instance.Friends.Find(p => p.loginKey == friend.szLoginKey) != null)
					continue;

				//같은 유저가 있으면 Login_Time이 최근것만 찾는다.
				_Friend sameFriend = recommends.Find(p => p.szLoginKey == friend.szLoginKey);
				// Example: one login key arriving with nLastRecvTime 100 and then 250 leaves only
				// the 250 entry; equal times keep the first one seen, because the comparison below
				// is strict.
				if(sameFriend == null)
				{
					recommends.Add(friend);
				}
				else
				{
					if(sameFriend.m_Data.nLastRecvTime < friend.m_Data.nLastRecvTime)
					{
						// Removing and re-adding moves the newer entry to the end, so a replaced
						// friend ends up after friends added earlier in the loop.
						recommends.Remove(sameFriend);
						recommends.Add(friend);
					}
					else
					{
					}
				}
			}
		}

		// Called only after every string has been processed, so UserData receives the filtered,
		// de-duplicated list.
		UserData.Instance.SetFriendRecommend(recommends);

		// Cleared first so help entries from an earlier reply do not remain next to this reply's
		// entries.
		UserData.Instance.FriendHelps.Clear();
		foreach(_FriendHelpz helpz in m_Data.m_Friend_Helpz.Values)
		{
			// 도움 받을 수 있는 상태.	
			if(helpz._id != string.Empty)
			{
				FriendHelpData helpData = new FriendHelpData(helpz);
				UserData.Instance.FriendHelps.Add(helpData);
			}
		}
	}
}

public class MSGCM_Buddy_Search : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10730);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public int nType;
		public int nIdx;
		public string szID 				= string.Empty;
		public string szChannelName 	= string.Empty; // 연동플랫폼
		public string szAppName 		= string.Empty;
		public string _id 				= string.Empty;
		public string szLoginKey 		= string.Empty;  // 연동 플랫폼 계정
	}	

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Buddy_Search();
	}
};

public class MSGSM_Buddy_Search : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10731);
	public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		public _PCInfo PCInfo = new _PCInfo();
	}	
};

public class MSGCM_Buddy_ReqAdd : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10740);
	public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		public int nIdx;
		public string _id 				= string.Empty;
	}
	
	public override Protocol ResponseProtocol()
	{
		// Logged inside ResponseProtocol, so the action is counted whenever this method is called,
		// whatever the reply later contains; the cancel, accept, reject and delete requests below
		// follow the same pattern.
		AnalyticsManager.Friend(AnalyticsManager.FriendAction.Request);
		return new MSGSM_Buddy_ReqAdd();
	}
};

public class MSGSM_Buddy_ReqAdd : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10741);
	public _Null m_Data = new _Null();
};

public class MSGCM_ReqBuddyCancel : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(14110);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public string _id 				= string.Empty;
	}	
	
	public override Protocol ResponseProtocol()
	{
		AnalyticsManager.Friend(AnalyticsManager.FriendAction.CancelRequest);
		return new MSGSM_ReqBuddyCancel();
	}
};

public class MSGSM_ReqBuddyCancel : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(14111);
	public _Null m_Data = new _Null();
};

public class MSGCM_Buddy_AcceptAdd : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10760);
	public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		public int nIdx;
		public string _id 				= string.Empty;
	}	
	
	public override Protocol ResponseProtocol()
	{
		AnalyticsManager.Friend(AnalyticsManager.FriendAction.Accept);
		return new MSGSM_Buddy_AcceptAdd();
	}
};

public class MSGSM_Buddy_AcceptAdd : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10761);
	public _Null m_Data = new _Null();
};

public class MSGCM_Buddy_RejectAdd : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10770);
	public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		public int nIdx;
		public string _id 				= string.Empty;
	}	

	public override Protocol ResponseProtocol()
	{
		AnalyticsManager.Friend(AnalyticsManager.FriendAction.Reject);
		return new MSGSM_Buddy_RejectAdd();
	}
};

public class MSGSM_Buddy_RejectAdd : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10771);
	public _Null m_Data = new _Null();
};

public class MSGCM_Buddy_Del : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10780);
	public _Data m_Data = new _Data();

	public class _Data : Protocol
	{
		public int nIdx;
		public string _id 				= string.Empty;
	}	

	public override Protocol ResponseProtocol()
	{
		AnalyticsManager.Friend(AnalyticsManager.FriendAction.Delete);
		return new MSGSM_Buddy_Del();
	}
};

public class MSGSM_Buddy_Del : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(10781);
	public _Null m_Data = new _Null();
};
