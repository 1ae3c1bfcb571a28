using UnityEngine;

/// <summary>
/// One participant row of the raid room: place in the damage ranking, nickname and rank, leader
/// card, damage dealt and a mark on the room's leader.
/// </summary>
public class RaidFriendItem : cUIScrollListBase
{
	public PlayingCardItem CardItem;
	public UILabel RankingLabel;
	public UILabel NickNameLabel;
	public UILabel RankLabel;
	public UILabel DamageLabel;
	public GameObject LeaderMark;

	/// <summary>
	/// ranking is 1-based. The player's rank comes from the exp in the friend's user data.
	/// </summary>
	public void Init(_RaidFriend friend, bool isLeader, int ranking)
	{
		RankingLabel.text = ranking.ToString();
		NickNameLabel.text = friend.szNickName;

		int rank = GameData.ranks != null ? GameData.ranks.GetRank(friend.m_Data.nExp) : 1;
		RankLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_Rank_Format), rank);

		DamageLabel.text = friend.nDamage.ToString();

		if (LeaderMark != null)
		{
			LeaderMark.SetActive(isLeader);
		}

		if (CardItem != null)
		{
			PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(friend.m_LeaderCard.nPlayerCardInfoIdx);
			CardItem.Init(-1, card, friend.m_LeaderCard.nExp);
			CardItem.IsLongTouch(false);
		}
	}
}
