/*
 * Launches num guided missiles in one frame from the caster, fanned evenly across angle degrees
 * around +z, then despawns.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillGuidedMissiles : EnemySkillBase {
    
    public Transform missilePrefab;
    public int num = 5;
    public float angle = 260f;
	
    public override IEnumerator Play()
    {
        for(int i = 0; i < num; i ++)
        {
            // Spreads from -angle/2 to +angle/2, so 5 missiles over 260 degrees leave at -130,
            // -65, 0, 65 and 130.
            float angleNow = -angle / 2 + angle / (num - 1) * i;
            
            Vector3 direction = new Vector3(Mathf.Sin(angleNow * Mathf.Deg2Rad), 0, Mathf.Cos(angleNow * Mathf.Deg2Rad));
            
            // spawn
            Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(missilePrefab);
            tm.position = player.transform.position;
            tm.GetComponent<EnemyGuidedMissile>().Init(direction);
        }
        
        Despawn();
        
        yield return null;
    }

    public override void Stop()
    {
    }
}
