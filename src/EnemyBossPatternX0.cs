/*
 * Scripts a two-part boss, one UpdatePattern call per frame. It flies in, moves to a spot on the
 * left, then sways between two x positions while part 0 is alive, and again, faster, while part 1
 * is alive. Parts are switched on one at a time, part 1 only after part 0 breaks. When part 1
 * breaks, the boss collider becomes real and the boss drifts to centre. Movement snaps onto a
 * target once the remaining distance is below dt times speed.
 */
using UnityEngine;

public class EnemyBossPatternX0 : EnemyBossPattern
{
    enum Phase
    {
        Appear0,
        Appear,
        Left,
        Left2,
        Finish,
    }

    Phase phase;
    int step;

    public override void Init(EnemyBase enemy)
    {
        base.Init(enemy);

        bossCollider.SetDummy();

        phase = Phase.Appear0;
        step = 0;

        // From (0,5,4), the fly-in to (0,3,-4) covers about 8.25 units, about 3.3 seconds at speed
        // 2.5.
        transform.position = new Vector3(0, 5f, 4f);
    }

    public override void UpdatePattern(float dt)
    {
        base.UpdatePattern(dt);

        if (phase == Phase.Appear0)
        {
            Vector3 targetPos = new Vector3(0f, 3f, -4f);
            float speed = 2.5f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;
                phase = Phase.Appear;
                step = 0;

                parts[0].TurnOn();
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
        else if (phase == Phase.Appear)
        {
            Vector3 targetPos = new Vector3(-0.5f, 0f, -3f);
            float speed = 1.5f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;
                phase = Phase.Left;
                step = 0;
                // Part 0 fires once on arriving at the left spot, before the sway begins.
                parts[0].ShootBullet();
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
        else if (phase == Phase.Left)
        {
            // Step 0 heads out to -1.1 and step 1 back to -0.5. The 0.6 gap at speed 0.2 takes 3
            // seconds, and part 0 fires only on the return, every 6 seconds.
            Vector3 targetPos = step == 0 ? new Vector3(-1.1f, 0f, -3f) : new Vector3(-0.5f, 0f, -3f);
            float speed = 0.2f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;

                if (step == 0)
                {
                    step = 1;
                }
                else
                {
                    parts[0].ShootBullet();
                    step = 0;
                }
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }

            // step is not reset, so Left2 carries on with the current leg of the sway.
            if (parts[0].IsBreak)
            {
                parts[1].TurnOn();

                phase = Phase.Left2;
            }

        }
        else if (phase == Phase.Left2)
        {
            Vector3 targetPos = step == 0 ? new Vector3(-1.1f, 0f, -3f) : new Vector3(-0.5f, 0f, -3f);
            // Twice the speed of Left: 1.5 seconds per leg, so part 1 fires every 3 seconds at x
            // -0.5.
            float speed = 0.4f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;

                if (step == 0)
                {
                    step = 1;
                }
                else
                {
                    parts[1].ShootBullet();
                    step = 0;
                }
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }

            if (parts[1].IsBreak)
            {
                // The boss collider becomes real only here, after both parts are broken.
                bossCollider.SetReal();

                phase = Phase.Finish;
                step = 0;
            }
        }
        else if (phase == Phase.Finish)
        {
            // From the sway the boss drifts at 0.1 to centre, for example 5 seconds from x -0.5,
            // then stays snapped there.
            Vector3 targetPos = new Vector3(0f, 0f, -3f);
            float speed = 0.1f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
    }

}
