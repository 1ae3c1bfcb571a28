/*
 * Runs a boss whose fight is a list of data-driven phases. After a fixed fly-in it feeds each
 * EnemyBossPhaseData in turn into one reused EnemyBossPhase and updates it every frame. When a
 * phase's end condition holds, it applies that phase's break objects and loads the next. After the
 * last phase the boss collider is made real and further updates do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBossPatternImpl1 : EnemyBossPattern
{
    public List<EnemyBossPhaseData> phases;

    int phaseIdx;
    EnemyBossPhase phase;

    bool isEnd;
    bool isAppear;

    public override void Init(EnemyBase enemy)
    {
        base.Init(enemy);

        phase = new EnemyBossPhase();

        isEnd = false;
        isAppear = false;

        transform.position = new Vector3(0, 5f, 4f);

        // 파괴 오브젝트 상태 초기화
        for (int i = 0; i < phases.Count; i++)
        {            
            // 파괴 후 켜질 오브젝트 초기화
            for (int j = 0; j < phases[i].breakOnObjs.Count; j++)
            {
                // Undoes any earlier Break so a reused boss starts with break-on objects hidden
                // and break-off objects shown.
                phases[i].breakOnObjs[j].SetActive(false);
            }

            // 파괴 후 꺼질 오브젝트 초기화
            for (int j = 0; j < phases[i].breakOffObjs.Count; j++)
            {
                phases[i].breakOffObjs[j].SetActive(true);
            }
        }
    }

    public override void UpdatePattern(float dt)
    {
        base.UpdatePattern(dt);

        if (isAppear == false)
        {
            // 등장 중
            Vector3 targetPos = new Vector3(0f, 3f, -5f);
            float speed = 2.5f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            // 목표 위치에 도달함
            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;

                // phases must hold at least one entry by the time the fly-in ends; this first
                // phase sets up the moving that later KeepPrev phases reuse.
                phaseIdx = 0;
                phase.Init(transform, this, phases[phaseIdx]);

                isAppear = true;
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
        else if (isEnd == false)
        {
            // 패턴 중

            phase.Update(dt);

            // 페이즈 종료
            if (phase.IsEnd())
            {
                // 파괴 처리
                phase.Break();

                // 다음 페이즈로
                phaseIdx++;
                // Break runs before the next Init, so the finished phase's objects change even on
                // the last phase.
                if (phaseIdx < phases.Count)
                {
                    phase.Init(transform, this, phases[phaseIdx]);
                }
                else
                {
                    // 전부 파괴
                    isEnd = true;
                    bossCollider.SetReal();
                }

            }

        }
    }

}
