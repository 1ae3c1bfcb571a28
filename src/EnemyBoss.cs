/*
 * Boss enemy that, once dead, runs one of three random destruction sequences in a coroutine
 * started by PlayDestroyEffect. Meanwhile Update keeps spawning small explosion effects at random
 * crash points for as long as IsDead holds. Explosion waits, throws debris and smoke, then
 * despawns. Both fall variants hang the boss under a temporary pivot, swing and sink it for five
 * seconds, then restore its parent, spawn a final effect and despawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 보스 - 기체 
/// </summary>
public class EnemyBoss : EnemyBase {
    /// <summary>
    /// Count is not a motion; it is the exclusive upper bound used to pick one of the three motions
    /// at random.
    /// </summary>
    private enum DestroyMotionType
    {
        FallDown1,
        FallDown2,
        Explosion,

        Count,
    }


    public Transform DestroyMotionEffect;
    public Transform DestroyFinalEffect;
    public Transform DestroyNoSmoke;
    public Transform DestroyDebris;
    /// <summary>
    /// Must hold at least one entry whenever DestroyMotionEffect is set, because an empty array
    /// makes the random index out of range.
    /// </summary>
    public Transform[] DestroyCrashDummies;

    /// <summary>
    /// When this drops below zero an effect spawns and it is reset to 0.2 s, giving about five
    /// effects per second while dead.
    /// </summary>
    float destroyMotionEffectTime;
    Transform DestroyAnchor;


    protected override void Update() {
        base.Update();

        var dt = Time.deltaTime;

        if (IsDead) {
            destroyMotionEffectTime -= dt;
            if (DestroyMotionEffect != null && destroyMotionEffectTime < 0) {
                int dummyCount = DestroyCrashDummies.Length;
                Transform destroyPos = DestroyCrashDummies[Random.Range(0, dummyCount)];
                Vector3 v = destroyPos.position;

                destroyMotionEffectTime = 0.2f;                
                var effect = GlobalVariables.SpawnEffect(DestroyMotionEffect, v);
                // Parenting to the boss makes the effect move and turn with the falling body.
                effect.parent = transform;
            }
            
        }
    }

    protected override void PlayDestroyEffect()
    {
        StartCoroutine( DestroyEffectInumerator());
    }
    
    private IEnumerator DestroyEffectInumerator()
    {
        // Integer Random.Range excludes Count, so FallDown1, FallDown2 and Explosion are equally
        // likely.
        DestroyMotionType destoryMotionType = (DestroyMotionType)Random.Range(0, (int)DestroyMotionType.Count);

        //explosion
        if (destoryMotionType == DestroyMotionType.Explosion)
        {
            yield return new WaitForSeconds(2.5f);

            //debris
            if (DestroyDebris != null)
            {
                for (int i = 0; i < 4; ++i)
                {
                    // From i the four pieces get the offsets (0.7,2,0.7), (0.7,2,-0.7),
                    // (-0.7,2,0.7) and (-0.7,2,-0.7), so each piece gets a different diagonal and
                    // all share the same upward part.
                    Vector3 offset = new Vector3(
                                        i < 2 ? 0.7f : -0.7f,
                                        2f,
                                        i % 2 == 0 ? 0.7f : -0.7f);

                    Vector3 rand = new Vector3(0.5f, 0.5f, 0.5f);

                    var debrisObj = GlobalVariables.SpawnEffect(DestroyDebris, tm.position);
                    var debris = debrisObj.GetComponent<Debris>();
                    debris.VelOffset = offset;
                    debris.initRandomVel = rand;
                    debris.Init();
                }
            }

            //nosmoke
            if (DestroyNoSmoke != null)
            {
                for (int i = 0; i < 3; ++i)
                {
                    // Jitter of up to 0.3 on each axis keeps the three smoke puffs from stacking
                    // on one point.
                    Vector3 posOffset = new Vector3(
                                            Random.Range(-0.3f, 0.3f),
                                            Random.Range(-0.3f, 0.3f),
                                            Random.Range(-0.3f, 0.3f));

                    GlobalVariables.SpawnEffect(DestroyNoSmoke, tm.position + posOffset);
                }
            }

            Despawn();

            yield break;
        }
        else
        {
            //fall down
            yield return new WaitForSeconds(1.0f);

            float destoryMotionDelta = 0f;

            //anchor for transform rotation
            GameObject anchorObj = new GameObject(gameObject.name + "_Anchor");
            // The anchor sits beside the boss, so rotating the anchor swings the boss around an
            // off-centre pivot instead of spinning it in place. FallDown1 offsets it by
            // (-1,0,-0.3) and FallDown2 by (-1.5,0,0).
            DestroyAnchor = anchorObj.transform;
            if(destoryMotionType == DestroyMotionType.FallDown1)
            {
                DestroyAnchor.transform.position = tm.position + new Vector3(-1.0f, 0f, -0.3f);
            }
            else if(destoryMotionType == DestroyMotionType.FallDown2)
            {
                DestroyAnchor.transform.position = tm.position + new Vector3(-1.5f, 0f, 0f);
            }
            // The anchor first takes the boss's old parent, so the boss stays in the same place in
            // the hierarchy, one level down, and can be moved back after the fall.
            DestroyAnchor.parent = transform.parent;
            transform.parent = DestroyAnchor;

            float time = 0f;
            while (true)
            {
                yield return null;

                // The motion eases in: the factor grows linearly from 0 to 1 over 2.5 s and then
                // holds. At 1.25 s FallDown1 moves at (0.15,-1,-0.25) per second and yaws -30
                // degrees per second.
                destoryMotionDelta += Time.deltaTime / 2.5f;

                time += Time.deltaTime;
                if (time > 5f)
                {
                    break;
                }

                if (destoryMotionDelta > 1f)
                {
                    destoryMotionDelta = 1f;
                }

                if (destoryMotionType == DestroyMotionType.FallDown1)
                {
                    Vector3 DestroyMotionVelocity = new Vector3(0.3f, -2f, -0.5f) * destoryMotionDelta;
                    Vector3 DestroyMotionAngularVelocity = new Vector3(0, -60f, 0) * destoryMotionDelta;
                    // Translate and Rotate default to the anchor's local space, so the sinking
                    // direction turns along with the yaw.
                    DestroyAnchor.transform.Translate(Time.deltaTime * DestroyMotionVelocity);
                    DestroyAnchor.transform.Rotate(Time.deltaTime * DestroyMotionAngularVelocity);
                }
                else if (destoryMotionType == DestroyMotionType.FallDown2)
                {
                    Vector3 DestroyMotionVelocity = new Vector3(-0.2f, -2.5f, 0f) * destoryMotionDelta;
                    Vector3 DestroyMotionAngularVelocity = new Vector3(0, 75f, 0) * destoryMotionDelta;
                    DestroyAnchor.transform.Translate(Time.deltaTime * DestroyMotionVelocity);
                    DestroyAnchor.transform.Rotate(Time.deltaTime * DestroyMotionAngularVelocity);
                }

            }

            // The boss goes back under its original parent before the anchor is destroyed.
            // Otherwise destroying the anchor would destroy the boss with it as a child.
            if (DestroyAnchor != null)
            {
                transform.parent = DestroyAnchor.parent;
                Destroy(DestroyAnchor.gameObject);
                DestroyAnchor = null;
            }

            if (DestroyFinalEffect != null)
            {
                GlobalVariables.SpawnEffect(DestroyFinalEffect, tm.position);
            }

            Despawn();
        }
    }
}
