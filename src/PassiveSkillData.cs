/// <summary>
/// Accumulates passive combat and reward bonuses for one plane from two sources: single passive
/// skill entries looked up by index, and every effect of the set-deck skills held by the
/// PlayerPlanes singleton. Both paths map the same type codes onto the same properties, so their
/// results add together. Percentage-style values arrive as whole numbers and are divided by 100,
/// durations and counts are added as they are, and flag types only ever switch a flag on.
/// Everything starts at zero or false and nothing here resets it, so applying the same source twice
/// doubles its bonus.
/// </summary>
public class PassiveSkillData
{
	public float NormalDamage { get; private set; }

	public float BombDamage { get; private set; }

	public float CriticalDamage { get; private set; }

	public float SubWeaponDamage { get; private set; }

	public float CriticalChance { get; private set; }

	public float AllDamage { get; private set; }

	public float AllDamagePerCrash { get; private set; }

	public float SubWeaponDuration { get; private set; }

	public float ShieldDuration { get; private set; }

	public float MagnetDuration { get; private set; }

	public int BombGetNum { get; private set; }

	public int PowerUpGetNum { get; private set; }

	public int BombInitNum { get; private set; }

	public int PowerUpInitNum { get; private set; }

	public bool AutoBomb { get; private set; }

	public bool FullMagnet { get; private set; }

	/// <summary>
	/// Unlike the other properties this one has a public setter, so code outside the class can
	/// change it after the skills have been applied.
	/// </summary>
	public bool ShieldStart { get; set; }

	public bool AllSubWeapon { get; private set; }

	public float RevivalProb { get; private set; }

	public float GainGhem { get; private set; }

	public float GainExp { get; private set; }

	public float GainStar { get; private set; }

	public PassiveSkillData()
	{
		this.NormalDamage = 0f;
		this.BombDamage = 0f;
		this.CriticalDamage = 0f;
		this.SubWeaponDamage = 0f;
		this.CriticalChance = 0f;
		this.AllDamage = 0f;
		this.AllDamagePerCrash = 0f;
		this.SubWeaponDuration = 0f;
		this.ShieldDuration = 0f;
		this.MagnetDuration = 0f;
		this.BombGetNum = 0;
		this.PowerUpGetNum = 0;
		this.BombInitNum = 0;
		this.PowerUpInitNum = 0;
		this.AutoBomb = false;
		this.FullMagnet = false;
		this.ShieldStart = false;
		this.AllSubWeapon = false;
		this.RevivalProb = 0f;
		this.GainGhem = 0f;
		this.GainExp = 0f;
		this.GainStar = 0f;
	}

	/// <summary>
	/// Folds every effect of every set-deck skill into the totals; with no PlayerPlanes instance it
	/// returns without logging, and with a null array it only logs.
	/// </summary>
	public void AddSetDeckSkill()
	{
		if (PlayerPlanes.Instance != null)
		{
			if (PlayerPlanes.Instance.setDeckSkillArray != null)
			{
				for (int i = 0; i < PlayerPlanes.Instance.setDeckSkillArray.Length; i++)
				{
					for (int j = 0; j < PlayerPlanes.Instance.setDeckSkillArray[i].NumSetDeckEffect; j++)
					{
						SetDeckInfozData setDeckInfozData = PlayerPlanes.Instance.setDeckSkillArray[i].GetSetDeckInfozData(j);
						// The codes match those in AddSkill one for one; a code handled in only
						// one of the two would count from that source alone.
						switch (setDeckInfozData.nType)
						{
						case 1:
							// nVar1 is a whole-number percentage: 15 adds 0.15, and two effects of
							// 15 and 10 leave NormalDamage at 0.25.
							this.NormalDamage += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 2:
							this.BombDamage += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 3:
							this.CriticalDamage += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 4:
							this.SubWeaponDamage += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 11:
							this.CriticalChance += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 21:
							this.AllDamage += (float)setDeckInfozData.nVar1 / 100f;
							// This type carries two values: nVar1 feeds AllDamage and nVar2 feeds
							// AllDamagePerCrash, each divided by 100.
							this.AllDamagePerCrash += (float)setDeckInfozData.nVar2 / 100f;
							break;
						case 31:
							// Durations are added undivided: an nVar1 of 3 adds 3.0.
							this.SubWeaponDuration += (float)setDeckInfozData.nVar1;
							break;
						case 32:
							this.ShieldDuration += (float)setDeckInfozData.nVar1;
							break;
						case 33:
							this.MagnetDuration += (float)setDeckInfozData.nVar1;
							break;
						case 41:
							// Counts stay integers and add directly.
							this.BombGetNum += setDeckInfozData.nVar1;
							break;
						case 42:
							this.PowerUpGetNum += setDeckInfozData.nVar1;
							break;
						case 51:
							this.BombInitNum += setDeckInfozData.nVar1;
							break;
						case 52:
							this.PowerUpInitNum += setDeckInfozData.nVar1;
							break;
						case 61:
							// Flags are only ever set to true, so duplicate entries change nothing
							// and no entry can turn one off.
							this.AutoBomb = true;
							break;
						case 62:
							this.FullMagnet = true;
							break;
						case 63:
							this.ShieldStart = true;
							break;
						case 64:
							this.AllSubWeapon = true;
							break;
						case 71:
							this.RevivalProb += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 81:
							this.GainGhem += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 82:
							this.GainExp += (float)setDeckInfozData.nVar1 / 100f;
							break;
						case 83:
							this.GainStar += (float)setDeckInfozData.nVar1 / 100f;
							break;
						default:
							// Unknown codes are logged and otherwise ignored; the loop carries on
							// with the next effect.
							DebugEx.LogError("unknown set deck skill type");
							break;
						}
					}
				}
				DebugEx.Log("PlayerPlaneData.AddSetDeckSkill");
			}
			else
			{
				DebugEx.Log("PlayerPlaneData.AddSetDeckSkill none");
			}
		}
	}

