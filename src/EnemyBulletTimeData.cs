/*
 * Schedule entry: which bullet pattern to fire and when, on EnemyBulletPlayer's clock.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBulletTimeData {
	public int bulletPatternIdx;
	public float time;
}
