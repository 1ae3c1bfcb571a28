using UnityEngine;

/// <summary>
/// Raid boss shared by the players of a raid room. It asks the raid server for the room when made,
/// counts this player's damage on the boss (the score), sends it every few seconds, and shows on
/// the boss HP bar what the others dealt meanwhile. The raid is clear once the boss HP is gone;
/// its time (the raid's nMissionTime) runs down on the time label, and at zero the mission ends.
/// Made on first use.
/// </summary>
public class RaidManager : MonoBehaviour
{
	private static RaidManager instance;
	public static RaidManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("RaidManager").AddComponent<RaidManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Boss HP when this player came in, and this player's damage since.
	/// </summary>
	public static float BossHP;
	public static int currentDamage;

	public _RaidRoom RaidRoom { get; private set; }
	public int MaxHP { get; private set; }
	public int InitCurHP { get; private set; }
	public float CurHP { get; private set; }

	public bool IsClear
	{
		get { return CurHP <= 0f; }
	}

	private EnemyBase boss;
	private int sendDamage;
	private float sendTime;
	private float remainTime;

	private const float sendPeriod = 3f;

	void Awake()
	{
		instance = this;
		RaidRoom = new _RaidRoom();
		RaidInfozData data = GameData.raids != null ? GameData.raids.GetRaid(GlobalVariables.Instance.RaidInfoIdx) : null;
		MaxHP = data != null ? data.nBossHP : 1;
		remainTime = data != null ? data.nMissionTime : 0;
		InitCurHP = MaxHP;
		CurHP = MaxHP;
		BossHP = CurHP;
		currentDamage = 0;

		NetworkManager.RaidReqStatus(GlobalVariables.Instance.RaidRoomIdx, delegate(Protocol p)
		{
			MSGSM_Raid_REQ_Status ack = p as MSGSM_Raid_REQ_Status;
			if (ack != null && ack.MSGHeader.bResult)
			{
				SetRoom(ack.m_Data.RaidRoom);
				InitCurHP = RaidRoom.nCurrentBossHP;
				CurHP = InitCurHP;
				BossHP = CurHP;
			}
		});
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void SetBoss(EnemyBase boss)
	{
		this.boss = boss;
	}

	public float GetCurrentScore()
	{
		return currentDamage;
	}

	/// <summary>
	/// This player's hit on the boss.
	/// </summary>
	public void Damaged(float damage)
	{
		int d = (int)damage;
		currentDamage += d;
		sendDamage += d;
		CurHP = Mathf.Max(CurHP - damage, 0f);
	}

	public void SendDamage(int damage)
	{
		NetworkManager.RaidDamage(GlobalVariables.Instance.RaidRoomIdx, damage, delegate(Protocol p)
		{
			MSGSM_Raid_Attack ack = p as MSGSM_Raid_Attack;
			if (ack != null && ack.MSGHeader.bResult)
			{
				SetRoom(ack.m_Data.RaidRoom);
			}
		});
	}

	void Update()
	{
		// The clock stops once the squad is down or the mission is over.
		if (remainTime > 0f && !Player.Instance.IsDead() && !Player.Instance.IsClear())
		{
			remainTime -= Time.deltaTime;
			GameUI.Instance.SetTime(Mathf.CeilToInt(remainTime));
			if (remainTime <= 0f)
			{
				Player.Instance.EndMission();
			}
		}
		if (sendDamage <= 0)
		{
			return;
		}
		sendTime += Time.deltaTime;
		if (sendTime >= sendPeriod)
		{
			sendTime = 0f;
			SendDamage(sendDamage);
			sendDamage = 0;
		}
	}

	/// <summary>
	/// The room as the server has it: its damage ranking is shown, and HP the others took off
	/// since is taken off here too, and shown on the boss HP bar as their part.
	/// </summary>
	private void SetRoom(_RaidRoom room)
	{
		if (room == null)
		{
			return;
		}
		RaidRoom = room;
		if (GameUI.Instance != null)
		{
			GameUI.Instance.RaidScoreUI.UpdateUI(room, MaxHP);
		}
		// The server has not had this player's unsent damage yet.
		float hp = room.nCurrentBossHP - sendDamage;
		if (hp < CurHP)
		{
			CurHP = Mathf.Max(hp, 0f);
			if (boss != null)
			{
				boss.SetRaidBoss((int)CurHP, MaxHP);
			}
			if (GameUI.Instance != null && MaxHP > 0)
			{
				GameUI.Instance.RaidBossHPBar.SetHPBarByOthers(CurHP / MaxHP);
			}
		}
	}
}
