/*
 * Fills one row of the challenge ranking list from a ChallengeRankData record, showing rank,
 * nickname, score and the leader card's girl and plane icons.
 */
using UnityEngine;

public class ChallengeRankingItem : cUIScrollListBase 
{
	static readonly string girlIconSpriteNameFormat = "icon_{0}";
	static readonly string planeIconSpriteNameFormat = "[{0}]";

	public UILabel rankLabel;
	public UILabel nickLabel;
	public UILabel scoreLabel;
	public UISprite GirlIcon;
	public UISprite PlaneIcon;

	void InitInfo(int rank, string nick, int score, int cardIdx)
	{
		// Ranks of zero or below show "-".
		if (rank > 0)
		{
			rankLabel.text = rank.ToString();
		}
		else
		{
			rankLabel.text = "-";
		}

		nickLabel.text = nick.ToString();
		scoreLabel.text = score.ToString();

		PlayingCardInfozData playingInfo = GameData.playingCards.GetPlayingCard(cardIdx);
		string girlIconSpriteName = playingInfo.szGirlTexture;
		// The girl icon is the card's texture name with an "icon_" prefix; the plane icon is the
		// card index in brackets, e.g. 12 gives "[12]".
		GirlIcon.spriteName = string.Format(girlIconSpriteNameFormat, girlIconSpriteName);
		PlaneIcon.spriteName = string.Format(planeIconSpriteNameFormat, cardIdx);
	}

	public void InitInfo(ChallengeRankData data)
	{
		InitInfo(data.rank, data.nickName, data.score, data.leaderCardIdx);
	}
}

/// <summary>
/// Plain record for one ranking entry, read only through ChallengeRankingItem.InitInfo.
/// </summary>
public class ChallengeRankData
{
	public int rank;

	public string nickName;

	public int score;

	public int leaderCardIdx;

	public ChallengeRankData (int rank, string nickName, int score, int leaderCardIdx)
	{
		this.rank = rank;
		this.nickName = nickName;
		this.score = score;
		this.leaderCardIdx = leaderCardIdx;
	}
}
