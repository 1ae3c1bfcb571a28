/// <summary>
/// Holds one plane's stats for a battle, built from a card table row plus the user's state. Card
/// stats are copied, damage comes from the card table for the given level, passive skills unlock by
/// the girl's favor grade, the player title scales bullet damage, and optional wingman and
/// user-card data fill in wingman and skill levels. Each instance gets a fresh PassiveSkillData,
/// filled with the card's passives first and the set-deck effects last.
/// </summary>
public class PlayerPlaneData
{
	public int Idx { get; private set; }

	public int PlaneIdx { get; private set; }

	public float Damage { get; private set; }

	public float CoolTime { get; private set; }

	public Elemental Elemental { get; private set; }

	public int BaseLevel { get; private set; }

	public int Level { get; private set; }

	public int PlaneType { get; private set; }

	public int AttackType { get; private set; }

	public float AttackSpeed { get; private set; }

	public float LongDelay { get; private set; }

	public float ShortDelay { get; private set; }

	public float BulletDamageFactor { get; private set; }

	public int Star { get; private set; }

	public int SubStar { get; private set; }

	public int BulletNum { get; private set; }

	public int BulletRepeat { get; private set; }

	public int SubWeapon { get; private set; }

	public int BulletStyle { get; private set; }

	public float UseTime { get; private set; }

	public int Luck { get; private set; }

	public int ActiveSkill { get; private set; }

	public int wingmanIdx { get; private set; }

	public int wingmanLevel { get; private set; }

	public Elemental wingmanElemental { get; private set; }

	public int activeSkillLevel { get; private set; }

	public int evadeSkillLevel { get; private set; }

	public PassiveSkillData Passive { get; private set; }

	public PlayerPlaneData(PlayingCardInfozData cardData, int level, int luck = 0, _CardWingman wingman = null, UserCardData userCard = null)
	{
		this.Idx = cardData.nIdx;
		this.PlaneIdx = cardData.nPlaneIdx;
		this.Luck = luck;
		this.Damage = GameData.playingCards.GetDamage(cardData.nIdx, level);
		// CoolTime and AttackSpeed are fixed, not read from the card.
		this.CoolTime = 10f;
		this.Elemental = (Elemental)cardData.nElementalType;
		this.Level = level;
		this.BaseLevel = cardData.nBaseLevel;
		// PlaneType and AttackType are both taken from nType.
		this.PlaneType = cardData.nType;
		this.AttackType = cardData.nType;
		this.ActiveSkill = cardData.nActiveSkillIdx;
		this.AttackSpeed = 1f;
		this.LongDelay = cardData.fLongDelay;
		this.ShortDelay = cardData.fShortDelay;
		this.BulletDamageFactor = cardData.fBulletDamageFactor;
		this.Star = cardData.nStar;
		this.SubStar = cardData.nSubStar;
		this.BulletNum = cardData.nBulletNum;
		this.BulletRepeat = cardData.nBulletRepeat;
		this.SubWeapon = cardData.nSubWeapon;
		this.BulletStyle = cardData.nBulletStyle;
		DebugEx.Log("cardData.nBulletStyle = " + cardData.nBulletStyle);
		this.Passive = new PassiveSkillData();
		// The favor grade stays 0 when the user has no entry for the card's girl, which unlocks no
		// passive.
		int num = 0;
		if (UserData.Instance.Girls.ContainsKey(cardData.nGirlIdx))
		{
			num = GameData.girlFavorabilties.GetGrade(UserData.Instance.Girls[cardData.nGirlIdx].nFavor);
		}
		// Grade 3 or 4 unlocks the first passive; grade 5 or higher unlocks both, so grade 5 calls
		// AddSkill with nPassiveSkillIdx1 and then with nPassiveSkillIdx2.
		if (num >= 3)
		{
			this.Passive.AddSkill(cardData.nPassiveSkillIdx1);
		}
		if (num >= 5)
		{
			this.Passive.AddSkill(cardData.nPassiveSkillIdx2);
		}
		if (UserData.Instance.PlayerTitleIdx >= 0)
		{
			PlayerTitleInfozData playerTitle = GameData.playerTitles.GetPlayerTitle(UserData.Instance.PlayerTitleIdx);
			if (playerTitle != null)
			{
				// Multiplies the card's factor: 1.2 with a title ratio of 1.1 gives 1.32; with no
				// title or no title row it stays as copied.
				this.BulletDamageFactor *= playerTitle.fAddRatioAttack;
			}
		}
		if (wingman != null)
		{
			this.wingmanIdx = wingman.nIdx;
			this.wingmanLevel = wingman.nLevel;
			this.wingmanElemental = (Elemental)wingman.nElementalType;
		}
		else
		{
			// -1 is the value PlayerPlane.Init checks to skip wingman creation.
			this.wingmanIdx = -1;
			this.wingmanLevel = 0;
			this.wingmanElemental = Elemental.None;
		}
		if (userCard != null)
		{
			this.activeSkillLevel = userCard.activeSkillLevel;
			this.evadeSkillLevel = userCard.evadeSkillLevel;
		}
		else
		{
			// Without user card data both skill levels default to 1.
			this.activeSkillLevel = 1;
			this.evadeSkillLevel = 1;
		}
		this.Passive.AddSetDeckSkill();
	}

	/// <summary>
	/// Only this value changes; a PlayerPlane already initialised from this object keeps the
	/// elemental it copied.
	/// </summary>
	public void SetElemental(Elemental elemental)
	{
		this.Elemental = elemental;
	}
}
