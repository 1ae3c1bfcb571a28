/// <summary>
/// One offer popup as the server sends it: when it may show (type, odds, daily caps) and what it
/// sells (a shop entry, else a gacha; -1 means none) with the girl and texts it shows.
/// </summary>
public class _TriggerPopup : Protocol
{
	public int		nIdx;
	public string	szKey = string.Empty;
	public int		nApply;
	public int		nType;
	/// <summary>
	/// Out of 10000 per check.
	/// </summary>
	public int		nProbability;
	public int		nMaxShowPerDay;
	public int		nMaxBuyPerDay;
	public int		nMaxBuy;
	public int		nShopInfoIdx = -1;
	public int		nGachaInfoIdx = -1;
	public int		nUseItemIdx = -1;
	public string	szGirlTexture = string.Empty;
	public string	szPopupTitleStringKey = string.Empty;
	public string	szPopupDescStringKey = string.Empty;
}
