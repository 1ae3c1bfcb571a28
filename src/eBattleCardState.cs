/// <summary>
/// Card slot codes of a battle deck; a slot not bought is a locked slot (-2, as in CardIdxz).
/// </summary>
public enum eBattleCardState
{
    eBattleCardState_NotBuy = -2,
}
