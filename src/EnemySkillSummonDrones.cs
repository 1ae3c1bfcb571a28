/*
 * Summons drones from the enemy pool on a schedule while the carrying enemy lives. Start expands
 * each SummonData group into one entry per drone and sorts the entries by delay. Play walks that
 * list against its own clock, spawning every due drone, and despawns the skill when the list is
 * done or when the enemy is gone or dead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class SummonData {
	public float delay;
	public float period;
	public int count;
	public bool absolutePosition;
	public Vector3 position;
	public Bezier2Curve curve;
	public Transform droneObj;

	public SummonData(float delay, float period, int count, bool absolutePosition, Vector3 position, Bezier2Curve curve, Transform droneObj) {
		this.delay = delay;
		this.period = period;
		this.count = count;
		this.absolutePosition = absolutePosition;
		this.position = position;
		this.curve = curve;
		this.droneObj = droneObj;
	}
}

public class EnemySkillSummonDrones : EnemySkillBase {
	// inspector variables
	public List<SummonData> summons;

	// private variables
	private EnemyBase enemy;

	// unity messages

	private void Start() {
		List<SummonData> rawSummons = new List<SummonData>(summons);
		summons.Clear();
		for (int i = 0; i < rawSummons.Count; i++) {
			for (int j = 0; j < rawSummons[i].count; j++) {
				// Drone j of a group is due at delay + period × j: delay 1, period 0.5 and count 3
				// give 1, 1.5 and 2. A count of 0 drops the group.
				float before = rawSummons[i].delay + rawSummons[i].period * j;
				summons.Add(new SummonData(before, -1f, 1, rawSummons[i].absolutePosition, rawSummons[i].position, rawSummons[i].curve, rawSummons[i].droneObj));
			}
		}
		summons.Sort((SummonData a, SummonData b) => {
			if (b.delay < a.delay) {
				return  1;
			} else if (b.delay == a.delay) {
				return  0;
			} else {
				return -1;
			}
		});
	}

	// public methods

	public override void Init(GameObject player) {
		base.Init(player);
		enemy = player.GetComponent<EnemyBase>();
	}

	public override IEnumerator Play() {
		// On a freshly spawned skill, Play starts before Start has expanded the list; waiting one
		// frame lets Start run first.
		yield return null;
		int idx = 0;
		float elapsedTime = 0;
		while (idx < summons.Count) {
			if (enemy == null || enemy.IsDead) break;
			// All drones already due spawn in the same frame; the clock only advances after a
			// yield.
			if (summons[idx].delay <= elapsedTime) {
				Summon(summons[idx]);
				idx++;
			} else {
				yield return null;
				elapsedTime += Time.deltaTime;
			}
		}
		enemy = null;
		Despawn();
	}

	// private methods

	private void Summon(SummonData data) {
		Vector3 position = data.position;
		// Shifts the spawn point back by the curve's first point, then adds the player object's
		// position unless the position is absolute. For example, position (0,0,2) with a first
		// point of (1,0,1) gives (-1,0,1) before that addition.
		if (data.curve.points.Count > 0) {
			position -= data.curve.points[0].point;
		}
		if (!data.absolutePosition) {
			position += player.transform.position;
		}
		Transform droneTm = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].Spawn(data.droneObj);
		EnemyDrone drone = droneTm.GetComponent<EnemyDrone>();
		if (drone != null) {
			drone.Init(data.curve, position);
		}
	}

	public override void Stop() { }
}
