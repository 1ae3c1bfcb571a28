/*
 * Falling bomb that moves toward positive z at a fixed speed and returns to the bullet pool once
 * past z 0.3. It deals 100 damage to a player it touches without being used up.
 */
using UnityEngine;

public class EnemyMeteoBomb : MonoBehaviour {
    
    private float speed = 2.7f;
    
    // Update is called once per frame
	void Update () {
	    if(PatternManager.Instance.NowPause) return;
        
        float dt = Time.deltaTime;
        
        Vector3 pos = transform.position;
        
        pos.z += speed * dt;
        
        transform.position = pos;
        
        if(pos.z > 0.3f)
            PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
	}
    
    // operate from collider
    void OnTriggerEnter(Collider collider) { 
        
        if(collider.tag == "Player") {
            
            Player player = collider.GetComponent<Player>();
            
            if(player != null) {
                player.Damaged(100, Elemental.None);
            }
        }
    }
}
