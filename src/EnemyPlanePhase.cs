/*
 * Moves an enemy through a chain of phases loaded by index. Each phase sets a moving pattern
 * around a base position, plus up to three transition slots that are checked in order each frame
 * and can load another phase. Init must run first to set the start delay, base position and first
 * phase. Until the delay runs out, or while no phase data is loaded, the enemy is held at the base
 * position.
 */
using UnityEngine;

public class EnemyPlanePhase : MonoBehaviour
{
    public int initPhase;

    protected float Delay
    {
        get;
        set;
    }

    EnemyPhaseInfozData data;
    Transform tm;
    float elapsedTime;
    EnemyBase enemy;
    Vector3 basePosition;
    bool attackEnd = false;
    bool isStop;

    MovingPattern movingPattern = new MovingPattern();


    void Awake()
    {
        tm = transform;
    }

    public void Init(float delay, Vector3 basePosition)
    {
        Delay = delay;
        enemy = GetComponent<EnemyBase>();

        this.basePosition = basePosition;

        data = GameData.EnemyPhases.GetEnemyPhase(initPhase);
        InitPhase();
    }

    void InitPhase()
    {
        if (data == null)
        {
            return;
        }


        // 무빙
        {
            MovingPatternInfozData movePatternData = GameData.MovingPatterns.GetMovingPattern(data.nMovingPatternIdx);
            if (movePatternData != null)
            {
                MovingPatternAsset movingAsset = ScriptableObject.CreateInstance<MovingPatternAsset>();

                movingAsset.InitInfo(movePatternData);

                movingPattern.Init(tm, movingAsset);
            }
            else
            {
                movingPattern.Init(tm, null);
            }
        }

        attackEnd = false;
        elapsedTime = 0f;

        isStop = false;
    }

    public void Stop()
    {
        isStop = true;
    }

    public void UpdatePattern(float dt)
    {
        if (isStop == true)
        {
            return;
        }

        float timeScale = 1f;

        dt = dt * timeScale;

        if (Delay > 0f)
        {
            // The delay is spent frame by frame and its overshoot is dropped: with Delay 0.5 and
            // dt 0.2, three frames return and movement starts on the fourth.
            Delay -= dt;
            tm.position = basePosition;
            return;
        }

        if (data == null)
        {
            tm.position = basePosition;
            return;
        }

        if (movingPattern.IsEnd() == false)
        {
            movingPattern.Update(dt * timeScale, basePosition);
        }

        elapsedTime += dt;

        // Slot 0 wins over slot 1, and slot 1 over slot 2. For example, slot 0 as HP type 1 with
        // 0.5 and slot 1 as time type 2 with 3 switches to slot 0's phase once HP is below half,
        // otherwise to slot 1's after 3 seconds.
        if (CheckCondition(data.nTransitionConditionType0, data.fTransitionConditionValue0) == true)
        {
            Transition(data.nTransitionPhaseIdx0);
        }
        else if (CheckCondition(data.nTransitionConditionType1, data.fTransitionConditionValue1) == true)
        {
            Transition(data.nTransitionPhaseIdx1);
        }
        else if (CheckCondition(data.nTransitionConditionType2, data.fTransitionConditionValue2) == true)
        {
            Transition(data.nTransitionPhaseIdx2);
        }
    }

    public void UpdatePattern(Vector3 basePosition, float dt)
    {
        this.basePosition = basePosition;
        UpdatePattern(dt);
    }

    bool CheckCondition(int type, float value)
    {
        if (type == 0)                // 페이즈 종료
        {
            return false;
        }
        else if (type == 1)           // HP 비율
        {
            float rate = enemy.CurHP / enemy.maxHp;
            return rate < value;
        }
        else if (type == 2)           // 시간
        {
            return elapsedTime > value;
        }
        else if (type == 4)            // 무빙 종료
        {
            return movingPattern.IsEnd();
        }
        else if (type == 5)            // 공격 종료
        {
            return attackEnd;
        }
        else if (type == 6)            // 무조건
        {
            // Type 6 switches on the first checked frame; pointing it back at the same phase
            // restarts that phase every frame.
            return true;
        }

        // Type 3 and any other unlisted value log an error and never trigger.
        DebugEx.LogError("unknown transition condition type");
        return false;
    }

    void Transition(int idx)
    {
        // The new index may have no data, which leaves the enemy held at the base position from
        // then on.
        data = GameData.EnemyPhases.GetEnemyPhase(idx);
        InitPhase();
    }
}
