/*
 * Fires an enemy's bullets on a timetable loaded from bullet-phase data. It waits a start time,
 * fires a set number of shots one period apart, waits an end time, then loads the next phase, so
 * phases can chain indefinitely. Leftover time is carried between states rather than discarded.
 * Each shot goes through the configured launcher when one exists, otherwise through a pooled
 * bullet built from pattern data.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBulletPhase : MonoBehaviour
{
    enum State
    {
        Start,
        Shoot,
        End,
    }

    public int initPhase = 0;

    public List<EnemyBulletLauncher> Launchers;
    private BulletPhaseInfozData data;
    private State state;
    private bool isStop;

    private float elapsedTime;
    private int count;

    private EnemyBase enemy;

    public void Init()
    {
        enemy = GetComponent<EnemyBase>();
        ResetPhase(initPhase);
    }

    private void ResetPhase(int phaseIdx)
    {
        data = GameData.BulletPhases.GetBulletPhase(phaseIdx);

        state = State.Start;
        isStop = false;
        elapsedTime = 0f;
        count = 0;
    }


    public void Stop()
    {
        isStop = true;
    }

    public void UpdatePattern(float dt)
    {
        if (data == null)
        {
            return;
        }

        if (isStop == true)
        {
            return;
        }

        elapsedTime += dt;

        if (state == State.Start)
        {
            if (elapsedTime >= data.fStartTime)
            {
                // Subtracting instead of zeroing keeps the overshoot, so the time gathered toward
                // the first shot does not depend on frame length.
                elapsedTime -= data.fStartTime;

                state = State.Shoot;
            }
        }
        else if (state == State.Shoot)
        {
            // Checked before firing, so End begins on the frame after the last shot, and an nCount
            // of 0 goes straight to End. The period test is strictly greater-than, so with period
            // 0.5 a shot needs more than 0.5 seconds gathered.
            if (count >= data.nCount)
            {
                state = State.End;
            }
            else if (elapsedTime > data.fPeriod)
            {
                ShootBullet();
                elapsedTime -= data.fPeriod;

                count++;
            }
        }
        else if (state == State.End)
        {
            if (elapsedTime >= data.fEndTime)
            {
                // 다음 페이즈로
                if (data.nNextBulletPhase >= 0)
                {
                    // A negative next index leaves the phase parked in End with no more shots.
                    ResetPhase(data.nNextBulletPhase);
                }
            }
        }
    }

    private void ShootBullet()
    {
        if (data.nLauncherIdx >= 0 && data.nLauncherIdx < Launchers.Count)
        {
            var launcher = Launchers[data.nLauncherIdx];
            if (launcher != null)
            {
                launcher.ShootBullet(data.nBulletPatternIdx);
                return;
            }
        }

        // Fallback path: a new BulletPattern asset is created per shot and given to a bullet
        // spawned from the pool at this object's position.
        BulletPatternInfozData bulletData = GameData.BulletPatterns.GetBulletPattern(data.nBulletPatternIdx);
        if (bulletData != null)
        {
            Transform tm = GlobalVariables.Instance.SplittingBullet();
            Transform bulletObj =  PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(tm);
            bulletObj.position = transform.position;

            BulletPattern curBulletPattern = ScriptableObject.CreateInstance<BulletPattern>();
            curBulletPattern.InitInfo(bulletData);

            bulletObj.GetComponent<SplittingBullet>().Init(curBulletPattern, enemy.elemental, enemy.Damage, 0f);
        }
    }
}
