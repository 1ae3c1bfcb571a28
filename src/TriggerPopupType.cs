/// <summary>
/// Trigger popup kinds of the challenge panel, passed to TriggerPopupManager.CheckPopupAndShow.
/// </summary>
public static class TriggerPopupType
{
    public const int CashItemChallengePanel = 6;
}
