/// <summary>
/// Trigger popup kinds passed to TriggerPopupManager.CheckPopupAndShow, which takes the number.
/// The callers pass 1 (not enough gems), 2 (raid tickets), 4 (gacha) and 5 (stamina) directly.
/// </summary>
public static class TriggerType
{
    public const int AllCashDeduction = 3;
}
