/*
 * Groups a boss's parts and its main collider. Init initializes every part and then the collider,
 * and UpdatePattern runs the shot lists of the parts that are on and unbroken.
 */
using UnityEngine;

public class EnemyBossPattern : MonoBehaviour {
    public EnemyBossPart[] parts;
    public EnemyBossCollider bossCollider;
    
    public virtual void Init(EnemyBase enemy) {
        for(int i=0; i<parts.Length; ++i) {
            parts[i].Init(enemy);
        }
        
        bossCollider.Init(enemy);
    }

    public virtual void UpdatePattern(float dt) {
        bool isStartBossAttack = false;
        for (int i = 0; i < parts.Length; ++i)
        {
            if (parts[i] != null)
            {
                if (parts[i].IsOn && !parts[i].IsBreak)
                {
                    parts[i].UpdatePattern(dt);
                }

                if (parts[i].CurHP < parts[i].MaxHP)
                {
                    isStartBossAttack = true;
                }
            }
        }

        // The first time any part has lost HP, the wave's elapsed time is stored as the boss
        // attack start. Zero means nothing has been recorded yet, so it is written once.
        if (isStartBossAttack && PatternManager.Instance.formationWave.startBossAttackTime == 0)
        {
            PatternManager.Instance.formationWave.startBossAttackTime = PatternManager.Instance.formationWave.ElapsedTime;
            DebugEx.LogWarning("<color=#ffff00><b>Start Boss Attack</b></color>");
        }
    }
}
