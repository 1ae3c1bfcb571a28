/*
 * Skill that does nothing: Play returns it to the skill pool at once.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillNone : EnemySkillBase {
	
    public override IEnumerator Play()
    {
        Despawn();
        
        yield return null;
    }
    
    public override void Stop()
    {
    }
}
