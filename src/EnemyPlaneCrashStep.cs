/*
 * Breaks an enemy apart in HP-driven steps, taken in list order. When the enemy's HP fraction
 * drops below a step's threshold, that step shows some objects, hides others, plays a burst effect
 * and an optional animation. Object states are reset whenever the enemy is spawned. It also keeps
 * the raid boss HP bar in step with the enemy and hides the bar on death. For raid bosses it
 * replays a random step's animation every 20 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CrashStep
{
    public string AnimName;
    public GameObject[] EnableObjs;
    public GameObject[] DisableObjs;
    /// <summary>
    /// Fraction of max HP, compared with CurHP / MaxHP; the step fires once the fraction falls
    /// strictly below it.
    /// </summary>
    public float HPCondition;
}

[RequireComponent(typeof(EnemyBase))]
public class EnemyPlaneCrashStep : MonoBehaviour
{
    public Transform DestroyEffect;

    public List<CrashStep> steps;

    /// <summary>
    /// Next step to apply; equals steps.Count once all steps are used.
    /// </summary>
    int index;
    EnemyBase enemy;

    private static readonly float raidBossAnimPeriod = 20f;
    private float raidBossAnimTime = 0;

    void Awake()
    {
        enemy = GetComponent<EnemyBase>();
    }

    void OnSpawned()
    {
        index = 0;

        for (int i = 0; i < steps.Count; i++)
        {
            CrashStep step = steps[i];

            for (int j = 0; j < step.EnableObjs.Length; j++)
            {
                // The opposite of what the step does when applied, so a respawned enemy starts
                // whole.
                step.EnableObjs[j].SetActive(false);
            }

            for (int j = 0; j < step.DisableObjs.Length; j++)
            {
                step.DisableObjs[j].SetActive(true);
            }
        }

        raidBossAnimTime = 0;

        if (enemy.IsRaidBoss == false)
        {
            GameUI.Instance.RaidBossHPBar.gameObject.SetActive(true);
            GameUI.Instance.RaidBossHPBar.Init();
        }
    }

    void Update()
    {
        if (enemy.IsRaidBoss == true)
        {
            // 애니메이션 실행
            raidBossAnimTime += Time.deltaTime;
            if ( raidBossAnimTime > raidBossAnimPeriod)
            {
                raidBossAnimTime = 0f;

                int randIdx = UnityEngine.Random.Range(0, steps.Count);

                string animName = steps[randIdx].AnimName;
                if (string.IsNullOrEmpty(animName) == false)
                {
                    animation.Play(animName);
                }
            }
        }
        else
        {
            if (BossCutScene.Instance.BossHPBarObj.activeSelf == true)
            {
                GameUI.Instance.RaidBossHPBar.SetHPBar(enemy.CurHP / enemy.MaxHP);
            }
        }

        // 죽은 경우 게이지 끔
        if (enemy.CurHP <= 0f)
        {
            GameUI.Instance.RaidBossHPBar.gameObject.SetActive(false);
        }

        // 조각 모두 내줌
        if (index >= steps.Count)
        {
            return;
        }

        CrashStep regulation = steps[index];

        // 최초 파괴시에는 99% 인 상태에서 진행시킨다.
        bool isDestroy = false;
        // For raid bosses the first step ignores its threshold and fires as soon as HP drops below
        // 99%.
        if (enemy.IsRaidBoss == true && index == 0 && enemy.CurHP / enemy.MaxHP < 0.99f)
        {
            isDestroy = true;
        }
        else if (enemy.CurHP / enemy.MaxHP < regulation.HPCondition)
        {
            isDestroy = true;
        }

        // 파괴 조건인 경우
        if (isDestroy == true)
        {
            // 새로운 오브젝트 출력
            Vector3 destroyPos = Vector3.zero;
            bool bSetPos = false;

            for (int i = 0; i < regulation.EnableObjs.Length; i++)
            {
                regulation.EnableObjs[i].SetActive(true);

                if (bSetPos == false)
                {
                    // The effect spawns at the first enabled object, or failing that the first
                    // disabled one; with both lists empty no effect is shown.
                    destroyPos = regulation.EnableObjs[i].transform.position;
                    bSetPos = true;
                }
            }


            // 없어지는 오브젝트 끔
            for (int i = 0; i < regulation.DisableObjs.Length; i++)
            {
                regulation.DisableObjs[i].SetActive(false);

                if (bSetPos == false)
                {
                    destroyPos = regulation.DisableObjs[i].transform.position;
                    bSetPos = true;
                }
            }

            // 파괴 연출
            if (bSetPos == true)
            {
                GlobalVariables.SpawnEffect(DestroyEffect, destroyPos);
            }

            // 애니메이션 실행
            if (string.IsNullOrEmpty(regulation.AnimName) == false)
            {
                animation.Play(regulation.AnimName);
            }

            // Only one step advances per frame. With thresholds 0.7 and 0.4, a hit that takes HP
            // from 100% to 35% fires the first step this frame and the second the next.
            index++;
        }
    }
}
