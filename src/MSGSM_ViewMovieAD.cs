/*
 * Reply-only message for a finished ad view. It carries a string-keyed dictionary of _UserItemInfo
 * entries, and both it and its data class declare explicit empty constructors.
 */
using System.Collections.Generic;
using UnityEngine;

//====================================================
// Comment : 광고시청 완료 응답
//====================================================
public class MSGSM_ViewMovieAD : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.Value.SM_VIEWMOVIEAD);
    public _Data m_Data = new _Data();
    public MSGSM_ViewMovieAD()
	{
    }

    public class _Data : Protocol
	{
        /// <summary>
        /// Starts empty, so a reply with no items still gives an empty, non-null map.
        /// </summary>
        public Dictionary<string, _UserItemInfo> m_Inven = new Dictionary<string, _UserItemInfo>();
        public _Data()
		{
        }
    }
}
