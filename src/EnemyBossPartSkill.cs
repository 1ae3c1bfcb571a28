/*
 * Launches one enemy skill the first time its part's HP drops below conditionHP of its maximum,
 * which is 40% by default. The check runs every frame, and the launched flag stops repeats. The
 * skill is spawned from the skill pool, and its Play coroutine runs on this component.
 */
using UnityEngine;

public class EnemyBossPartSkill : MonoBehaviour
{
    public EnemyBossPart part;
    public int skillIdx;
    private bool launched;

    public float conditionHP = 0.4f;

    private void Start()
    {
        if (part == null)
        {
            part = gameObject.GetComponent<EnemyBossPart>();
        }

        Init();
    }

    private void Init()
    {
        launched = false;

    }

    private void Update()
    {
        if (!launched
            && part.CurHP / part.MaxHP < conditionHP)
        {
            SpawnSkill();
            launched = true;
        }
    }


    public void SpawnSkill()
    {
        Transform target = GlobalVariables.Instance.EnemySkill(skillIdx);

        if (target != null)
        {
            Transform skill = PoolManager.Pools[ReadOnlyValues.SKILL_POOL_NAME].Spawn(target);
            var enemySkillBase = skill.GetComponent<EnemySkillBase>();
            enemySkillBase.Init(gameObject);
            StartCoroutine(enemySkillBase.Play());
        }
    }
}
