/// <summary>
/// Card kinds, stored in PlayingCardInfozData.nTag.
/// </summary>
public class CardInfo
{
	public enum Tag
	{
		/// <summary>An ordinary card: can be upgraded, evolved and sold.</summary>
		Normal = 0,
		/// <summary>An event card meant to be fed to other cards as upgrade material.</summary>
		Event = 1,
	}
}
