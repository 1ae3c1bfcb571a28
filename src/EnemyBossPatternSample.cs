/*
 * Scripts a ten-part boss as a fixed chain of stages, one UpdatePattern call per frame. It flies
 * in, moves to the left spot and fights with parts 0 to 3 while swaying left. It then slides right
 * and fights with parts 4 to 7, moves to the middle with parts 8 and 9, and finally drifts to
 * centre once those break. Each stage moves toward a target at its own speed and snaps onto it,
 * acting when the remaining distance is less than dt times speed. Each fight stage ends as soon as
 * all of its parts report IsBreak.
 */
using UnityEngine;

public class EnemyBossPatternSample : EnemyBossPattern
{
    enum Phase
    {
        Appear0,
        Appear,
        Left,
        LeftToRight,
        Right,
        Middle ,
        Finish,
    }

    Phase phase;
    /// <summary>
    /// Which of a stage's two targets is next; reset to 0 on every stage change.
    /// </summary>
    int step;

    public override void Init(EnemyBase enemy)
    {
        base.Init(enemy);

        // Stays a dummy through all fight stages; only Middle's final check makes it real.
        bossCollider.SetDummy();

        phase = Phase.Appear0;
        step = 0;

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
                parts[1].TurnOn();
                parts[2].TurnOn();
                parts[3].TurnOn();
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
                // Appear ends with one shot from part 3 on arrival.
                parts[3].ShootBullet();
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
        else if (phase == Phase.Left)
        {
            // Sways between x -1.1 and -0.5; the 0.6 gap at speed 0.2 takes 3 seconds each way.
            // Part 2 fires at the outer end and part 3 at the inner end, each once every 6
            // seconds.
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
                    parts[2].ShootBullet();
                    step = 1;
                }
                else
                {
                    parts[3].ShootBullet();
                    step = 0;
                }
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }

            // Checked after movement each frame. When it passes, the next group switches on and
            // the stage changes wherever the boss is, so LeftToRight can start from any x between
            // -1.1 and -0.5.
            if (parts[0].IsBreak && parts[1].IsBreak && parts[2].IsBreak && parts[3].IsBreak)
            {
                phase = Phase.LeftToRight;
                parts[4].TurnOn();
                parts[5].TurnOn();
                parts[6].TurnOn();
                parts[7].TurnOn();
                step = 0;
            }
        }
        else if (phase == Phase.LeftToRight)
        {
            // From the inner left point (-0.5) this is a 1.0 move, about 3.3 seconds at speed 0.3;
            // part 7 fires on arrival.
            Vector3 targetPos = new Vector3(0.5f, 0f, -3f);
            float speed = 0.3f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;
                phase = Phase.Right;
                step = 0;
                parts[7].ShootBullet();
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
        else if (phase == Phase.Right)
        {
            // Mirror of Left: sways between x 1.1 and 0.5, with part 6 firing at the outer end and
            // part 7 at the inner end.
            Vector3 targetPos = step == 0 ? new Vector3(1.1f, 0f, -3f) : new Vector3(0.5f, 0f, -3f);
            float speed = 0.2f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;

                if (step == 0)
                {
                    parts[6].ShootBullet();
                    step = 1;
                }
                else
                {
                    parts[7].ShootBullet();
                    step = 0;
                }
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }

            if (parts[4].IsBreak && parts[5].IsBreak && parts[6].IsBreak && parts[7].IsBreak)
            {
                phase = Phase.Middle;
                step = 0;
                parts[8].TurnOn();
                parts[9].TurnOn();
            }
        }
        else if (phase == Phase.Middle)
        {
            // Moves forward to z -2.7 and swings between x 0.5 and -0.5, about 2.9 seconds per leg
            // at speed 0.35; parts 8 and 9 both fire at every turn.
            Vector3 targetPos = step == 0 ? new Vector3(0.5f, 0f, -2.7f) : new Vector3(-0.5f, 0f, -2.7f);
            float speed = 0.35f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;
                parts[8].ShootBullet();
                parts[9].ShootBullet();

                if (step == 0)
                {
                    step = 1;
                }
                else
                {
                    step = 0;
                }
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }

            // Last fight check: the boss collider becomes real only after the final pair breaks.
            if (parts[8].IsBreak && parts[9].IsBreak)
            {
                bossCollider.SetReal();
                phase = Phase.Finish;
                step = 0;
            }
        }
        else if (phase == Phase.Finish)
        {
            // Keeps drifting slowly to centre and then stays snapped there each frame.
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