	/// <summary>
	/// Adds the bonus of one passive skill looked up by index; if the lookup yields null, every
	/// total stays unchanged.
	/// </summary>
	public void AddSkill(int passiveSkillIdx)
	{
		PassiveSkillInfozData passiveSkill = GameData.passiveSkillInfoz.GetPassiveSkill(passiveSkillIdx);
		if (passiveSkill == null)
		{
			return;
		}
		// The if-chain mirrors the switch in AddSetDeckSkill: same codes, same targets, same
		// divide-by-100 rule for the fractional values.
		if (passiveSkill.nType == 1)
		{
			this.NormalDamage += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 2)
		{
			this.BombDamage += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 3)
		{
			this.CriticalDamage += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 4)
		{
			this.SubWeaponDamage += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 11)
		{
			this.CriticalChance += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 21)
		{
			this.AllDamage += (float)passiveSkill.nVar1 / 100f;
			// Type 21 is the only one that reads nVar2.
			this.AllDamagePerCrash += (float)passiveSkill.nVar2 / 100f;
		}
		else if (passiveSkill.nType == 31)
		{
			this.SubWeaponDuration += (float)passiveSkill.nVar1;
		}
		else if (passiveSkill.nType == 32)
		{
			this.ShieldDuration += (float)passiveSkill.nVar1;
		}
		else if (passiveSkill.nType == 33)
		{
			this.MagnetDuration += (float)passiveSkill.nVar1;
		}
		else if (passiveSkill.nType == 41)
		{
			this.BombGetNum += passiveSkill.nVar1;
		}
		else if (passiveSkill.nType == 42)
		{
			this.PowerUpGetNum += passiveSkill.nVar1;
		}
		else if (passiveSkill.nType == 51)
		{
			this.BombInitNum += passiveSkill.nVar1;
		}
		else if (passiveSkill.nType == 52)
		{
			this.PowerUpInitNum += passiveSkill.nVar1;
		}
		else if (passiveSkill.nType == 61)
		{
			this.AutoBomb = true;
		}
		else if (passiveSkill.nType == 62)
		{
			this.FullMagnet = true;
		}
		else if (passiveSkill.nType == 63)
		{
			this.ShieldStart = true;
		}
		else if (passiveSkill.nType == 64)
		{
			this.AllSubWeapon = true;
		}
		else if (passiveSkill.nType == 71)
		{
			this.RevivalProb += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 81)
		{
			this.GainGhem += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 82)
		{
			this.GainExp += (float)passiveSkill.nVar1 / 100f;
		}
		else if (passiveSkill.nType == 83)
		{
			this.GainStar += (float)passiveSkill.nVar1 / 100f;
		}
		else
		{
			// An unrecognised type only logs an error.
			DebugEx.LogError("unknown passive skill type");
		}
	}
}
