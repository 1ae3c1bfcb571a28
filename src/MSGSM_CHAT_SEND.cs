/*
 * Defines a message whose header is built from MSG.Value.SM_CHAT_SEND and whose payload sorts
 * _Chat entries into seven separate lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSGSM_CHAT_SEND : Protocol
{
    /// <summary>
    /// The message identifier is set when the instance is constructed.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.Value.SM_CHAT_SEND);
    public _Data m_Data = new _Data();

    public class _Data : Protocol
    {
        /// <summary>
        /// Each list is created with its owner, so it starts empty rather than null.
        /// </summary>
        public List<_Chat> Log_Enchant_All = new List<_Chat>();
        public List<_Chat> Log_Enchant_9 = new List<_Chat>();
        public List<_Chat> Log_Enchant_8 = new List<_Chat>();
        public List<_Chat> Log_Enchant_7 = new List<_Chat>();

        public List<_Chat> Log_Raid = new List<_Chat>();

        public List<_Chat> Log_System = new List<_Chat>();
        public List<_Chat> Log_Chat_All = new List<_Chat>();
    }
}
