/// <summary>
/// Play, card, friend and purchase events for the analytics service. Nothing is sent from
/// here: each event is written to the log.
/// </summary>
public static class AnalyticsManager
{
    public enum PlayAction
    {
        QuestSuccess,
        QuestFail,
        ChallengeSuccess,
        ChallengeFail,
    }

    public enum CardAction
    {
        Upgrade,
        Evolution,
        Sell,
    }

    public enum FriendAction
    {
        Request,
        CancelRequest,
        Accept,
        Reject,
        Delete,
    }

    /// <summary>
    /// label is the mission index for quests and the stage number for challenges.
    /// </summary>
    public static void Play(PlayAction action, string label, bool bCash)
    {
        Send("Play", action.ToString(), label, bCash);
    }

    public static void Card(CardAction action, bool bCash)
    {
        Send("Card", action.ToString(), string.Empty, bCash);
    }

    public static void Friend(FriendAction action)
    {
        Send("Friend", action.ToString(), string.Empty, false);
    }

    public static void BuyByCash(string itemName)
    {
        Send("Buy", "Cash", itemName, true);
    }

    public static void BuyByGhem(string itemName)
    {
        Send("Buy", "Ghem", itemName, false);
    }

    private static void Send(string category, string action, string label, bool bCash)
    {
        DebugEx.Log(string.Format("[Analytics] {0} {1} {2} {3}", category, action, label, bCash ? "cash" : string.Empty));
    }
}
