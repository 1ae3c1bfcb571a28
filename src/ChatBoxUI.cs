/*
 * Shows a pooled, scrolling chat box that pulls chat and system-message logs from NetworkManager
 * and turns each new entry into a ChatItem row. Show plays the open animation and fetches the
 * first batch. While the box is shown, Update asks for the log again every chatUpdatePeriod
 * seconds, and sending a message merges the log returned with the send reply. Both UpdateChat
 * overloads keep the newest row at index 0 of chats and chatItems, cap the rows at showMax, and
 * use the shared GlobalVariables.lastChatIdxForChatBox as a cursor so entries already shown are
 * skipped. SetItem builds each row's text in NGUI color markup from the entry's fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChatBoxUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; ChatItem reaches the box through it to hide it.
    /// </summary>
    public static ChatBoxUI Instance { get; private set; }

    /// <summary>
    /// Width cached when the box opens and compared in OnWidgetSizeChanged, so the table is laid
    /// out again only when the width really changes.
    /// </summary>
    private int widgetWidth;

    public bool IsShow { get; private set; }
    public UITable table;
    public SpawnPool pool;
    public Transform ChatItemPrefab;
    public UIRect anchorPanel;
    public UIWidget mainWidget;
    public UILabel inputLabel;

    /// <summary>
    /// Parallel to chatItems with the newest entry at index 0; each accepted entry is inserted into
    /// both lists together.
    /// </summary>
    private List< _Chat> chats = new List<_Chat>();
    private List<ChatItem> chatItems = new List<ChatItem>();
    /// <summary>
    /// Cap on live rows. Before each log entry is handled, the row at index showMax - 1 is
    /// despawned once the count reaches showMax, so after an insert chatItems holds at most 30
    /// rows.
    /// </summary>
    private int showMax = 30;

    /// <summary>
    /// NGUI color markup: [rrggbb] starts a color and [-] ends it. chatFormat puts the name line
    /// above the content line.
    /// </summary>
    private static readonly string chatFormat = "{0}\n{1}";
    private static readonly string nameFormat = "[Lv. {0} {1}]";
    /// <summary>
    /// Name colors by VIP tier, chosen in SetItem: 0 or less, 1 to 4, 5 to 9, and 10 and up.
    /// </summary>
    private static readonly string colorFormatUser0 = "[ffffff]{0}[-]";
    private static readonly string colorFormatUser1 = "[fac8a0]{0}[-]";
    private static readonly string colorFormatUser2 = "[ff8c69]{0}[-]";
    private static readonly string colorFormatUser3 = "[c88782]{0}[-]";

    private static readonly string colorFormatNormalMsg = "[ffffff]{0}[-]";
    private static readonly string colorFormatSystemMsg = "[91cd50]{0}[-]";

    /// <summary>
    /// Card label such as [Name ★4]; cardNameStr colors it for 4 stars and for 5 or more.
    /// </summary>
    private static readonly string cardNameFormat = "[{0} ★{1}]";
    private static readonly string colorFormatCard4 = "[f59646]{0}[-]";
    private static readonly string colorFormatCard5 = "[ff0000]{0}[-]";

    /// <summary>
    /// Seconds since the last poll; it grows in Update and is reset in the parameterless
    /// UpdateChat.
    /// </summary>
    private float chatUpdateTime = 0.0f;
    private static readonly float chatUpdatePeriod = 2f;

    void Awake()
    {
        Instance = this;
        IsShow = false;
    }

    void Start()
    {
        // Rewinding the shared cursor to -1 makes the first log received accept every entry with
        // an nIdx of -1 or more.
        GlobalVariables.lastChatIdxForChatBox = -1;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// The IsShow guard stops a second call from starting another coroutine while the box is open.
    /// </summary>
    public void Show()
    {
        if(!IsShow)
        {
            IsShow = true;
            StartCoroutine(ShowEnumerator());
        }
    }

    /// <summary>
    /// Opens the box, then fetches the first batch. Only a single frame is yielded when the
    /// animation reports that it is playing. After that the width is cached and the resize handler
    /// is attached before the request goes out.
    /// </summary>
    IEnumerator ShowEnumerator()
    {
        var animation = ActiveAnimation.Play(this.animation, AnimationOrTween.Direction.Forward);
        if (animation.isPlaying)
            yield return null;

        widgetWidth = mainWidget.width;
        mainWidget.onChange = OnWidgetSizeChanged;

        // The callback sets this whatever the result, so the coroutine ends even when the reply
        // failed or is of another type.
        bool end = false;
        NetworkManager.SystemMsgForChatBox((Protocol p) => 
		{ 
			MSGSM_SystemMsg recv = p as MSGSM_SystemMsg;
			if(recv != null && recv.MSGHeader.bResult)
			{
			    UpdateChat(recv);
			}

			end = true;
		});

        while (!end)
            yield return null;
    }

    public void Hide()
    {
        // Detached first, so size changes while the box is hidden no longer reposition the table.
        mainWidget.onChange = null;

        ActiveAnimation.Play(this.animation, AnimationOrTween.Direction.Reverse);
        // Clearing IsShow stops polling in Update and lets Show run again.
        IsShow = false;
    }

    /// <summary>
    /// Poll request. Resetting chatUpdateTime here is what limits Update to one request per period,
    /// and the reply goes through the same merge as the first fetch.
    /// </summary>
    void UpdateChat()
    {
        chatUpdateTime = 0;

        NetworkManager.SystemMsgForChatBox((Protocol p) => 
		{ 
			MSGSM_SystemMsg recv = p as MSGSM_SystemMsg;
			if(recv != null && recv.MSGHeader.bResult)
			{
			    UpdateChat(recv);
			}
		});
    }

    /// <summary>
    /// Merges a log reply into the rows. Entries are walked from the end of Log_Chat_All back to
    /// index 0, and each accepted one is inserted at the front, so the entry at index 0 ends up on
    /// top. An entry is accepted when its nIdx is at least the cursor, which then moves to nIdx +
    /// 1. Example: the cursor is -1 and the log holds 8 at index 0 and 7 at index 1. Entry 7 is
    /// added and the cursor becomes 8, then entry 8 is added and the cursor becomes 9. The next
    /// poll with the same log adds nothing.
    /// </summary>
    void UpdateChat(MSGSM_SystemMsg pp)
    {
		int topIdx = chats.Count > 0 ? chats[0].nIdx : -1;

		for(int i=pp.m_Data.Log_Chat_All.Count-1; i>=0; --i)
		{
			// Runs for every entry, accepted or not, and makes room before a possible insert.
			if(chatItems.Count >= showMax)
			{
				pool.Despawn(chatItems[showMax - 1].transform);
				chatItems.RemoveAt(showMax - 1);
			}

			if(pp.m_Data.Log_Chat_All[i].nIdx >=  GlobalVariables.lastChatIdxForChatBox)
			{
				_Chat chat = pp.m_Data.Log_Chat_All[i];
				
				var t = pool.Spawn(ChatItemPrefab);
				t.transform.localScale = new Vector3(1f,1f,1f);
				var item = t.GetComponent<ChatItem>();
				SetItem(item, chat);
				
				chats.Insert(0, chat);
				chatItems.Insert(0, item);

				// Moving the shared cursor past this entry keeps later replies from adding it
				// again.
				GlobalVariables.lastChatIdxForChatBox = pp.m_Data.Log_Chat_All[i].nIdx + 1;

				DebugEx.Log ("=== [MSGSM_SystemMsg] =================");
				DebugEx.Var(pp.m_Data.Log_Chat_All[i].nIdx);
				DebugEx.Var(GlobalVariables.lastChatIdxForChatBox);
				DebugEx.Log ("=======================================");
			}
		}
			
		for(int i = 0; i < chatItems.Count; ++i)
		{
			// Zero-padded names follow list position, so index 7 becomes 007, and their string
			// order matches the row order for up to 999 rows.
			chatItems[i].gameObject.name = string.Format("{0:000}", i);
		}

        // Enabling the table and calling Reposition lays the rows out again after the inserts and
        // removals.
        table.enabled = true;
        table.Reposition();
    }

    /// <summary>
    /// Same merge as the MSGSM_SystemMsg overload, fed by the reply to a sent chat. It shares the
    /// same cursor, so an entry taken in by either path is not added again.
    /// </summary>
    void UpdateChat(MSGSM_CHAT_SEND pp)
    {
		int topIdx = chats.Count > 0 ? chats[0].nIdx : -1;

		for(int i=pp.m_Data.Log_Chat_All.Count-1; i>=0; --i)
		{
			if(chatItems.Count >= showMax)
			{
				pool.Despawn(chatItems[showMax - 1].transform);
				chatItems.RemoveAt(showMax - 1);
			}

			if(pp.m_Data.Log_Chat_All[i].nIdx >=  GlobalVariables.lastChatIdxForChatBox)
			{
				_Chat chat = pp.m_Data.Log_Chat_All[i];
				
				var t = pool.Spawn(ChatItemPrefab);
				t.transform.localScale = new Vector3(1f,1f,1f);
				var item = t.GetComponent<ChatItem>();
				SetItem(item, chat);
				
				chats.Insert(0, chat);
				chatItems.Insert(0, item);

				GlobalVariables.lastChatIdxForChatBox = pp.m_Data.Log_Chat_All[i].nIdx + 1;

				DebugEx.Log ("=== [MSGSM_CHAT_SEND] =================");
				DebugEx.Var(pp.m_Data.Log_Chat_All[i].nIdx);
				DebugEx.Var(GlobalVariables.lastChatIdxForChatBox);
				DebugEx.Log ("=======================================");
			}
		}
			
		for(int i = 0; i < chatItems.Count; ++i)
		{
			chatItems[i].gameObject.name = string.Format("{0:000}", i);
		}

        table.enabled = true;
        table.Reposition();
    }

    /// <summary>
    /// Returns every pooled row and empties both lists. The shared cursor is left as it is, so
    /// entries it has already passed are still skipped by the next merge.
    /// </summary>
    void ClearChat()
    {
        pool.DespawnAll();
        chats.Clear();
        chatItems.Clear();
    }

    /// <summary>
    /// Builds a card label such as [Name ★4]. Five or more stars use colorFormatCard5 and exactly 4
    /// stars use colorFormatCard4; fewer stars stay uncolored.
    /// </summary>
    string cardNameStr(PlayingCardInfozData data)
    {
        string nameStr = string.Format(cardNameFormat, LanguageData.GirlName(data.nGirlIdx), data.nStar);
        if (data.nStar >= 5)
        {
            nameStr = string.Format(colorFormatCard5, nameStr);
        }
        else if (data.nStar == 4)
        {
            nameStr = string.Format(colorFormatCard4, nameStr);
        }
        return nameStr;
    }

    /// <summary>
    /// Fills one row from a log entry. An nSysTemMsgInfozIdx from 1 to 14 picks a localized system
    /// template; the result is written back into chat.szChat and shown through SetSystemMsg. Any
    /// other value shows the player's own szChat through SetChat. Every row then gets the sender's
    /// leader card and horizontal anchors.
    /// </summary>
    void SetItem(ChatItem item, _Chat chat)
    {
        // The label tint is reset to white, and the colors come from the markup instead.
        item.label.color = new Color(1.0f, 1.0f, 1.0f);

        // name
        string namestr = string.Format(nameFormat, chat.nLevel, chat.szFromGameUserName);
        // For example, level 12 gives [Lv. 12 Name], and VIP 7 falls in the 5 to 9 tier and gets
        // colorFormatUser2.
        if (chat.nVIPLevel <= 0)
        {
            namestr = string.Format(colorFormatUser0, namestr);
        }
        else if (chat.nVIPLevel < 5)
        {
            namestr = string.Format(colorFormatUser1, namestr);
        }
        else if (chat.nVIPLevel < 10)
        {
            namestr = string.Format(colorFormatUser2, namestr);
        }
        else
        {
            namestr = string.Format(colorFormatUser3, namestr);
        }

        // content
        if (chat.nSysTemMsgInfozIdx == 1)
        {
            // Types 1 to 4 and 12 to 14 look up the card from nCardIdx. Types 1 and 12 to 14 use
            // colorFormatNormalMsg, while the other types here use colorFormatSystemMsg.
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            if (playingCard != null)
            {
                string nameStr = cardNameStr(playingCard);
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Gacha), nameStr);
                contentStr = string.Format(colorFormatNormalMsg, contentStr);
                
                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 2)
        {
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            if (playingCard != null)
            {
                string nameStr = cardNameStr(playingCard);
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Evolve), nameStr);
                contentStr = string.Format(colorFormatSystemMsg, contentStr);
                
                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 3)
        {
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            if (playingCard != null)
            {
                string nameStr = cardNameStr(playingCard);
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Reward), nameStr);
                contentStr = string.Format(colorFormatSystemMsg, contentStr);

                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 4)
        {
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            if (playingCard != null)
            {
                string nameStr = cardNameStr(playingCard);
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_MaxLucky), nameStr);
                contentStr = string.Format(colorFormatSystemMsg, contentStr);
                
                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 5)
        {
            var raid = GameData.raids.GetRaid(chat.nRaidInfoIdx);
            if(raid != null)
            {
                // Raid notices show the room host's nickname instead of the sender's name but keep
                // the sender's level.
                namestr = string.Format(nameFormat, chat.nLevel, chat.szRoomHostNickName);
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Raid), LanguageData.raidName(raid.nIdx));
                contentStr = string.Format(colorFormatSystemMsg, contentStr);

                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 6)
        {
            var achv = GameData.achievements.GetAcheievement(chat.nAchievementInfoIdx);
            if(achv != null)
            {
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Achievement), LanguageData.AchievementTitle(achv.nIdx));
                contentStr = string.Format(colorFormatSystemMsg, contentStr);

                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 7)
        {
			// Types 7, 8 and 11 need no lookup, so they always produce system text; 8 fills in the
			// level and 11 fills in the VIP level.
			string contentStr = LanguageData.UIString(LanguageKey.SystemMsg_Challenge);
            contentStr = string.Format(colorFormatSystemMsg, contentStr);

            chat.szChat = string.Format(chatFormat, namestr, contentStr);
            item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
        }
        else if (chat.nSysTemMsgInfozIdx == 8)
        {
			string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_8LevelUp20), chat.nLevel);
            contentStr = string.Format(colorFormatSystemMsg, contentStr);
            
            chat.szChat = string.Format(chatFormat, namestr, contentStr);
            item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
        }
        else if (chat.nSysTemMsgInfozIdx == 9)
        {
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            // A missing card leaves the item without system text.
            if (playingCard != null)
            {
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_9CardLevelMax), LanguageData.GirlName(playingCard.nGirlIdx));
                contentStr = string.Format(colorFormatSystemMsg, contentStr);

                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 10)
        {
            var girl = GameData.girls.GetGirl(chat.nGirlIdx);
            // A missing girl leaves the item without system text.
            if (girl != null)
            {
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_10DateMax), LanguageData.GirlName(girl.nIdx));
                contentStr = string.Format(colorFormatSystemMsg, contentStr);

                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 11)
        {
            string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_11VIPLevelUp), chat.nVIPLevel);
            contentStr = string.Format(colorFormatSystemMsg, contentStr);
            
            chat.szChat = string.Format(chatFormat, namestr, contentStr);
            item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
        }
        else if (chat.nSysTemMsgInfozIdx == 12)
        {
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            if (playingCard != null)
            {
                string nameStr = cardNameStr(playingCard);
                // These templates take two arguments: the card label and the level.
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_12WingManLevel), nameStr, chat.nWingManLevel);
                contentStr = string.Format(colorFormatNormalMsg, contentStr);
                
                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 13)
        {
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            if (playingCard != null)
            {
                string nameStr = cardNameStr(playingCard);
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_13EvadeSkillLevel), nameStr, chat.nEvadeSkillLevel);
                contentStr = string.Format(colorFormatNormalMsg, contentStr);
                
                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else if (chat.nSysTemMsgInfozIdx == 14)
        {
            var playingCard = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
            if (playingCard != null)
            {
                string nameStr = cardNameStr(playingCard);
                string contentStr = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_14ActiveSkillLevel), nameStr, chat.nActiveSkillLevel);
                contentStr = string.Format(colorFormatNormalMsg, contentStr);
                
                chat.szChat = string.Format(chatFormat, namestr, contentStr);
                item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
            }
        }
        else
        {
            // Plain chat: the raw szChat is shown under the colored name.
            item.SetChat(chat.nVIPLevel, namestr, chat.szChat);
        }

        // leader card
        var pc = GameData.playingCards.GetPlayingCard(chat.m_LeaderCard.nPlayerCardInfoIdx);
        // Falls back to the card with id 0 when the leader card id is not found.
        if (pc == null)
            pc = GameData.playingCards.GetPlayingCard(0);
        int exp = chat.m_LeaderCard.nExp;
        int lucky = chat.m_LeaderCard.nLuck;
        item.SetLeaderCard(pc, exp, lucky, false);

        // Copying the panel's left and right anchors makes each row follow the panel's horizontal
        // edges, which is why width changes lead to a reposition.
        var widget = item.GetComponent<UIWidget>();
        widget.leftAnchor = anchorPanel.leftAnchor;
        widget.rightAnchor = anchorPanel.rightAnchor;
    }

    void Update()
    {
        // No polling while the box is hidden or a network reply is pending, and the timer pauses
        // too.
        if (!IsShow || NetworkManager.Instance.waitingRecv) return;

        chatUpdateTime += Time.deltaTime;

        // With the 2 second period, the first frame after 2 seconds sends a request, and
        // UpdateChat resets the timer.
        if(chatUpdateTime > chatUpdatePeriod)
        {
            UpdateChat();
        }
    }

    void OnWidgetSizeChanged()
    {
        if(widgetWidth != mainWidget.width)
        {
            widgetWidth = mainWidget.width;
            table.enabled = true;
            table.Reposition();
        }
    }

    public void OnSendBtnClicked()
    {
            // The text is captured and the input cleared before the request, so the field is empty
            // at once.
            string chat = inputLabel.text;
            inputLabel.text = string.Empty;

			NetworkManager.ChatSend(chat, 
				(Protocol p) => {
					// Whitespace-only messages are still sent to the server, but their reply is
					// not merged.
					if(chat.Trim() == string.Empty)
						return;
					
				    MSGSM_CHAT_SEND recv = p as MSGSM_CHAT_SEND;
				    if (recv != null && recv.MSGHeader.bResult)
				    {
						UpdateChat(recv);
				    }
				});
    }
}
