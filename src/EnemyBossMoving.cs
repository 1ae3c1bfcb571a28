/*
 * Data-driven boss movement: Create turns serialized EnemyBossMovingData into a mover that the
 * caller steps with Update(dt). Only Patrol builds one; KeepPrev and unknown types log an error
 * and return null. A patrol first approaches spots[0] at prevVelocity, then cycles through the
 * spots at velocity.
 */
using UnityEngine;
using System.Collections.Generic;



[System.Serializable]
public class EnemyBossMovingData
{
    public EnemyBossMovingType type;

    public List<Vector3> spots;

    public float prevVelocity;
    public float velocity;
}

public class EnemyBossMoving
{
    protected EnemyBossMovingType type;

    protected List<Vector3> spots;

    protected Transform tm;

    protected float prevVelocity;
    protected float velocity;
    
    protected EnemyBossMoving(Transform tm, EnemyBossMovingData data)
    {
        this.tm = tm;

        type = data.type;
        spots = data.spots;
        prevVelocity = data.prevVelocity;
        velocity = data.velocity;

        // Init is virtual and called here, so a subclass's override runs before that subclass's
        // constructor body.
        Init();
    }

    //virtual

    public virtual void Init()
    {
    }

    public virtual void Update(float dt)
    {
    }

    public virtual float IndexPos()
    {
        return -1;
    }

    public static EnemyBossMoving Create(Transform tm, EnemyBossMovingData data)
    {
        if (data.type == EnemyBossMovingType.Patrol)
        {
            return new EnemyBossMovingPatrol(tm, data);
        }
        else if (data.type == EnemyBossMovingType.KeepPrev)
        {
            DebugEx.LogError("can't create");
            return null;
        }

        DebugEx.LogError("unknown type");
        return null;
    }
}

public class EnemyBossMovingPatrol : EnemyBossMoving
{
    private int index;
    private bool isPrev = true;

    public EnemyBossMovingPatrol(Transform tm, EnemyBossMovingData data)
        : base(tm, data)
    {
    }

    public override float IndexPos()
    {
        // -1 means the mover is still on the approach leg toward the first spot.
        if (isPrev == true)
        {
            return -1;
        }

        var indexPos = spots[index];
        var preIdx = index - 1;
        if (preIdx < 0)
        {
            preIdx += spots.Count;
        }

        var prePos = spots[preIdx];
        var gunPos = tm.position;

        float indexMag = (indexPos - prePos).magnitude;
        float gunMag = (indexPos - gunPos).magnitude;
        float indexRate = Mathf.Clamp01(gunMag / indexMag);

        // Progress is index minus the fraction of the leg still left. With 4 spots, heading to
        // spot 1 and a quarter of the way from spot 0, the result is 1 - 0.75 = 0.25. Heading to
        // spot 0 halfway from spot 3 gives -0.5, which wraps to 3.5.
        float result = index - indexRate;
        if (result < 0)
        {
            result += spots.Count;
        }

        return result;
    }

    public override void Init()
    {
        index = 0;
        isPrev = true;
    }

    public override void Update(float dt)
    {
        Vector3 spot = spots[index];
        Vector3 dv = spot - tm.position;

        float move = dt * (isPrev ? prevVelocity : velocity);
        // If the spot is closer than this frame's step, the mover snaps onto it instead of
        // overshooting, and the unused rest of the step is dropped.
        if (dv.magnitude < move)
        {
            tm.transform.position = spot;

            index++;
            if (index >= spots.Count)
            {
                index = 0;
            }


            if (isPrev == true)
            {
                isPrev = false;
            }
        }
        else
        {
            Vector3 newPos = tm.transform.position;
            newPos += (dv.normalized * move);
            tm.transform.position = newPos;
        }
    }
}
