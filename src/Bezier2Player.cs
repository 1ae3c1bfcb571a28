/*
 * Drives a Transform along a Bezier2Curve, where each pair of neighbouring points forms a cubic
 * segment: point, its right handle, the next point's left handle, the next point. Progress is a
 * segment index plus a parameter t in [0, 1). Update turns frame time into a parameter step and
 * calls SetPosition. SetPosition places the object, refreshes event flags, aligns and banks it,
 * then lets ApplyEvent add roll or a turn toward the player.
 */
using UnityEngine;

public class Bezier2Player
{
    Bezier2Curve curve;
    Transform obj;
    Vector3 offset;

    int index;
    float t;
    bool lockDirection;
    bool lockRotation;
    bool lockYDirection;

    bool changeAccCoeff;
    float accCoeff;

    public Bezier2Player(Bezier2Curve curve, Transform obj)
    {
        this.curve = curve;
        this.obj = obj;
        offset = Vector3.zero;
        index = 0;
        t = 0f;
    }

    /// <summary>
    /// Resets progress and moves the object to the first point plus offset, with up set to world
    /// up; the offset is also added to every later position.
    /// </summary>
    public void Init(Vector3 offset)
    {
        this.offset = offset;
        obj.transform.position = curve.points[0].point + offset;
        index = 0;
        t = 0f;

        obj.up = Vector3.up;
    }

    /// <summary>
    /// Clears the flags, then sets them from every event whose range holds index + t. Overlapping
    /// events combine, and among ChangeAccCoeff events the last one wins. HeadToPlayer sets all
    /// locks, so SetPosition leaves the orientation to ApplyEvent.
    /// </summary>
    void CheckEvent()
    {
        lockDirection = false;
        lockRotation = false;
        lockYDirection = false;
        changeAccCoeff = false;
        for (int i = 0; i < curve.events.Count; ++i)
        {
            Bezier2Event e = curve.events[i];
            float time = index + t;

            if (e.startIdx <= time && time < e.endIdx)
            {
                if (e.type == Bezier2Event.CurveEventType.LockDirection)
                {
                    lockDirection = true;
                    lockRotation = true;
                }
                else if (e.type == Bezier2Event.CurveEventType.RollRotation)
                {
                    lockRotation = true;
                }
                else if (e.type == Bezier2Event.CurveEventType.ChangeAccCoeff)
                {
                    changeAccCoeff = true;
                    accCoeff = e.accCoeff;
                }
                else if (e.type == Bezier2Event.CurveEventType.LockYRotation)
                {
                    lockYDirection = true;
                    lockRotation = true;
                }

                else if (e.type == Bezier2Event.CurveEventType.HeadToPlayer)
                {
                    lockYDirection = true;
                    lockRotation = true;
                    lockDirection = true;
                }
            }
        }
    }

    void ApplyEvent(float dT)
    {
        for (int i = 0; i < curve.events.Count; ++i)
        {
            Bezier2Event e = curve.events[i];
            float time = index + t;

            if (e.startIdx <= time && time < e.endIdx)
            {
                if (e.type == Bezier2Event.CurveEventType.RollRotation)
                {
                    // For example, 90 degrees per second with dT 0.02 rolls 1.8 degrees about the
                    // current forward.
                    float angle = e.rollAngleVelDeg * dT;
                    obj.rotation = Quaternion.AngleAxis(angle, obj.forward) * obj.rotation;
                }

                if (e.type == Bezier2Event.CurveEventType.HeadToPlayer)
                {
                    if (Player.Instance != null)
                    {
                        // Turns at most 60 degrees per second toward the player, and is skipped
                        // when there is no player.
                        float speedDeg = 60f;

                        obj.rotation = Quaternion.RotateTowards(obj.rotation, Quaternion.LookRotation(Player.Instance.Position - obj.transform.position), dT * speedDeg);
                    }
                }
            }
        }
    }

    public void Update(float dT)
    {
        if (IsEnd())
        {
            return;
        }

        Bezier2Point now = curve.points[index];
        Bezier2Point next = curve.points[index + 1];

        float velocity = now.velocity * (1f - t) + next.velocity * t;

        Vector3 differential = BezierManager.DifferentiateBezier(now.point, now.right, next.left, next.point, t);
        float dist = differential.magnitude;
        // Dividing world distance by the tangent length gives a parameter step. For example,
        // velocity 10, dT 0.1 and tangent length 20 give dt 0.05.
        float dt = (dT * velocity) / dist;

        if (t + dt < 1)
        {
            t += dt;
            SetPosition(now, next, t, dT);
        }
        else
        {
            // a is the share of dT used to reach t = 1. For example, t 0.9 and dt 0.2 give a =
            // 0.5, and the recursive call spends the other half of dT on the next segment.
            float a = (1f - t) / dt;
            ++index;
            t = 0f;
            if (IsEnd())
            {
                // On the last segment, pins the object to the end of the finished segment and
                // stops.
                SetPosition(now, next, 1f, dT);
                return;
            }
            Update(dT * (1 - a));
        }
    }

    void SetPosition(Bezier2Point now, Bezier2Point next, float t, float dT)
    {       
        obj.position = BezierManager.CalculateBezier(now.point, now.right, next.left, next.point, t) + offset;

        CheckEvent();

        if (!lockDirection)
        {
            Vector3 diff = BezierManager.DifferentiateBezier(now.point, now.right, next.left, next.point, t);
            if (lockYDirection)
            {
                diff.y = 0f;
            }

            Vector3 c = diff == Vector3.zero ? obj.forward : diff.normalized;
            obj.rotation = Quaternion.FromToRotation(obj.forward, diff.normalized) * obj.rotation;

            if (!lockRotation)
            {
                Vector3 sDiff = BezierManager.SecondDifferentiateBezier(now.point, now.right, next.left, next.point, t);
                float accCoeff = changeAccCoeff ? this.accCoeff : curve.AccCoeff;
                // An accCoeff of 1 banks fully toward the curvature, and 0 keeps up at world up.
                // Removing the part along c keeps the target up perpendicular to travel.
                Vector3 normal = sDiff.normalized * accCoeff + Vector3.up * (1f - accCoeff);
                Vector3 dir = normal - Vector3.Project(normal, c);
                float angle = Vector3.Angle(obj.up, dir);

                float maxSpeedDeg = 600f;
                // Caps banking at 600 degrees per second, for example 12 degrees at dT 0.02.
                // Vector3.Angle is unsigned, so the sign comes from the cross product.
                angle = Mathf.Clamp(angle, 0f, maxSpeedDeg * dT);                
                if (Vector3.Dot(Vector3.Cross(obj.up, dir), obj.forward) < 0f)
                {
                    angle = -angle;
                }
                obj.rotation = Quaternion.AngleAxis(angle, c) * obj.rotation;
            }
        }

        ApplyEvent(dT);
    }

    /// <summary>
    /// True once there is no next point, and true from the start when the curve has fewer than two
    /// points.
    /// </summary>
    public bool IsEnd()
    {
        return index >= curve.points.Count - 1;
    }
}
