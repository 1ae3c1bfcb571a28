/*
 * Groups the child formations and formation skills of one wave and advances them together on a
 * shared wave clock. Init must run before the other methods, because it gathers the children,
 * starts their spawning and totals the boss counts and the latest boss spawn time; until then the
 * arrays are empty. UpdateWave forwards time to every child, and the query methods combine the
 * formations' counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyFormationWave : MonoBehaviour
{
    public float startBossAttackTime = 0f;
	public float ElapsedTime { get; private set; }
	public float LastBossTime { get; private set; }
	public float ClearTime { get; private set; }
	
	public bool IsInit = false;
	public int initBossCount = 0;
	
	private EnemyFormation[] formations = new EnemyFormation[0];
	private EnemyFormationSkill[] skills = new EnemyFormationSkill[0];
	
	public void Init()
	{
		IsInit = true;
		ElapsedTime = 0f;
		LastBossTime = 0f;
		ClearTime = 0f;
		formations = GetComponentsInChildren<EnemyFormation>();
		for (int i = 0; i < formations.Length; i++) {
			formations[i].Init();
			initBossCount += formations[i].RemainBossCount;
			if (LastBossTime < formations[i].LastBossTime) {
				LastBossTime = formations[i].LastBossTime;
			}
		}
		
		skills = GetComponentsInChildren<EnemyFormationSkill>();
		
		for (int i=0; i<skills.Length; i++)
		{

			skills[i].Init();
		}

	}
	
	public void PreLoadEnemies()
	{
		// Keys encode the spawn table: the enemy index as is, mid bosses plus 10000 and bosses
		// plus 20000, decoded below by range. Each list maps a time to the net change in live
		// copies.
		Dictionary<int, SortedList<float, int>> d = new Dictionary<int, SortedList<float, int>>();
		for (int i = 0; i < formations.Length; i++) {
			Bezier2Curve c = formations[i].curve;
			// Each enemy is assumed alive from its spawn time for the curve's approximate
			// duration, or for 1 second when there is no curve.
			float ct = (c != null)? BezierManager.TimeApproximate(c) : 1f;
			float ft = formations[i].delay;
			
			for (int j = 0; j < formations[i].spots.Count; j++) {
				EnemyFormationSpotData s = formations[i].spots[j];
				float st = ft + s.delay;
				float et = st + ct;
				int number = s.index;
				if (s.type == EnemyType.MidBoss) {
					number += 10000;
				} else if (s.type == EnemyType.Boss) {
					number += 20000;
				}
				SortedList<float, int> sl = null;
				if (d.ContainsKey(number)) {
					sl = d[number];
				} else {
					sl = new SortedList<float, int>();
					d.Add(number, sl);
				}
				if (sl.ContainsKey(st)) {
					sl[st] = sl[st] + 1;
				} else {
					sl[st] = 1;
				}
				if (sl.ContainsKey(et)) {
					sl[et] = sl[et] - 1;
				} else {
					sl[et] = -1;
				}
			}
		}
		
		foreach (int key in d.Keys) {
			SortedList<float, int> sl = d[key];
			IList<int> l = sl.Values;
			int max = 0;
			int sum = 0;
			// The running sum over times in order is the live count, and its peak is how many
			// instances to prewarm. Spawns at 0 and 0.5 on a 2 second curve give +1, +1, -1, -1
			// and a peak of 2. A start and an end at the same time share one entry and cancel.
			for (int i = 0; i < l.Count; i++) {
				sum += l[i];
				if (sum > max) max = sum;
			}
			
			Transform prefab = null;
			if (key >= 20000) {
				prefab = GlobalVariables.Instance.EnemyBoss(key-20000);
			} else if (key >= 10000) {
				prefab = GlobalVariables.Instance.EnemyMidBoss(key-10000);
			} else {
				prefab = GlobalVariables.Instance.Enemy(key);
			}
			
			SpawnPool pool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];
			if (prefab != null) {
				for (int i = 0; i < max; i++) {
					Transform spawnTm = pool.Spawn(prefab);
					EnemyBase eb = spawnTm.GetComponent<EnemyBase>();
					if (eb != null) {
						EnemyInfozData infozData = GameData.enemies.GetEnemy(prefab.name);
						if (infozData != null) {
							eb.LoadPlaneObject(infozData);
						}
					}
				}
			}
		}
		
		// Despawning everything afterwards leaves the created instances in the pool for later
		// spawns.
		PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].DespawnAll();
	}
	
	public void Clear()
	{
		ClearTime = ElapsedTime;
	}
	
	public void UpdateWave(float dt)
	{		
		ElapsedTime += dt;
		for (int i = 0; i < formations.Length; i++)
		{
			formations[i].UpdateWave(dt);
		}
		
		for (int i = 0; i < skills.Length; i++)
		{
			skills[i].UpdateWave(dt);
		}
	}
	
	public bool AllEnemyDead()
	{
		for (int i = 0; i < formations.Length; i++)
		{
			// A cleared formation counts enemies that flew off as well as destroyed ones.
			if (!formations[i].IsCleared())
			{
				return false;
			}
		}
		return true;
	}
	
	public bool AllBossDead()
	{
		// A wave with no bosses never reports its bosses dead.
		if (initBossCount == 0) {
			return false;
		}
		for (int i = 0; i < formations.Length; i++) {
			if (formations[i].RemainBossCount > 0) {
				return false;
			}
		}
		return true;
	}
	
	public int Count
	{
		get
		{
			int count = 0;
			for (int i = 0; i < this.formations.Length; i++)
			{
				count += this.formations[i].Count;
			}
			return count;
		}
	}

	public int EndCount
	{
		get
		{
			int count = 0;
			for (int i = 0; i < this.formations.Length; i++)
			{
				count += this.formations[i].EndCount;
			}
			return count;
		}
	}
}
