/*
 * Trigger contact handler: a Bullet-tagged collider reports a hit on this object, and a
 * Player-tagged one takes 100 damage with no element.
 */
using UnityEngine;

public class EnemyUFO : MonoBehaviour {
	private void OnTriggerEnter(Collider collider) {
		//shootedByPlayer
		if (collider.tag == "Bullet") {
			Bullet bullet = collider.GetComponent<Bullet>();
			bullet.HitEnemy(this.gameObject, Elemental.None, null, true, false);
		}
		if (collider.tag == "Player") {
			Player player = collider.gameObject.GetComponent<Player>();
			if (player != null) {
				player.Damaged(100f, Elemental.None);
			}
		}
	}
}
