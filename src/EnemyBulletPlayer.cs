/*
 * Fires an enemy's scheduled bullets. The constructor sorts the schedule by time, and each Update
 * advances a clock and fires the entries whose time has passed. A shot goes through a child
 * EnemyBulletLauncher when one exists, or else spawns a pooled splitting bullet at the enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBulletPlayer {
	// private variables
	private EnemyBase enemy;
	private EnemyBulletLauncher launcher;
	private List<EnemyBulletTimeData> bulletTimes;
	private float elapsedTime;
	private int index;

	public EnemyBulletPlayer(EnemyBase enemy, List<EnemyBulletTimeData> bulletTimes) {
		this.enemy = enemy;
		this.launcher = enemy.GetComponentInChildren<EnemyBulletLauncher>();
		this.bulletTimes = bulletTimes;
		// Sorts the caller's list in place, ascending by time, so Update can walk it with one
		// index.
		this.bulletTimes.Sort((EnemyBulletTimeData a, EnemyBulletTimeData b) => {
			if (b.time < a.time) {
				return  1;
			} else if (b.time == a.time) {
				return  0;
			} else {
				return -1;
			}
		});
		elapsedTime = 0f;
		index = 0;
	}

	public void Update(float dt) {
		if (index >= bulletTimes.Count) return;
		elapsedTime += dt;
		// Fires every entry strictly before the clock, so one frame can fire several. With times
		// 0.5 and 1.0 and a dt of 0.6, the first Update fires one entry and the next 0.6 fires the
		// other.
		while (index < bulletTimes.Count && bulletTimes[index].time < elapsedTime) {
			ShootBullet(bulletTimes[index].bulletPatternIdx);
			index++;
		}
	}

	private void ShootBullet(int bulletPatternIdx) {
		if (launcher != null) {
			launcher.ShootBullet(bulletPatternIdx);
			return;
		}
		// Without a launcher, the pattern is looked up by index; an unknown index fires nothing,
		// but Update still moves past the entry.
		BulletPatternInfozData bullet = GameData.BulletPatterns.GetBulletPattern(bulletPatternIdx);
		if (bullet != null) {
			Transform splittingBulletPrefab = GlobalVariables.Instance.SplittingBullet();
			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(splittingBulletPrefab);
			tm.position = enemy.transform.position;
			BulletPattern bulletPattern = ScriptableObject.CreateInstance<BulletPattern>();
			bulletPattern.InitInfo(bullet);
			tm.GetComponent<SplittingBullet>().Init(bulletPattern, enemy.elemental, enemy.Damage, 0f);
		}
	}
}
