/// <summary>
/// Items bought for one game (ItemInfozData.nItemType). The numbers are the item ids the game
/// checks in GlobalVariables.IngameItems; the lowercased names are the icons' sprite names.
/// </summary>
public enum IngameItem
{
	InstantShield = 24,
	LuckyCharm = 25,
	SuperPowerUp = 26,
	SuperMagnet = 27,
	PowerUp = 33,
	SecondaryPowerUp = 34,
	ReduceCooltime = 35,
}
