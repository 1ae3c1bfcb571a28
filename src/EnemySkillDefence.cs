/*
 * Doubles the caster's defence while it stays alive and keeps an effect on it. Once the caster
 * dies, it removes the bonus and the effect and returns to the pool.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillDefence : EnemySkillBase {
    
    public Transform EffectPrefab;
    
    private EnemyBase enemy;
    
    private Transform EffectTm;

    public override IEnumerator Play()
    {
        enemy = player.GetComponent<EnemyBase>();
        
        if(enemy == null || enemy.IsDead)
        {
            Despawn();
            yield break;
        }

        // The bonus is kept so exactly that amount is removed later, even if defence changes in
        // the meantime.
        float addDefence = enemy.defence;
        enemy.defence += addDefence;
        
        EffectTm = Instantiate(EffectPrefab, player.transform.position, Quaternion.identity) as Transform;
        
        while(enemy != null && !enemy.IsDead)
        {
            yield return null;
            
            if(EffectTm != null)    EffectTm.position = enemy.transform.position;
        }
        
        if(EffectTm != null)    Destroy(EffectTm.gameObject);
        
        EffectTm = null;
        
        if(enemy != null)   enemy.defence -= addDefence;
        
        enemy = null;
        Despawn();
    }
	
	public override void Stop()
    {
    }
}
