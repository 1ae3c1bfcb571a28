/*
 * Spawns one formation of enemies on a grid, drives their movement and counts how many left or
 * were destroyed. Init resets the counters, reads difficulty factors and starts Run, which waits
 * for the formation delay in wave time and then starts one SpawnEnemy coroutine per spot. Wave
 * time advances only when the owner calls UpdateWave, so spawning pauses whenever updates stop.
 * Regular enemies follow the shared Bezier curve through UpdateWave, while bosses have their phase
 * components ticked there. The curve end and RemoveEnemy feed the counters that IsCleared and
 * IsAllClear compare against the spot count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class EnemyFormation : MonoBehaviour
{
	public static float XStep = 0.20f;
	public static float ZStep = 0.20f;
	public static float ZBottom = -3.3f;
	public static float XMiddle; // if use formation must initialize
	public static int Width = 11; // grid count
	public static int Height = 5; // grid count

	/// <summary>
	/// Grid x is mirrored around the centre column and grid y runs from ZBottom towards negative z.
	/// With Width 11 the centre is 5, so x 0 gives 1.0 + XMiddle, x 10 gives -1.0 + XMiddle, and y
	/// 0 gives z -3.4.
	/// </summary>
	public static Vector3 Position(float x, float y)
	{
		return new Vector3(((Width-1)/2f-x) * XStep + XMiddle, 0f, ZBottom-ZStep * (y+0.5f));
	}
	/// <summary>
	/// This is the inverse of Position: measuring from the grid origin cancels the centre and
	/// half-row offsets, so Local(Position(3, 2)) returns (3, 2).
	/// </summary>
	public static Vector2 Local(Vector3 vec)
	{
		Vector3 bottom = Position(0,0);
		float x = (bottom.x - vec.x) / XStep;
		float y = (bottom.z - vec.z) / ZStep;
		return new Vector2(x, y);
	}

	public int RemainBossCount { get; private set; }
	public float LastBossTime { get; private set; }

	public List<EnemyFormationSpotData> spots;
	public Bezier2Curve curve;
	public float delay;
	public int FormationNum;
	private float waveTime;

	private class EnemyPlayerSet
	{
		public EnemyBase     enemy;
		public Bezier2Player     player;
		public EnemyBulletPlayer bulletPlayer;
		public EnemySkillPlayer skillPlayer;
		public float elapsedTime;
		public EnemyPlayerSet(EnemyBase enemy, Bezier2Player player, EnemyBulletPlayer bulletPlayer, EnemySkillPlayer skillPlayer)
		{
			this.enemy = enemy;
			this.player = player;
			this.bulletPlayer = bulletPlayer;
			this.skillPlayer = skillPlayer;
			this.elapsedTime = 0f;
		}
	}
	private List<EnemyPlayerSet> enemyplayers = new List<EnemyPlayerSet>();
	private List<EnemyBase> bosses = new List<EnemyBase>();
	
	private bool bossCutScenePlayed;
	private int spawnCount;
	
	public int Count { get { return this.spots.Count; } }
	private int CrashCount { get; set; }
	public int EndCount { get; private set; }
	public int StarCount { get; private set; }

	private float damageFactor = 1f;
	private float hpFactor = 1f;
	public void Init()
	{
		this.enemyplayers.Clear();
		this.CrashCount = 0;
		this.EndCount = 0;
		this.waveTime = 0f;
		LastBossTime = 0;
		// Falls back to mission 1 when this formation's number has no data, and to neutral factors
		// if that data is missing too.
		MissionValueInfozData data = GlobalVariables.Instance.GetMissionValueInfozData(FormationNum);
		if (data == null) {
			data = GlobalVariables.Instance.GetMissionValueInfozData(1);
		}
		if (data != null) {
			damageFactor = data.fDamageFactor;
			hpFactor = data.fHpFactor;
			StarCount = data.nStageNum;
		} else {
			damageFactor = 1f;
			hpFactor = 1f;
			StarCount = 1;
		}
		
		// The PVP ratio multiplies the loaded HP factor rather than replacing it.
		if (GlobalVariables.Instance.MissionType == MissionType.PVP) {
			hpFactor *= MissionManager.Instance.PVPHpRatio;
		}

		bossCutScenePlayed = false;
		StartCoroutine(Run());
		
		this.RemainBossCount = 0;
		for (int i = 0; i < spots.Count; i++) {
			if (this.spots[i].type == EnemyType.Boss) {
				RemainBossCount++;
				// A boss spawns at the formation delay plus its spot delay, because Run waits the
				// first and SpawnEnemy then waits the second. LastBossTime keeps the latest such
				// time, so delays 2 and 3 give 5.
				var timeToSpawn = this.spots[i].delay + delay;
				if (LastBossTime < timeToSpawn)
				{
					LastBossTime = timeToSpawn;
				}
			}
		}
	}
	public void UpdateWave(float dt)
	{
		waveTime += dt;
		// Finished entries are collected first and removed after the loop, so the list is not
		// changed while it is being indexed.
		List<EnemyPlayerSet> removes = new List<EnemyPlayerSet>();
		for (int i = 0; i < enemyplayers.Count; i++)
		{
			enemyplayers[i].elapsedTime += dt;
			enemyplayers[i].player.Update(dt);
			enemyplayers[i].bulletPlayer.Update(dt);
			if (enemyplayers[i].skillPlayer != null) {
				enemyplayers[i].skillPlayer.UpdatePlayer(dt);
			}
			// An enemy ends when its curve finishes, or when it has passed z 0.5 after more than
			// 10 seconds alive. Ending despawns it and counts it in EndCount, not in CrashCount.
			if (enemyplayers[i].player.IsEnd() || (enemyplayers[i].enemy.transform.position.z > 0.5f && enemyplayers[i].elapsedTime > 10))
			{
				removes.Add(enemyplayers[i]);
				enemyplayers[i].enemy.Despawn();
				if (enemyplayers[i].skillPlayer != null) {
					enemyplayers[i].skillPlayer.Stop();
				}
				this.EndCount++;
			}
		}
		for (int i = 0; i < removes.Count; i++)
		{
			this.enemyplayers.Remove(removes[i]);
		}
		// Bosses are kept out of enemyplayers, so their movement and firing come only from
		// whichever phase components the boss prefab carries.
		for (int i = 0; i < bosses.Count; i++) {
			EnemyPlanePhase phase = bosses[i].GetComponent<EnemyPlanePhase>();
			if (phase != null) {
				phase.UpdatePattern(dt);
			}
			EnemyBulletPhase bulletPhase = bosses[i].GetComponent<EnemyBulletPhase>();
			if (bulletPhase != null) {
				bulletPhase.UpdatePattern(dt);
			}
			EnemyBossPattern bossPattern = bosses[i].GetComponent<EnemyBossPattern>();
			if (bossPattern != null) {
				bossPattern.UpdatePattern(dt);
			}
		}
	}
	
	
	IEnumerator WaitWaveTime(float t)
	{
		// The wait is measured from the wave time at the moment of the call, so nested waits add
		// up.
		float timeStart = this.waveTime;
		while (this.waveTime < timeStart + t)
		{
			yield return null;
		}
	}

	private IEnumerator Run()
	{
		yield return StartCoroutine(WaitWaveTime(this.delay));
		
		for (int i = 0; i < this.spots.Count; i++)
		{
			StartCoroutine(SpawnEnemy(this.spots[i]));
		}
	}
	
	private IEnumerator SpawnEnemy(EnemyFormationSpotData spot)
	{
		yield return StartCoroutine(WaitWaveTime(spot.delay));
		
		if (PatternManager.Instance.StopSpawn)
		{
			yield break;
		}
		
		Transform prefabTm = null;
		bool isRaidBoss = false;
		// Any other spot type leaves prefabTm null, and the spot is dropped after logging.
		if (spot.type == EnemyType.EnemyPlane)
		{
			prefabTm = GlobalVariables.Instance.Enemy(spot.index);			
		}
		else if (spot.type == EnemyType.MidBoss)
		{
			prefabTm = GlobalVariables.Instance.EnemyMidBoss(spot.index);
		}
		else if (spot.type == EnemyType.Boss)
		{
			prefabTm = GlobalVariables.Instance.EnemyBoss(spot.index);
			if (GlobalVariables.Instance.MissionType == MissionType.Raid) {
				isRaidBoss = true;
			}
		}
		
		if (prefabTm == null)
		{
			DebugEx.LogError("null Prefab");
			yield break;
		}
		
		Vector3 position = Position(spot.position.x, spot.position.y);
		Transform spawnTm = PoolManager.Pools["Enemies"].Spawn(prefabTm,
		                                                       position,
		                                                       Quaternion.identity);
		// Keeps the spawned instance named like its prefab; the boss cut scene is given this
		// object name.
		spawnTm.name = prefabTm.name;
		
		EnemyInfozData infozData = null;
		if (GameData.IsLoaded) {
			infozData = GameData.enemies.GetEnemy(prefabTm.name);
		}
		
		// A spawned object without EnemyBase is neither tracked nor counted, so its spot never
		// reaches the clear counters.
		EnemyBase enemy = spawnTm.GetComponent<EnemyBase>();
		if (enemy != null)
		{
			if (spot.type == EnemyType.Boss)
			{
				this.bosses.Add(enemy);
				spawnCount++;
				enemy.SetFactors(damageFactor, hpFactor);
				if (infozData != null) {
					enemy.ApplyData(infozData);
				}
				enemy.Init(this, spot.starNum, spot.itemNum, spot.powerNum);
				if (isRaidBoss) {
					// A raid boss takes its current and maximum HP from RaidManager and is
					// registered there.
					enemy.SetRaidBoss(RaidManager.Instance.InitCurHP, RaidManager.Instance.MaxHP);
					RaidManager.Instance.SetBoss(enemy);
				}
				enemy.Live();
				
				EnemyPlanePhase phase = spawnTm.GetComponent<EnemyPlanePhase>();
				if (phase != null) {
					phase.Init(0f, position);
				}
				
				EnemyBulletPhase bulletPhase = spawnTm.GetComponent<EnemyBulletPhase>();
				if (bulletPhase != null) {
					bulletPhase.Init();
				}
				
				EnemyBossPattern bossPattern = spawnTm.GetComponent<EnemyBossPattern>();
				if (bossPattern != null) {
					bossPattern.Init(enemy);
				}
				
				// Only the first boss spawned by this formation triggers the cut scene.
				if (!bossCutScenePlayed)
				{
					if (PatternManager.Instance != null) {
						PatternManager.Instance.PlayBossCutScene(enemy.gameObject.name, enemy.elemental, (int)enemy.Damage);
					}
					bossCutScenePlayed = true;
				}
			}
			else
			{
				if (this.curve == null)
				{
					// Without a curve the enemy is despawned at once and counted as ended, so
					// IsCleared can still become true.
					DebugEx.LogError("null curve : " + this.name);
					enemy.Despawn();
					this.EndCount++;
				}
				else
				{
					Bezier2Player player = new Bezier2Player(this.curve, spawnTm);
					EnemyBulletPlayer bulletPlayer = new EnemyBulletPlayer(enemy, spot.bulletTimes);
					// The player receives the offset of the spawn position from the curve's first
					// point.
					player.Init(position - this.curve.points[0].point);
					EnemySkillPlayer skillPlayer = enemy.GetComponent<EnemySkillPlayer>();
					if (skillPlayer != null) {
						skillPlayer.Init(enemy);
					}
					this.enemyplayers.Add(new EnemyPlayerSet(enemy, player, bulletPlayer, skillPlayer));
					
					spawnCount++;
					enemy.SetFactors(damageFactor, hpFactor);
					if (infozData != null) {
						enemy.ApplyData(infozData);
					}
					enemy.Init(this, spot.starNum, spot.itemNum, spot.powerNum);
					enemy.Live();
				}
			}
		}
	}
	
	public void RemoveEnemy(EnemyBase enemy)
	{
		GlobalVariables.Instance.KillCount++;
		// Every call raises the global kill count, even for an enemy this formation does not
		// track; only a tracked boss or curve enemy raises CrashCount. An enemy removed here is
		// gone from enemyplayers, so UpdateWave cannot also count it in EndCount.
		if (bosses.Contains(enemy)) {
			GlobalVariables.Instance.BossKill++;
			bosses.Remove(enemy);
			this.CrashCount++;
			RemainBossCount--;
		} else {
			for (int i = 0; i < this.enemyplayers.Count; i++)
			{
				if (this.enemyplayers[i].enemy == enemy)
				{
					this.enemyplayers.RemoveAt(i);
					this.CrashCount++;
					break;
				}
			}	
		}
	}
	
	public bool IsAllClear()
	{
		return this.spots.Count == this.CrashCount;
	}
	
	/// <summary>
	/// Counts both ways a spot can finish: with 5 spots, 3 destroyed and 2 that flew off, IsCleared
	/// is true while IsAllClear is false.
	/// </summary>
	public bool IsCleared()
	{
		return this.spots.Count == (this.EndCount + this.CrashCount);
	}
}
