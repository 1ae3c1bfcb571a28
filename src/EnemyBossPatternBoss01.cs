/*
 * Scripts a three-part boss through fixed stages, one UpdatePattern call per frame. It flies in
 * facing backward, turns forward and switches its parts on, then drops to a fighting spot. There
 * it sweeps between two points, firing parts at each end, until all three parts are broken; the
 * boss collider then becomes real and the pattern idles. Each move advances dt times speed toward
 * a target and snaps onto it once the remaining distance is below that frame's move, then moves on
 * to the next phase or step.
 */
using UnityEngine;
using System.Collections;

public class EnemyBossPatternBoss01 : EnemyBossPattern
{
    enum Phase
    {
        Appear0,
        Appear,
        On,
        Finish,
    }

    Phase phase;
    int step;

    public Animation ShootAnim;   // 발사 애니메이션
    public Animation ShootAnimTurret;   // 발사 애니메이션

    public override void Init(EnemyBase enemy)
    {
        base.Init(enemy);

        // Stays a dummy until the all-parts-broken check in On calls SetReal.
        bossCollider.SetDummy();

        phase = Phase.Appear0;
        step = 0;

        transform.position = new Vector3(0, 4f, 3.5f);
        transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
    }

    public override void UpdatePattern(float dt)
    {
        base.UpdatePattern(dt);

        if (phase == Phase.Appear0)
        {
            Vector3 targetPos = new Vector3(0, 3f, -6);
            float speed = 2f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            // From (0,4,3.5) the target is about 9.55 away, so at speed 2 the fly-in takes about
            // 4.8 seconds. The strict test means a dt of 0 never arrives.
            if (diff.magnitude < moveDist)
            {
                transform.position = new Vector3(0, 3f, -6); ;
                phase = Phase.Appear;
                step = 0;
                
                parts[0].TurnOn();
                parts[1].TurnOn();
                parts[2].TurnOn();

                transform.rotation = Quaternion.identity;
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
        else if (phase == Phase.Appear)
        {
            Vector3 targetPos = new Vector3(0, 0f, -2.1f);
            float speed = 0.5f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;
                phase = Phase.On;
                step = 0;
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }
        }
        else if (phase == Phase.On)
        {
            Vector3 targetPos = new Vector3(0, 0f, -2.1f);

            // Steps 0 and 1 share the left target and steps 2 and 3 share the right, so steps 1
            // and 3 arrive on the next frame. That gives each end two actions one frame apart. The
            // ends are 0.8 apart, about 2.7 seconds per sweep at speed 0.3.
            if (step == 0)
            {
                targetPos = new Vector3(-0.4f, 0f, -2.1f);
            }
            else if (step == 1)
            {
                targetPos = new Vector3(-0.4f, 0f, -2.1f);
            }
            else if (step == 2)
            {
                targetPos = new Vector3(0.4f, 0f, -2.1f);
            }
            else if (step == 3)
            {
                targetPos = new Vector3(0.4f, 0f, -2.1f);
            }
            else if (step == 4)
            {
                targetPos = new Vector3(-0.4f, 0f, -2.1f);
            }
            
            float speed = 0.3f;

            float moveDist = dt * speed;
            Vector3 nowPos = transform.position;
            Vector3 diff = targetPos - nowPos;

            if (diff.magnitude < moveDist)
            {
                transform.position = targetPos;

                // After the first pass, each end fires part 0 first and then parts 1 and 2 a frame
                // later; step 0 only runs once and fires nothing.
                if (step == 0)
                {
                    step = 1;
                }
                else if (step == 1)
                {
                    step = 2;
                    StartCoroutine(PlayShootAnim());
                    parts[1].ShootBullet();
                    parts[2].ShootBullet();
                }
                else if (step == 2)
                {
                    step = 3;
                    parts[0].ShootBullet();
                    PlayShootAnimTurret();
                }
                else if (step == 3)
                {
                    step = 4;
                    StartCoroutine(PlayShootAnim());
                    parts[1].ShootBullet();
                    parts[2].ShootBullet();
                }
                else if (step == 4)
                {
                    step = 1;
                    parts[0].ShootBullet();
                    PlayShootAnimTurret();
                }
                
            }
            else
            {
                transform.position = transform.position + diff.normalized * moveDist;
            }

            // Checked every frame after moving, so the fight can end mid-sweep and the boss stays
            // where it stopped, since Finish does nothing.
            if (parts[0].IsBreak && parts[1].IsBreak && parts[2].IsBreak)
            {
                bossCollider.SetReal();
                phase = Phase.Finish;
                step = 0;
            }
        }
        else if (phase == Phase.Finish)
        {
        }
    }

    /// <summary>
    /// Plays the attack clip, waits frame by frame until it stops, then returns to the base clip.
    /// </summary>
    private IEnumerator PlayShootAnim()
    {
        ShootAnim.Play("boss01_anim_attack");
        while (ShootAnim.IsPlaying("boss01_anim_attack"))
        {
            yield return null;
        }
        ShootAnim.Play("boss01_anim");
    }

    private void PlayShootAnimTurret()
    {
        ShootAnimTurret.Play("boss01_turret_attack");
    }

}
