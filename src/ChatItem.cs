/*
 * Displays one chat row: a VIP badge, the message text and the sender's leader card. ChatBoxUI
 * calls SetChat or SetSystemMsg and then SetLeaderCard for each row. Clicking the card opens the
 * card info panel with the luck kept by SetLeaderCard and hides the chat box.
 */
using UnityEngine;

public class ChatItem : MonoBehaviour
{
    public UISprite VIPLevel;
    public UILabel VIP;
    public UILabel label;
    public PlayingCardItem cardItem;
    private int lucky;

    private readonly string ChatFormat = "{0}\n{1}";
    private readonly string SystemMsgFormat = "{0}";

    /// <summary>
    /// VIP tiers: 0 or less hides the badge sprite, 1 to 4 uses tag_1, 5 to 9 uses tag_2, and 10
    /// and up uses tag_3, each with its own number color; VIP 7 shows tag_2. In the hidden case the
    /// VIP label text is left unchanged. Name and content go on two lines.
    /// </summary>
    public void SetChat(int vip, string name, string content)
    {
        if (vip <= 0)
        {
            VIPLevel.gameObject.SetActive(false);
        }
        else if (vip < 5)
        {
            VIPLevel.gameObject.SetActive(true);
            VIPLevel.spriteName = "ms_vip_chat_tag_1";
            VIP.text = "[ffaa00]VIP[-] [eeee00]" + vip.ToString() + "[-]";
        }
        else if (vip < 10)
        {
            VIPLevel.gameObject.SetActive(true);
            VIPLevel.spriteName = "ms_vip_chat_tag_2";
            VIP.text = "[ffaa00]VIP[-] [ff2222]" + vip.ToString() + "[-]";
        }
        else
        {
            VIPLevel.gameObject.SetActive(true);
            VIPLevel.spriteName = "ms_vip_chat_tag_3";
            VIP.text = "[ffaa00]VIP[-] [ff00ff]" + vip.ToString() + "[-]";
        }

        label.text = string.Format(ChatFormat, name, content);
    }

    /// <summary>
    /// Uses the same badge tiers as SetChat; the message, already composed by ChatBoxUI, is shown
    /// as given.
    /// </summary>
    public void SetSystemMsg(int vip, string msg)
    {
        if (vip <= 0)
        {
            VIPLevel.gameObject.SetActive(false);
        }
        else if (vip < 5)
        {
            VIPLevel.gameObject.SetActive(true);
            VIPLevel.spriteName = "ms_vip_chat_tag_1";
            VIP.text = "[ffaa00]VIP[-] [eeee00]" + vip.ToString() + "[-]";
        }
        else if (vip < 10)
        {
            VIPLevel.gameObject.SetActive(true);
            VIPLevel.spriteName = "ms_vip_chat_tag_2";
            VIP.text = "[ffaa00]VIP[-] [ff2222]" + vip.ToString() + "[-]";
        }
        else
        {
            VIPLevel.gameObject.SetActive(true);
            VIPLevel.spriteName = "ms_vip_chat_tag_3";
            VIP.text = "[ffaa00]VIP[-] [ff00ff]" + vip.ToString() + "[-]";
        }

        label.text = string.Format(SystemMsgFormat, msg);
    }

    public void SetLeaderCard(PlayingCardInfozData cardData, int exp, int lucky, bool aLocking)
    {
        // Giving the card the row's layer keeps it on the same layer the row is drawn on.
        cardItem.Init(-1, cardData, exp, aLocking);
        cardItem.gameObject.layer = this.gameObject.layer;
        cardItem.onClickDel = OnClickedCard;
        // Luck is not passed to the card item, so it is kept here for OnClickedCard.
        this.lucky = lucky;
    }

    /// <summary>
    /// Opens the card info panel for the leader card with the clicked item's exp and the stored
    /// luck, then hides the chat box and marks the panel switch as coming from the chat UI.
    /// </summary>
    public void OnClickedCard(PlayingCardItem item)
    {
        if (item.CardData == null) return;

        CardInfoPanel.UpdateInfo(-1, cardItem.CardData, item.Exp, lucky, false);
        ChatBoxUI.Instance.Hide();
        MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
        MainMenuPanelManager.Instance.FromChatUI = true;
    }


}
