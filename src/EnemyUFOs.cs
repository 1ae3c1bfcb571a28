/*
 * Keeps this object on its target's position every frame and destroys it once the target is null,
 * inactive, or has an EnemyBase that is dead.
 */
using UnityEngine;

public class EnemyUFOs : MonoBehaviour {
	private Transform target;
	private EnemyBase enemy;

	public void Init(Transform target) {
		this.target = target;
		enemy = target.GetComponent<EnemyBase>();
	}

	private void Update() {
		// The target is activated.
		if (target != null && target.gameObject.activeSelf) {
			if (enemy != null && enemy.IsDead) {
				Destroy(this.gameObject);
			} else {
				this.transform.position = target.transform.position;
			}
		} else {
			// The target has been removed.
			Destroy(this.gameObject);
		}
	}
}
