/*
 * Three parallel message pairs upgrade a card's wingman, its active skill and its evade skill.
 * Each request sends a card index and an upgrade type, and builds its reply in ResponseProtocol.
 * Each reply overrides PostProcess: it calls the base version first, copies nRandLevel into
 * GlobalVariables.UpgradeResult, then calls UpdateSimpleUserData with the same dictionary. All
 * three upgrades therefore report through that one field, and whichever reply is processed last
 * overwrites it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//====================================================
// Comment : 윙맨 카드 업그레이드 요청
//====================================================
public class MSGCM_UpgradeWingman : Protocol
{
	public _MSGHeader		MSGHeader = new _MSGHeader (MSG.Value.CM_CARD_UPGRADE_WINGMAN);
	public _Data			m_Data = new _Data ();
	
	public	override Protocol	ResponseProtocol ()
	{
		return new MSGSM_UpgradeWingman ();
	}
	
	public class _Data : Protocol
	{
        public int  nCardIdx;
        /// <summary>
        /// Defaults to 0 when the caller does not assign it.
        /// </summary>
        public int  nUpgradeType = 0;
	}
}


//====================================================
// Comment : 윙맨 카드 업그레이드 응답
//====================================================
public class MSGSM_UpgradeWingman : Protocol
{
    public _MSGHeader   MSGHeader = new _MSGHeader(MSG.Value.SM_CARD_UPGRADE_WINGMAN);
    public _Data        m_Data = new _Data();

    /// <summary>
    /// base.PostProcess runs first, so m_Data.nRandLevel is read only after that call; the copy
    /// then happens before UpdateSimpleUserData receives the same dic.
    /// </summary>
    public override void PostProcess(IDictionary dic)
    {
        base.PostProcess(dic);

        // Always overwrites the earlier value. If nRandLevel was never assigned it keeps its
        // initializer 0, so UpgradeResult becomes 0 rather than staying unchanged.
        GlobalVariables.UpgradeResult = m_Data.nRandLevel;

        UpdateSimpleUserData(dic);
    }

    public class _Data : Protocol
    {
        public int nRandLevel = 0;
        /// <summary>
        /// Starts empty and is keyed by string; the PostProcess shown here does not read it
        /// directly.
        /// </summary>
        public Dictionary<string, _PlayerCard> m_PlayerCardInven = new Dictionary<string, _PlayerCard>();
    }
}












//====================================================
// Comment : 액티브 스킬 업그레이드 요청
//====================================================
public class MSGCM_UpgradeActiveSkill : Protocol
{
    public _MSGHeader      MSGHeader = new _MSGHeader(MSG.Value.CM_UPGRADE_ACTIVE_SKILL);
    public _Data        m_Data = new _Data();

    public override Protocol	ResponseProtocol()
    {
        return new MSGSM_UpgradeActiveSkill();
    }

    public class _Data : Protocol
    {
        public int nCardIdx;
        /// <summary>
        /// Defaults to 0, as in the wingman and evade requests.
        /// </summary>
        public int nUpgradeType = 0;
    }
}


//====================================================
// Comment : 액티브 스킬 업그레이드 응답
//====================================================
public class MSGSM_UpgradeActiveSkill : Protocol
{
    public _MSGHeader   MSGHeader = new _MSGHeader(MSG.Value.SM_UPGRADE_ACTIVE_SKILL);
    public _Data        m_Data = new _Data();

    /// <summary>
    /// Same sequence as the wingman reply: base call, copy of nRandLevel into
    /// GlobalVariables.UpgradeResult, then UpdateSimpleUserData(dic).
    /// </summary>
    public override void PostProcess(IDictionary dic)
    {
        base.PostProcess(dic);

        GlobalVariables.UpgradeResult = m_Data.nRandLevel;

        UpdateSimpleUserData(dic);
    }

    public class _Data : Protocol
    {
        /// <summary>
        /// Initialized to 0, which is what PostProcess copies if nothing else sets it.
        /// </summary>
        public int nRandLevel = 0;
        public Dictionary<string, _PlayerCard> m_PlayerCardInven = new Dictionary<string, _PlayerCard>();
    }
}









//====================================================
// Comment : 점프 스킬 업그레이드 요청
//====================================================
public class MSGCM_UpgradeEvadeSkill : Protocol
{
    public _MSGHeader	    MSGHeader = new _MSGHeader(MSG.Value.CM_UPGRADE_EVADE_SKILL);
    public _Data		    m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_UpgradeEvadeSkill();
    }

    public class _Data : Protocol
    {
        public int nCardIdx;
        public int nUpgradeType = 0;
    }
}


//====================================================
// Comment : 점프 스킬 업그레이드 응답
//====================================================
public class MSGSM_UpgradeEvadeSkill : Protocol
{
    public _MSGHeader   MSGHeader = new _MSGHeader(MSG.Value.SM_UPGRADE_EVADE_SKILL);
    public _Data        m_Data = new _Data();

    /// <summary>
    /// Identical to the other two replies, so a value read from GlobalVariables.UpgradeResult does
    /// not show which of the three upgrades produced it.
    /// </summary>
    public override void PostProcess(IDictionary dic)
    {
        base.PostProcess(dic);

        GlobalVariables.UpgradeResult = m_Data.nRandLevel;

        UpdateSimpleUserData(dic);
    }

    public class _Data : Protocol
    {
        public int nRandLevel = 0;
        public Dictionary<string, _PlayerCard> m_PlayerCardInven = new Dictionary<string, _PlayerCard>();
    }
}
