/*
 * Drops count mines at the caster's position in one frame, initialising each one so it tweens out
 * to its own random spot, then returns to the skill pool.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillMine : EnemySkillBase {
    
    public int count;
    
    public Transform MinePrefab;
	
    public override IEnumerator Play()
    {
        for(int i = 0; i < count; i ++) {
            
            Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(MinePrefab, player.transform.position, Quaternion.identity);
            EnemyMine mine = tm.GetComponent<EnemyMine>();
            mine.Init();
        }
        
        Despawn();

        yield return null;
    }

    public override void Stop()
    {
    }
}
