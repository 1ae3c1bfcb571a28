/*
 * Base for enemy skills taken from the skill pool. Init stores the caster and clears the stop
 * flag, subclasses override Play, and Despawn returns the object to the skill pool if it is still
 * active.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillBase : MonoBehaviour {
    
    protected GameObject player;
    
    protected bool isStop;
    
	public virtual void Init(GameObject player){
        this.player = player;
        
        isStop = false;
    }
    
    public virtual IEnumerator Play()
    {
        yield return null;
    }
    
    public virtual void Stop()
    {
        isStop = true;
    }
    
    protected void Despawn()
    {
        if(!gameObject.activeSelf)  return;
        var spawnPool = PoolManager.Pools[ReadOnlyValues.SKILL_POOL_NAME];
        spawnPool.Despawn(transform);
    }
}
