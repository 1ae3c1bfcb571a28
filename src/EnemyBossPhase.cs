/*
 * Defines the serialized data for one boss phase and the runtime object that plays it.
 * EnemyBossPhase.Init binds a phase's data to the boss's parts: it may start a new movement,
 * switches the listed parts on and restarts an optional animation. Update then advances the
 * movement and fires each listed part when its trigger comes due, either a crossing of a movement
 * index or a timer. IsEnd checks the phase's end condition and Break applies its before-and-after
 * objects, leaving the caller to load the next phase.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PartPlayData
{
    public enum Type
    {
        movingPattern,
        time,
    }

    public Type type;
    public int partIdx;
    public float period;                 // 쿨타임
    public float delay;                     // 딜래이
    public float movingPatternIdx;           // 무빙 패턴 인덱스
}

[System.Serializable]
public class PhaseEndConditionData
{
    public enum Type
    {
        partsCrash,
        time,
    }

    public Type type;
    public int[] idxz;
    public float time;
}

[System.Serializable]
public class EnemyBossPhaseData
{
    public EnemyBossMovingData movingData;
    public List<int> OnParts;
    public List<PartPlayData> PlayParts;
    public PhaseEndConditionData condition;
    public Animation PhaseStartAnimObj;
    public string PhaseStartAnimName;
    public List<GameObject> breakOnObjs;     // 파괴 후 출력될 오브젝트들
    public List<GameObject> breakOffObjs;    // 파괴 후 사라질 오브젝트들
}

public class EnemyBossPhase
{
    EnemyBossPhaseData data;
    EnemyBossMoving moving;
    EnemyBossPattern pattern;

    float prevMovingIdx;
    float nowMovingIdx;
    float elapsedTime;

    /// <summary>
    /// Last scheduled fire time of each timed entry, keyed by the entry object itself; cleared on
    /// every Init so timers restart per phase.
    /// </summary>
    Dictionary<PartPlayData, float> playTimes = new Dictionary<PartPlayData, float>();

    public void Init(Transform tm, EnemyBossPattern pattern, EnemyBossPhaseData data)
    {
        this.data = data;
        this.pattern = pattern;

        // With KeepPrev the existing moving and its index history carry over. A fresh instance's
        // first phase must therefore use another type, or Update has no moving to run.
        if (data.movingData.type == EnemyBossMovingType.KeepPrev)
        {
            // 이전 무빙을 유지한다
        }
        else
        {
            moving = EnemyBossMoving.Create(tm, data.movingData);
            // -1 lies below any index of 0 or more, so on the first frame an entry at 0 fires once
            // the moving reports 0 or more.
            prevMovingIdx = -1;
            nowMovingIdx = -1;
        }

        for (int i = 0; i < data.OnParts.Count; ++i)
        {
            pattern.parts[data.OnParts[i]].TurnOn();
        }

        playTimes.Clear();
        elapsedTime = 0f;

        if (data.PhaseStartAnimObj != null)
        {
            data.PhaseStartAnimObj.Stop();

            if (string.IsNullOrEmpty(data.PhaseStartAnimName))
            {
                data.PhaseStartAnimObj.Play();
            }
            else
            {
                data.PhaseStartAnimObj.Play(data.PhaseStartAnimName);
            }
        }
    }

    public void Update(float dt)
    {
        prevMovingIdx = nowMovingIdx;

        moving.Update(dt);

        nowMovingIdx = moving.IndexPos();

        elapsedTime += dt;

        for (int i = 0; i < data.PlayParts.Count; i++)
        {
            if (PlayCondition(data.PlayParts[i]) == true)
            {
                int partIdx = data.PlayParts[i].partIdx;
                pattern.parts[partIdx].ShootBullet();
            }
        }

    }

    bool PlayCondition(PartPlayData partPlayData)
    {
        if (partPlayData.type == PartPlayData.Type.movingPattern)
        {
            float value = partPlayData.movingPatternIdx;

            // Fires when the index passes the value this frame. With prev 1.8 and now 2.3, value 2
            // fires and value 2.3 also fires, but value 1.8 does not.
            if (prevMovingIdx < value && value <= nowMovingIdx)
            {
                return true;
            }

            // 리셋될때 체크
            if (nowMovingIdx < prevMovingIdx)
            {
                // An index going down means the movement wrapped. The value fires if it lies in
                // the tail after prev or in the start up to now, so with prev 3.7 and now 0.2,
                // values 3.9 and 0 both fire.
                if (prevMovingIdx < value)
                {
                    return true;
                }

                if (value >= 0 && value <= nowMovingIdx)
                {
                    return true;
                }
            }

            return false;
        }
        else if (partPlayData.type == PartPlayData.Type.time)
        {
            if (playTimes.ContainsKey(partPlayData))
            {
                float time = playTimes[partPlayData];
                // Advancing by exactly one period, not to elapsedTime, keeps the schedule from
                // drifting. Each entry fires at most once per frame, so a long frame catches up
                // over later frames. With delay 1 and period 0.5, shots fall at 1.0, 1.5, 2.0 and
                // so on.
                if (elapsedTime >= time + partPlayData.period)
                {
                    // 다음 출력 시간 세팅
                    playTimes[partPlayData] = time + partPlayData.period;

                    return true;
                }

                return false;
            }
            else
            {
                // 다음 출력 시간 세팅
                if (elapsedTime >= partPlayData.delay)
                {
                    playTimes[partPlayData] = partPlayData.delay;
                    return true;
                }
                return false;
            }
        }
        else
        {
            DebugEx.LogError("unknown type");
            return false;
        }
    }

    public bool IsEnd()
    {
        return CheckCondition(data.condition);
    }

    public void Break()
    {
        for (int i = 0; i < data.breakOnObjs.Count; ++i)
        {
            data.breakOnObjs[i].SetActive(true);
        }

        for (int i = 0; i < data.breakOffObjs.Count; ++i)
        {
            data.breakOffObjs[i].SetActive(false);
        }
    }

    public bool CheckCondition(PhaseEndConditionData condition)
    {
        if (condition.type == PhaseEndConditionData.Type.partsCrash)
        {
            // All listed parts must be broken; an empty list ends the phase at once.
            for (int i = 0; i < condition.idxz.Length; ++i)
            {
                int idx = condition.idxz[i];

                if (pattern.parts[idx].IsBreak == false)
                {
                    return false;
                }
            }
            return true;
        }
        else if (condition.type == PhaseEndConditionData.Type.time)
        {
            if (elapsedTime >= condition.time)
            {
                return true;
            }
            return false;
        }
        else
        {
            DebugEx.LogError("unknown type");
            // Unknown types end the phase rather than stalling it.
            return true;
        }
    }
}
