using UnityEngine;

/// <summary>
/// One deck of cards in slots, the first slot being the leader. Init fills the slots from card
/// keys; a touched slot is reported through onClickItem with its slot index.
/// </summary>
public class FormationUI : MonoBehaviour
{
	public PlayingCardItem[] cards;

	public delegate void OnClickItemDel(int cardIdx, PlayingCardItem item);
	public OnClickItemDel onClickItem;

	public PlayingCardItem[] Cards
	{
		get { return cards; }
	}

	void Awake()
	{
		for (int i = 0; i < cards.Length; i++) {
			cards[i].onClickDel = OnClickCard;
		}
	}

	/// <summary>
	/// A key that is negative, missing from keys or not an owned card leaves its slot empty.
	/// </summary>
	public void Init(int[] keys)
	{
		for (int i = 0; i < cards.Length; i++) {
			UserCardData userCard = (keys != null && i < keys.Length && keys[i] >= 0) ? UserData.Instance.GetCard(keys[i]) : null;
			if (userCard == null) {
				cards[i].Init(-1, null, 0, false);
			} else {
				cards[i].Init(userCard.invenIdx, GameData.playingCards.GetPlayingCard(userCard.cardInfoIdx), userCard.exp, userCard.locking);
			}
			cards[i].SetLeader(i == 0);
		}
	}

	void OnClickCard(PlayingCardItem item)
	{
		if (onClickItem != null) {
			onClickItem(System.Array.IndexOf(cards, item), item);
		}
	}
}
